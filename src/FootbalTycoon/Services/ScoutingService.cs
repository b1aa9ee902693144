using System;
using System.Linq;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace FootbalTycoon.Services
{
    /// <summary>
    /// Players found by the scouts for the transfer market.
    /// </summary>
    public static class ScoutingService
    {
        /// <summary>
        /// A field role from goalkeeper to striker, a random star rating and a fitness in that
        /// rating's range.
        /// </summary>
        public static Player GetTransferMarketPlayer(DateTime currentDate)
        {
            var role = (PlayerRole) MathUtil.random((int) PlayerRole.GoalKeeper, (int) PlayerRole.Striker);
            var secondaryRole = (PlayerRole) MathUtil.random((int) PlayerRole.GoalKeeper, (int) PlayerRole.Striker);
            var ratings = AppConfig.Players.StarsToFitnessMap.Keys.ToList();
            var rating = ratings[MathUtil.random(0, ratings.Count - 1)];
            var fitness = MathUtil.random(AppConfig.Players.StarsToFitnessMap[rating][0],
                AppConfig.Players.StarsToFitnessMap[rating][1]);

            return Player.CreatePlayer(role, secondaryRole, rating, fitness, currentDate);
        }
    }
}
