using System;
using System.Linq;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.Services;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components
{
    /// <summary>
    /// Moves the fans' reactions with results, players' morale and coach changes, and the fan amount
    /// with the sum of the reactions over game time.
    /// </summary>
    public sealed class FansController
    {
        public Fans Model { get; }

        public FansController(Fans model) => Model = model;

        /// <summary>
        /// Once per FansAmountUpdateFrequency the fans grow or shrink by their total reaction; once
        /// per ReactionUpdateFrequency the coach and player reactions calm down toward 0.
        /// </summary>
        public void UpdateTime(DateTime currentDate)
        {
            var changed = false;
            if (currentDate >= Model.NextFansAmountUpdate)
            {
                var reaction = Model.WinReaction + Model.CoachReaction + Model.PlayerReaction +
                               Model.StadiumFacilitiesReaction;
                Model.Amount = Math.Max(0, Model.Amount + (int) (Model.Amount * AppConfig.Fans.FansGrowthRate * reaction));
                Model.NextFansAmountUpdate = currentDate.Add(AppConfig.Fans.FansAmountUpdateFrequency);
                changed = true;
            }

            if (currentDate >= Model.NextPlayerReactionUpdate)
            {
                Model.CoachReaction = Calm(Model.CoachReaction);
                Model.PlayerReaction = Calm(Model.PlayerReaction);
                Model.NextPlayerReactionUpdate = currentDate.Add(AppConfig.Fans.ReactionUpdateFrequency);
                changed = true;
            }

            if (changed)
            {
                Model.SetChanged();
            }
        }

        /// <summary>
        /// A win raises and a loss lowers the team-performance reaction; the player reaction follows
        /// the line-up's morale, from 0 at the lowest to MaxReaction at the highest.
        /// </summary>
        public void ApplyMatchResult(MatchResult matchResult, Team team)
        {
            switch (matchResult.GetMatchResultType(team))
            {
                case MatchResultType.Win:
                    Model.WinReaction = Mathf.Clamp(Model.WinReaction + AppConfig.Fans.WinReactionStep,
                        -AppConfig.Fans.MaxReaction, AppConfig.Fans.MaxReaction);
                    break;
                case MatchResultType.Loss:
                    Model.WinReaction = Mathf.Clamp(Model.WinReaction - AppConfig.Fans.WinReactionStep,
                        -AppConfig.Fans.MaxReaction, AppConfig.Fans.MaxReaction);
                    break;
            }

            var players = team.TeamPlayers;
            if (players.Count > 0)
            {
                var morale = (players.Average(p => p.MoraleModifier) - AppConfig.Players.MinimalMorale) /
                             (AppConfig.Players.MaximalMorale - AppConfig.Players.MinimalMorale);
                Model.PlayerReaction = morale * AppConfig.Fans.MaxReaction;
            }

            Model.SetChanged();
        }

        /// <summary>
        /// The fans distrust a new coach at first.
        /// </summary>
        public void NewCoachHired(Team team)
        {
            Model.CoachReaction = AppConfig.Fans.NewCoachReaction;
            NewsService.LogNews(NewsEventType.FanReactionToCoachDrops, false);
            Model.SetChanged();
        }

        private static float Calm(float reaction)
        {
            return reaction > 0
                ? Math.Max(0f, reaction - AppConfig.Fans.ReactionRecoveryStep)
                : Math.Min(0f, reaction + AppConfig.Fans.ReactionRecoveryStep);
        }
    }
}
