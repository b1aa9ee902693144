/*
 * Drives the team, transfer market and funds windows with taps, the way a player would, then
 * checks money, squad and saved state. The constructor starts a game, sets the user's money to
 * 100000 and empties the squad, so each test adds exactly the players it needs. Helpers open a
 * window with CreateOverlayWindowWithModel and run half a second so the window is built before
 * anything queries it. Cells reads the topmost window's visible cells. The two Tap overloads press
 * either by console path or by a named direct child of a cell. Confirm answers a confirmation
 * pop-up. Several tests call Start again to check what was saved.
 */
using System;
using System.IO;
using System.Linq;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components;
using FootbalTycoon.UI.Game.Components.PopUps.ConfirmationPopUp;
using FootbalTycoon.UI.Game.Components.Windows.FundsWindow;
using FootbalTycoon.UI.Game.Components.Windows.IndividualTrainingMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.TeamWindow;
using FootbalTycoon.UI.Game.Components.Windows.TeamWindow.TeamPlayersListTab.PlayersTable;
using FootbalTycoon.UI.Game.Components.Windows.TransferMarketWindow;
using FootbalTycoon.UI.Game.Components.Windows.TransferMarketWindow.TransferMarketTable;
using FootbalTycoon.UI.Loading;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;
using Xunit;
using static FootbalTycoon.Tests.Game;

namespace FootbalTycoon.Tests
{
    public sealed class TeamWindowsTests : IDisposable
    {
        private readonly SaveFolder _saveFolder = new SaveFolder();
        private UpdatedAppModel _model;

        public TeamWindowsTests()
        {
            _model = Start();
            // A fixed balance lets each test work out its expected money from a known start.
            _model.User.Money = 100000;
            // The table shows its first rows only, so each test's own players are the squad.
            _model.Team.Players.Clear();
        }

        public void Dispose()
        {
            _saveFolder.Dispose();
        }

        [Fact]
        public void SellingFromThePlayersCardRemovesHimAndAddsPriceLessWage()
        {
            var player = AddPlayer(PlayerRole.Striker, TeamPosition.Reserve);
            // The expected balance is fixed before the sale. For example, a price of 3000 and a
            // season wage of 500 take 100000 to 102500.
            var expected = _model.User.Money + player.GetPrice() - player.GetSeasonWage();
            OpenTeamWindow();

            // The player's card opens from his own cell's _button, and the sale then goes through
            // a confirmation.
            Tap(Cells<PlayerCellController>().First(c => c.CellModel.Player == player).gameObject, "_button");
            Tap("_sellButton");
            Confirm();

            Assert.DoesNotContain(player, _model.Team.Players);
            Assert.Equal(expected, _model.User.Money);
            // A new Start checks that the sale was saved. Players are matched by FullName because
            // the reloaded players are new objects.
            Assert.DoesNotContain(Start().Team.Players, p => p.FullName == player.FullName);
        }

        [Fact]
        public void AddPlayerMovesAReserveIntoTheLineUpAndItStaysAfterARestart()
        {
            AddPlayer(PlayerRole.GoalKeeper, TeamPosition.Main);
            var reserve = AddPlayer(PlayerRole.Striker, TeamPosition.Reserve);
            OpenTeamWindow();

            // _addPlayerButton opens a list of candidates, and the reserve is picked from his own
            // cell. The half second lets the move settle before the assertions.
            Tap("_addPlayerButton");
            Tap(Cells<PlayerCellController>().Single(c => c.CellModel.Player == reserve).gameObject, "_button");
            EngineLoop.Run(0.5f);

            Assert.Equal(TeamPosition.Main, reserve.TeamPosition);
            // Only one striker exists, so Single finds the moved reserve in the reloaded team.
            Assert.Equal(TeamPosition.Main, Start().Team.Players.Single(p => p.Role == PlayerRole.Striker).TeamPosition);
        }

        [Fact]
        public void ReplacingTheCoachChargesHisPrice()
        {
            var coach = _model.Team.Coach;
            // The expected balance is fixed before the coach is replaced, using the price as it
            // stands now.
            var expected = _model.User.Money - _model.Team.GetCoachReplacePrice();
            OpenTeamWindow();

            Tap("_replaceCoachButton");
            Confirm();

            // NotSame shows that a new coach object took the old one's place.
            Assert.NotSame(coach, _model.Team.Coach);
            Assert.Equal(expected, _model.User.Money);
        }

