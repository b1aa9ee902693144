/*
 * Drives the domain model without any UI: a full league season and the setup of the next one, a
 * match score against its goal events, and the bankruptcy flags of a user profile. Each test
 * starts from a reset engine loop and its own SaveFolder, which is disposed when the test ends.
 */
using System;
using System.Linq;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using SyroLio.Data;
using UnityEngine;
using Xunit;

namespace FootbalTycoon.Tests
{
    public sealed class DomainTests : IDisposable
    {
        /// <summary>
        /// A fixed start date, so that every league and player in these tests is built from the
        /// same game time.
        /// </summary>
        private static readonly DateTime Start = new DateTime(2024, 8, 1);
        private readonly SaveFolder _saveFolder = new SaveFolder();

        public DomainTests()
        {
            EngineLoop.Reset();
        }

        public void Dispose()
        {
            _saveFolder.Dispose();
        }

        private static Team CreateTeam()
        {
            var team = new Team { Name = "User" };
            // Team.kTeamSize players: the first is a goalkeeper and the rest are strikers, all
            // created with the same value of 200 and no second role.
            for (var i = 0; i < Team.kTeamSize; i++)
            {
                team.Players.Add(Player.CreatePlayer(i == 0 ? PlayerRole.GoalKeeper : PlayerRole.Striker, PlayerRole.None, 200, team, Start));
            }
            return team;
        }

        [Fact]
        public void LeagueSeasonEndsWithFullLadderAndNextDivisionFollowsPlace()
        {
            var team = CreateTeam();
            var league = League.CreateLeague(Start, null, team);

            // Consumes one round per pass until the league reports it is finished, so every
            // fixture is played.
            while (!league.IsFinished)
            {
                league.ConsumeCurrentRound(team);
            }

            // After the season, the ladder holds every team of the league. Each team has played
            // once per round, and points never rise going down the ladder.
            Assert.Equal(AppConfig.Leagues.TeamsCount, league.Ladder.Count);
            Assert.All(league.Ladder, row => Assert.Equal(league.Rounds.Count, row.GamesPlayed));
            Assert.True(league.Ladder.Zip(league.Ladder.Skip(1), (a, b) => a.Points >= b.Points).All(x => x));

            // The user's team must end within the promotion places. The test then expects the next
            // season's league to be in division D, to start at round 0 and to still contain the
            // user's team.
            Assert.True(league.GetTeamLadderSpot(team) < AppConfig.Leagues.PromotionPlaces);
            var next = League.CreateLeague(Start.AddYears(1), league, team);
            Assert.Equal(DivisionType.D, next.Division);
            Assert.Equal(0, next.CurrentRound);
            Assert.Contains(next.Ladder, row => row.Team == team);
        }

        [Fact]
        public void MatchScoreIsItsGoalEventsPerSide()
        {
            var team = CreateTeam();
            var league = League.CreateLeague(Start, null, team);
            // The match is taken before the round is consumed, and consuming the round fills in
            // its MatchResult.
            var match = league.GetNextMatch(team);
            league.ConsumeCurrentRound(team);

            var result = match.MatchResult;
            var homeGoals = result.Events.Count(e => e.Type == MatchEventType.Goal && e.Team == match.HomeTeam);
            Assert.Equal(homeGoals, result.GetTeamScore(match.HomeTeam));
            Assert.Equal(result.Events.Count(e => e.Type == MatchEventType.Goal) - homeGoals, result.GetTeamScore(match.AwayTeam));

            // Adds a mini-game goal as the second-to-last event, passing whether the user's team
            // plays at home. UpdateCurrentMatchResult must then carry the new score into the
            // user's GoalsScored on the ladder.
            match.InsertNewEvent(result.Events.Length - 1, MatchEventType.GoalInMiniGame, match.HomeTeam == team, true);
            league.UpdateCurrentMatchResult();
            Assert.Equal(match.MatchResult.GetTeamScore(team), league.GetLeagueTeam(team).GoalsScored);
        }

        [Fact]
        public void BankruptcyFlagsFollowMoneyAgainstGeneralConfig()
        {
            // Worked example: money starts at BankruptcyWarning + 100. ConsumeMoney(100) brings it
            // to exactly the warning level, which must set the warning flag and keep the show
            // flag. AddMoney(1) puts it one above the level, which must clear both flags and push
            // the reset time to DateTime.MaxValue.
            var user = new UserProfile { Money = AppConfig.General.BankruptcyWarning + 100, IsPendingBakruptcyWarningShow = true };

            user.ConsumeMoney(100);
            Assert.True(user.IsPendingBakruptcyWarning);
            Assert.True(user.IsPendingBakruptcyWarningShow);

            user.AddMoney(1);
            Assert.False(user.IsPendingBakruptcyWarning);
            Assert.False(user.IsPendingBakruptcyWarningShow);
            Assert.Equal(DateTime.MaxValue, user.BankruptcyResetTime);
        }
    }
}
