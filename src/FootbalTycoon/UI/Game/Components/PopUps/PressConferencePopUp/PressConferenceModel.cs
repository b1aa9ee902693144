using System;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.PressConferencePopUp
{
    /// <summary>
    /// The press conference after the team's last played match: its result decides between a quiz
    /// paying Reward (a win) and an opinion question (a loss or a draw).
    /// </summary>
    public sealed class PressConferenceModel : Observable
    {
        public UserProfile UserProfile;
        public Team Team;
        public Round Round;
        public Match Match;
        public MatchResultType ResultType;
        public long Reward;

        public static PressConferenceModel CreatePressConferenceModel(UserProfile userProfile, UserChampionships championships, Team team)
        {
            var model = new PressConferenceModel();
            model.UserProfile = userProfile;
            model.Team = team;
            // CurrentRound counts the rounds played, so the one before it is the last match.
            model.Round = championships.Championship.Rounds[championships.Championship.CurrentRound - 1];
            model.Match = model.Round.GetMatchByTeam(team);
            model.ResultType = model.Match.MatchResult.GetMatchResultType(team);
            model.Reward = (long) (Math.Max(0, userProfile.Money) * AppConfig.Offers.TeamQuestionMoneyPayment);
            return model;
        }
    }
}