        [Fact]
        public void TheTrainingOfferOfSlide7IsPaidAndStartsTheRun()
        {
            var player = AddPlayer(PlayerRole.Striker, TeamPosition.Main);
            var expected = _model.User.Money - IndividualTrainingMiniGameWindowController.GetTrainingCost(player);
            // Passing true and the player opens the team window on the training offer, which comes
            // up as a confirmation that Confirm then accepts.
            PopUpController.Instance.CreateOverlayWindowWithModel<TeamWindowController>(
                TeamWindowModel.CreateTeamWindowModel(_model.User, _model.Team, true, player));
            EngineLoop.Run(0.5f);

            Confirm();

            Assert.Equal(expected, _model.User.Money);
            Assert.True(player.IsTrainingDone);
            // The run mini-game being the topmost active window shows that accepting the offer
            // opened it.
            Assert.IsType<IndividualTrainingRunMiniGameWindowController>(PopUpController.Instance.ActiveWindows.Last().PopUp);
        }

        [Fact]
        public void BuyingOnTheMarketWithAFullLineUpAddsAReserveWithHisAbilityAndTakesHisPrice()
        {
            // Strikers are added to the line-up until IsTeamFull turns true. The loop only ends
            // once it does.
            while (!_model.Team.IsTeamFull)
                AddPlayer(PlayerRole.Striker, TeamPosition.Main);
            OpenTransferMarket();
            var cell = Cells<TransferMarketOfferCellController>().First();
            var offer = cell.CellModel.Offer;
            // Giving the offered player Captain checks that the bought player keeps the offer's
            // ability.
            offer.Player.Ability = PlayerAbility.Captain;
            var expected = _model.User.Money - offer.TotalPrice;
            // A copy of the squad taken before the purchase lets Except pick out exactly the one
            // new player.
            var squad = _model.Team.Players.ToList();

            Tap(cell.gameObject, "_buyButton");

            var bought = Assert.Single(_model.Team.Players.Except(squad));
            Assert.Equal(offer.Player.FullName, bought.FullName);
            // With the line-up full, the bought player arrives as a reserve.
            Assert.Equal(TeamPosition.Reserve, bought.TeamPosition);
            Assert.Equal(PlayerAbility.Captain, bought.Ability);
            Assert.Equal(expected, _model.User.Money);
            Assert.DoesNotContain(offer, _model.TransferMarket.Offers);
        }

        [Fact]
        public void ABidTakesTheTotalPriceAndItsCancelReturnsTheCurrentPrice()
        {
            OpenTransferMarket();
            var offer = Cells<TransferMarketOfferCellController>().First().CellModel.Offer;
            // Set before bidding, because the assertions that follow expect the team's bid to
            // stand as the winning one.
            offer.OutbidTimes = 0;
            var money = _model.User.Money;

            // The cell is found by its offer rather than by its position, both here and before the
            // cancel.
            Tap(Cells<TransferMarketOfferCellController>().First(c => c.CellModel.Offer == offer).gameObject, "_bidButton");
            Assert.Same(_model.Team, offer.WinningBid);
            Assert.Equal(money - offer.TotalPrice, _model.User.Money);

            Tap(Cells<TransferMarketOfferCellController>().First(c => c.CellModel.Offer == offer).gameObject, "_cancelBidButton");
            Assert.Null(offer.WinningBid);
            // Bidding takes TotalPrice, and cancelling gives back CurrentPrice. With 100000, a
            // total of 5500 and a current price of 5000, the balance ends at 99500.
            Assert.Equal(money - offer.TotalPrice + offer.CurrentPrice, _model.User.Money);
        }

        [Fact]
        public void WhenAWonBidRunsOutThePlayerJoinsAndTheShownOfferIsReplacedAndBothAreSaved()
        {
            OpenTransferMarket();
            var offer = Cells<TransferMarketOfferCellController>().First().CellModel.Offer;
            offer.OutbidTimes = 0;
            Tap(Cells<TransferMarketOfferCellController>().First().gameObject, "_bidButton");

            // One trade second and a market update with 1 let the won bid run out. The 1.5 seconds
            // of engine time let the result take effect.
            offer.TradeSeconds = 1;
            MonoSingleton<MainSingletonController>.Instance.UpdateTransferMarket(_model.User.CurrentGameTime, 1);
            EngineLoop.Run(1.5f);

            // The constructor emptied the squad, so the won player must be the only one.
            Assert.Equal(offer.Player.FullName, Assert.Single(_model.Team.Players).FullName);
            Assert.DoesNotContain(Cells<TransferMarketOfferCellController>(), c => c.CellModel.Offer == offer);

            var saved = Start();
            Assert.Equal(offer.Player.FullName, Assert.Single(saved.Team.Players).FullName);
            // After a restart, no offer still carries a winning bid, so the finished bid was saved
            // as settled.
            Assert.DoesNotContain(saved.TransferMarket.Offers, o => o.WinningBid != null);
        }

