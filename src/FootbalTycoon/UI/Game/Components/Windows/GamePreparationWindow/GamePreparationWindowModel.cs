using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.Windows.GamePreparationWindow
{
    /// <summary>
    /// The match about to begin and the pregame boost on offer: an item of the best tier the money
    /// pays for, among the home or away items as the match is played. HasBoost is false when no
    /// tier is affordable.
    /// </summary>
    public sealed class GamePreparationWindowModel : Observable
    {
        public Match Match;
        public UserProfile User;
        public Team Team;
        public GameSettings Settings;
        public bool HasBoost;
        public GameBoostType Boost;
        public long BoostPrice;
        public float BoostBonus;

        public static GamePreparationWindowModel CreateGamePreparationWindowModel(Match match, UserProfile user,
            Team team, GameSettings settings)
        {
            var model = new GamePreparationWindowModel
            {
                Match = match,
                User = user,
                Team = team,
                Settings = settings
            };

            var isHomeMatch = match.HomeTeam.Id == team.Id;

            // Tier 1 is the strongest and dearest, so the first affordable tier is the best one.
            for (var tier = 1; tier <= GameBoostAttribute.MAXTIERS; tier++)
            {
                var info = AppConfig.Match.BoostInfoByTier[tier];
                var items = GameBoostTypeExtension.GetBoostItemsOfTier(tier, isHomeMatch);

                if (info.Price <= user.Money && items.Count > 0)
                {
                    model.HasBoost = true;
                    model.Boost = items[MathUtil.random(0, items.Count - 1)];
                    model.BoostPrice = info.Price;
                    model.BoostBonus = info.Bonus;
                    break;
                }
            }

            return model;
        }
    }
}
