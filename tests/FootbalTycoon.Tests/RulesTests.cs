using System;
using System.IO;
using System.Linq;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Game.Components;
using SyroLio.Core;
using UnityEngine;
using Xunit;

namespace FootbalTycoon.Tests
{
    public sealed class RulesTests : IDisposable
    {
        private static readonly DateTime Start = new DateTime(2024, 8, 1);
        private readonly SaveFolder _saveFolder = new SaveFolder();
        private readonly UpdatedAppModel _model;

        public RulesTests()
        {
            EngineLoop.Reset();

            _model = new UpdatedAppModel { User = new UserProfile { Money = 100000, CurrentGameTime = Start } };
            for (var i = 0; i < Team.kTeamSize; i++)
            {
                _model.Team.Players.Add(Player.CreatePlayer(i == 0 ? PlayerRole.GoalKeeper : PlayerRole.Striker,
                    PlayerRole.None, 2, _model.Team, Start, TeamPosition.Main));
            }
            _model.Fans.Amount = 1000;
            MonoSingleton<AppController>.Instance.Model = _model;
        }

        public void Dispose()
        {
            _saveFolder.Dispose();
        }

        [Fact]
        public void AdvancingGameTimeMovesSponsorPaymentsAndFans()
        {
            var sponsors = UserSponsors.CreateSponsors(Start, _model.Fans);
            var sponsorsController = new UserSponsorsController(sponsors);
            var fansController = new FansController(_model.Fans);
            var sponsor = sponsors.SponsorsTable.First(s => s.IsSufficientFans());
            sponsorsController.HireSponsor(sponsor, Start);
            _model.Fans.WinReaction = 0.5f;
            var later = Start.Add(sponsor.PaymentType.GetTimeSpan());

            sponsorsController.UpdateTime(later);
            fansController.UpdateTime(later);

            Assert.Equal(new[] { sponsor }, sponsors.PendingPayments);
            Assert.Equal(1010, _model.Fans.Amount);
        }

        [Fact]
        public void SellingAPlayerRemovesHimAndAddsPriceLessSeasonWage()
        {
            var player = _model.Team.Players[3];
            var expected = _model.User.Money + player.GetPrice() - player.GetSeasonWage();

            new TeamController(_model.Team).SellPlayer(player);
            UserService.AddMoney(player.GetPrice() - player.GetSeasonWage());

            Assert.DoesNotContain(player, _model.Team.Players);
            Assert.Equal(expected, _model.User.Money);
        }

        [Fact]
        public void ABidTakesTheTotalPriceAndTheMarketSettlesIt()
        {
            _model.TransferMarket = UserTransferMarket.CreateTransferMarket(Start);
            var controller = new TransferMarketController(_model.TransferMarket);
            var offer = _model.TransferMarket.Offers[0];
            offer.OutbidTimes = 0;
            var money = _model.User.Money;

            UserService.ConsumeMoney(offer.TotalPrice);
            controller.Bid(offer, _model.Team);
            Assert.True(_model.TransferMarket.IsTransferBet);
            controller.UpdateTime(Start, offer.TradeSeconds);

            Assert.Equal(money - offer.TotalPrice, _model.User.Money);
            Assert.Contains(_model.Team.Players, p => p.FullName == offer.Player.FullName);
            Assert.DoesNotContain(offer, _model.TransferMarket.Offers);
            Assert.Equal(NewsEventType.BidWin, _model.UserNews.NewsEvents.Peek().Type);
        }

        [Fact]
        public void AnOutbidReturnsTheBidPriceAndRaisesIt()
        {
            _model.TransferMarket = UserTransferMarket.CreateTransferMarket(Start);
            var controller = new TransferMarketController(_model.TransferMarket);
            var offer = _model.TransferMarket.Offers[0];
            offer.OutbidTimes = 1;
            var price = offer.CurrentPrice;
            var money = _model.User.Money;

            controller.Bid(offer, _model.Team);
            controller.UpdateTime(Start, offer.TradeSeconds - 1);

            Assert.Null(offer.WinningBid);
            Assert.Equal(money + price, _model.User.Money);
            Assert.True(offer.CurrentPrice > price);
            Assert.Equal(NewsEventType.BidLose, _model.UserNews.NewsEvents.Peek().Type);
        }

        [Fact]
        public void AMatchAppliedChangesMoneyNewsAndLadder()
        {
            var league = League.CreateLeague(Start, null, _model.Team);
            var match = league.GetNextMatch(_model.Team);
            var teamController = new TeamController(_model.Team);
            var fansController = new FansController(_model.Fans);
            _model.StadiumFacilities.Facilities[0].Upgrade();
            var money = _model.User.Money;

            league.ConsumeCurrentRound(_model.Team);
            var result = match.MatchResult;
            var type = result.GetMatchResultType(_model.Team);
            if (type != MatchResultType.Draw)
                NewsService.LogNews(type == MatchResultType.Win ? NewsEventType.GameWon : NewsEventType.GameLost);
            teamController.ApplyMatchResult(result);
            fansController.ApplyMatchResult(result, _model.Team);
            _model.User.AddMoney(fansController.Model.GetIncomePerGame());

            var row = league.GetLeagueTeam(_model.Team);
            Assert.Equal(1, row.GamesPlayed);
            Assert.Equal(type == MatchResultType.Win ? 3 : type == MatchResultType.Draw ? 1 : 0, row.Points);
            Assert.True(_model.Fans.GetIncomePerGame() > 0);
            Assert.Equal(money + _model.Fans.GetIncomePerGame(), _model.User.Money);
            Assert.Equal(type == MatchResultType.Draw ? 0 : 1, _model.UserNews.NewsEvents.Count);
            Assert.Equal(type == MatchResultType.Win ? 0.05f : type == MatchResultType.Loss ? -0.05f : 0f, _model.Fans.WinReaction);
        }
    }
}
