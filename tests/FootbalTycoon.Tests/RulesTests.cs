/*
 * Checks game rules with controllers built directly on a hand-made model instead of going through
 * the loading screen. The constructor resets the engine loop, fills the team with one goalkeeper
 * and strikers, and sets money and fans. It then hands the model to AppController, so code that
 * reaches the app model finds it. Each test drives a controller's UpdateTime and checks the
 * outcome.
 */
using System;
using System.IO;
using System.Linq;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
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
            // Moving exactly one payment period ahead makes the hired sponsor due once; with
            // WinReaction 0.5, the fan update takes 1000 fans to 1010.
            var later = Start.Add(sponsor.PaymentType.GetTimeSpan());

            sponsorsController.UpdateTime(later);
            fansController.UpdateTime(later);

            Assert.Equal(new[] { sponsor }, sponsors.PendingPayments);
            Assert.Equal(1010, _model.Fans.Amount);
        }

        [Fact]
        public void AnOutbidReturnsTheBidPriceAndRaisesIt()
        {
            _model.TransferMarket = UserTransferMarket.CreateTransferMarket(Start);
            var controller = new TransferMarketController(_model.TransferMarket);
            var offer = _model.TransferMarket.Offers[0];
            // OutbidTimes 1 makes the offer be outbid once. The update runs one second before the
            // trade ends, so the auction is still open.
            offer.OutbidTimes = 1;
            var price = offer.CurrentPrice;
            var money = _model.User.Money;

            controller.Bid(offer, _model.Team);
            controller.UpdateTime(Start, offer.TradeSeconds - 1);

            // The lost bid leaves no winning bid, raises the price and puts a BidLose event at the
            // front of the news, where Peek reads it.
            Assert.Null(offer.WinningBid);
            Assert.Equal(money + price, _model.User.Money);
            Assert.True(offer.CurrentPrice > price);
            Assert.Equal(NewsEventType.BidLose, _model.UserNews.NewsEvents.Peek().Type);
        }
    }
}
