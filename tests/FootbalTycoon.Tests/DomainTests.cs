using System;
using System.IO;
using System.Linq;
using System.Reflection;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using SyroLio.Core;
using SyroLio.Data;
using UnityEngine;
using Xunit;

namespace FootbalTycoon.Tests
{
    public sealed class DomainTests : IDisposable
    {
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
            for (var i = 0; i < Team.kTeamSize; i++)
            {
                team.Players.Add(Player.CreatePlayer(i == 0 ? PlayerRole.GoalKeeper : PlayerRole.Striker, PlayerRole.None, 200, team));
            }
            return team;
        }

        [Fact]
        public void LeagueSeasonEndsWithFullLadderAndNextDivisionFollowsPlace()
        {
            var team = CreateTeam();
            var league = League.CreateLeague(Start, null, team);

            while (!league.IsFinished)
            {
                league.ConsumeCurrentRound(team);
            }

            Assert.Equal(AppConfig.Leagues.TeamsCount, league.Ladder.Count);
            Assert.All(league.Ladder, row => Assert.Equal(league.Rounds.Count, row.GamesPlayed));
            Assert.True(league.Ladder.Zip(league.Ladder.Skip(1), (a, b) => a.Points >= b.Points).All(x => x));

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
            var match = league.GetNextMatch(team);
            league.ConsumeCurrentRound(team);

            var result = match.MatchResult;
            var homeGoals = result.Events.Count(e => e.Type == MatchEventType.Goal && e.Team == match.HomeTeam);
            Assert.Equal(homeGoals, result.GetTeamScore(match.HomeTeam));
            Assert.Equal(result.Events.Count(e => e.Type == MatchEventType.Goal) - homeGoals, result.GetTeamScore(match.AwayTeam));

            match.InsertNewEvent(result.Events.Length - 1, MatchEventType.GoalInMiniGame, match.HomeTeam == team, true);
            league.UpdateCurrentMatchRelault();
            Assert.Equal(match.MatchResult.GetTeamScore(team), league.GetLeagueTeam(team).GoalsScored);
        }

        [Fact]
        public void SponsorPaymentsAccrueAtItsPaymentTypeInterval()
        {
            var fans = new Fans { Amount = 100 };
            var sponsor = new Sponsor { PaymentType = PaymentType.Monthly, FansRequirement = 50, Fans = fans };
            var month = PaymentType.Monthly.GetTimeSpan();
            sponsor.SetNextPaymentTime(Start);

            sponsor.UpdateTime(Start.Add(month).AddHours(-1));
            Assert.Equal(0, sponsor.PendingPayments);
            sponsor.UpdateTime(Start.Add(month + month + month));
            Assert.Equal(3, sponsor.PendingPayments);

            fans.Amount = 10;
            sponsor.UpdateTime(Start.Add(month + month + month + month));
            Assert.True(sponsor.IsRetired);
            Assert.Equal(3, sponsor.PendingPayments);
        }

        [Fact]
        public void FacilityUpgradeRaisesLevelAndCost()
        {
            var facility = new StadiumFacilities().Facilities.First(f => f.Type == FacilityType.Pizza);
            Assert.False(facility.IsPurchased);
            var purchaseCost = facility.GetUpgradeCost();

            facility.Upgrade();

            Assert.True(facility.IsPurchased);
            Assert.Equal(1, facility.Level);
            Assert.True(facility.GetUpgradeCost() > purchaseCost);
            Assert.True(facility.MaxPrice > 0f);
        }

        [Fact]
        public void BankruptcyFlagsFollowMoneyAgainstGeneralConfig()
        {
            var user = new UserProfile { Money = AppConfig.General.BankruptcyWarning + 100, IsPendingBakruptcyWarningShow = true };

            user.ConsumeMoney(100);
            Assert.True(user.IsPendingBakruptcyWarning);
            Assert.True(user.IsPendingBakruptcyWarningShow);

            user.AddMoney(1);
            Assert.False(user.IsPendingBakruptcyWarning);
            Assert.False(user.IsPendingBakruptcyWarningShow);
            Assert.Equal(DateTime.MaxValue, user.BankruptcyResetTime);
        }

        [Fact]
        public void AppModelSavesAndLoadsEveryPart()
        {
            var model = new UpdatedAppModel { User = new UserProfile { Name = "Club", Money = 1234 } };
            model.Team = CreateTeam();
            model.Championships.Championship = League.CreateLeague(Start, null, model.Team);
            model.Championships.Championship.ConsumeCurrentRound(model.Team);
            model.Fans.Amount = 321;

            var parts = typeof(UpdatedAppModel).GetFields().Where(f => f.IsNotSerialized).ToList();
            foreach (var part in parts)
            {
                part.FieldType.GetMethod("Save", new[] { typeof(StorageType) }).Invoke(part.GetValue(model), new object[] { StorageType.Documents });
            }

            foreach (var part in parts)
            {
                const BindingFlags statics = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
                var name = (string) part.FieldType.GetMethod("GetName", statics).Invoke(null, null);
                Assert.True(File.Exists(Path.Combine(_saveFolder.Path, name)), name);
                var loaded = part.FieldType.GetMethod("Load", statics).Invoke(null, new object[] { StorageType.Documents, name });
                Assert.Equal(JSonSerializer.Serialize(part.GetValue(model), false), JSonSerializer.Serialize(loaded, false));
            }
        }
    }
}