        [Fact]
        public void FundraiserTapsLoansAndInvestmentsMoveMoney()
        {
            // Loan offers are made here so that AvailableLoans[0] exists behind _loanButtons0.
            _model.Loans.AvailableLoans = UserLoans.CreateLoanOffers(_model.User, _model.Championships);
            var loan = _model.Loans.AvailableLoans[0];
            var money = _model.User.Money;
            var window = OpenFundsWindow();

            Tap("_fundraiserButton");
            Assert.Equal(money + window.PopUpWindowModel.FundsPerTap, _model.User.Money);

            money = _model.User.Money;
            Tap("_loanButtons0");
            Assert.Same(loan, _model.Loans.ActiveLoan);
            Assert.Equal(money + loan.Amount, _model.User.Money);

            money = _model.User.Money;
            // The console types 1000 into the investment slider. A null result from Execute is the
            // success the test asserts.
            Assert.Null(ConsoleScreen.Execute("type _investmentAmountSlider 1000"));
            Tap("_buyInvestmentButtons0");
            Assert.Equal(1000, _model.Investments.Investments[InvestmentCompany.TBills]);
            Assert.Equal(money - 1000, _model.User.Money);

            // The holding goes from 1000 to 1200 to stand for growth. Selling pays the full 1200
            // and empties Investments, so the balance is the money before buying, less 1000, plus
            // 1200, which is money + 200.
            _model.Investments.Investments[InvestmentCompany.TBills] = 1200;
            Tap("_sellInvestmentButtons0");
            Assert.Empty(_model.Investments.Investments);
            Assert.Equal(money + 200, _model.User.Money);
        }

        private Player AddPlayer(PlayerRole role, TeamPosition position)
        {
            // Players are created for the current team at the user's current game time and added
            // straight to the model, without going through any window.
            var player = Player.CreatePlayer(role, PlayerRole.None, 2, _model.Team, _model.User.CurrentGameTime, position);
            _model.Team.Players.Add(player);
            return player;
        }

        private void OpenTeamWindow()
        {
            PopUpController.Instance.CreateOverlayWindowWithModel<TeamWindowController>(
                TeamWindowModel.CreateTeamWindowModel(_model.User, _model.Team, false));
            EngineLoop.Run(0.5f);
        }

        private void OpenTransferMarket()
        {
            PopUpController.Instance.CreateOverlayWindowWithModel<TransferMarketWindowController>(
                TransferMarketWindowModel.CreateTransferMarketWindowModel(_model.TransferMarket, PlayerRole.None, PlayerRole.None));
            EngineLoop.Run(0.5f);
        }

        private FundsWindowController OpenFundsWindow()
        {
            var container = PopUpController.Instance.CreateOverlayWindowWithModel<FundsWindowController>(
                FundsWindowModel.CreateFundsWindowModel(_model.User, _model.Fans, _model.Sponsors, _model.Team,
                    _model.Offers, _model.Loans, _model.Investments, _model.Championships.Championship));
            EngineLoop.Run(0.5f);
            return (FundsWindowController) container.PopUp;
        }

        /// <summary>
        /// The visible cells of the topmost window's table.
        /// </summary>
        private static T[] Cells<T>() where T : Component
        {
            // The last entry in ActiveWindows is taken as the window on top.
            var window = PopUpController.Instance.ActiveWindows.Last().PopUp;
            // Objects that are inactive in the hierarchy are left out, so only the cells on screen
            // are returned.
            return window.GetComponentsInChildren<T>().Where(c => c.gameObject.activeInHierarchy).ToArray();
        }

        private static void Tap(string path)
        {
            // A null result from Execute means the tap went through, and the half second lets the
            // UI react to it.
            Assert.Null(ConsoleScreen.Execute("tap " + path));
            EngineLoop.Run(0.5f);
        }

        private static void Tap(GameObject cell, string button)
        {
            // Only direct children are searched, and Single throws unless exactly one of them has
            // the given name.
            var child = Enumerable.Range(0, cell.transform.childCount).Select(cell.transform.GetChild)
                .Single(t => t.name == button);
            Assert.True(TouchScreen.Tap(child.gameObject));
            EngineLoop.Run(0.5f);
        }

        /// <summary>
        /// Answers yes on the confirmation pop-up on top.
        /// </summary>
        private static void Confirm()
        {
            // The cast throws if the top window is not a confirmation, so a missing pop-up fails
            // the test at this point.
            var confirmation = (ConfirmationPopUpWindowController) PopUpController.Instance.ActiveWindows.Last().PopUp;
            // Result is set before Close so the window closes with a yes.
            confirmation.Result = true;
            confirmation.Close();
            EngineLoop.Run(0.5f);
        }
    }
}
