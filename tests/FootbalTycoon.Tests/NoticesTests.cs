/*
 * Drives the started game through its notices. Each test sets a flag or queues an item on the
 * user, sponsors or team, then calls SetChanged or advances the engine so the pop-up controller
 * opens the matching window. It then taps that window's buttons and checks money, fans and the
 * queues. Top reads the last entry of ActiveWindows as the window now in front. Tap runs the
 * engine half a second before and after each tap, so windows finish opening and their results
 * land. Several tests end with another SetChanged and no active windows, showing that a settled
 * notice does not come back.
 */
using System;
using System.IO;
using System.Linq;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components;
using FootbalTycoon.UI.Game.Components.MainScreen;
using FootbalTycoon.UI.Game.Components.PopUps.BribeOfferPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.PlayerRetiredPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.PressConferencePopUp;
using FootbalTycoon.UI.Game.Components.PopUps.SponsorPendingPaymentPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.SponsorshipCancelledPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.TransferWindowPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.UpgradedInternetPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.YouthPlayerPopUp;
using FootbalTycoon.UI.Game.Components.Windows.SlidesWindow;
using FootbalTycoon.UI.Game.Components.Windows.TransferMarketWindow;
using FootbalTycoon.UI.Game.Components.Windows.TransferRequestWindow;
using FootbalTycoon.UI.Game.Components.Windows.UnexpectedExpensesWindow;
using FootbalTycoon.UI.Loading;
using SyroLio.Core;
using SyroLio.UI;
using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;
using static FootbalTycoon.Tests.Game;

namespace FootbalTycoon.Tests
{
    public sealed class NoticesTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own save folder, which
        /// Dispose removes again.
        /// </summary>
        private readonly SaveFolder _saveFolder = new SaveFolder();
        private readonly UpdatedAppModel _model;

        /// <summary>
        /// The save is written before Start, so the game that Start brings up finds the tutorial
        /// finished.
        /// </summary>
        public NoticesTests()
        {
            // The tutorial, which holds the time frozen, is done.
            new UpdatedAppModel { TutorialFinished = true }.Save();
            _model = Start();
        }

        public void Dispose()
        {
            _saveFolder.Dispose();
        }

        [Fact]
        public void OffersComeOneAfterAnotherChangeMoneyAndFansAndDoNotComeBack()
        {
            // Both flags are raised together, and the bribe window must come before the internet
            // window.
            var user = _model.User;
            user.IsBribeOffer = true;
            user.isInternetUpdated = true;
            user.SetChanged();

            var bribe = Top<BribeOfferPopUpWindow>();
            // Expected values are taken before the tap: accepting adds Amount to the money and
            // takes FansLost from the fans.
            var money = user.Money + bribe.PopUpWindowModel.Amount;
            var fans = _model.Fans.Amount - bribe.PopUpWindowModel.FansLost;
            Assert.True(bribe.PopUpWindowModel.Amount > 0 && bribe.PopUpWindowModel.FansLost > 0);
            Tap(bribe, "_okButton");
            Assert.Equal(money, user.Money);
            Assert.Equal(fans, _model.Fans.Amount);
            // Once this window is closed the offer must be gone, so it cannot open again.
            Tap(bribe, "_closeButton");
            Assert.False(user.IsBribeOffer);

            var internet = Top<UpgradedInternetPopUpWindow>();
            // Accepting the upgrade charges Price and sets the fans to NewFans rather than adding
            // to them, which is why NewFans must be above the current count.
            money = user.Money - internet.PopUpWindowModel.Price;
            Assert.True(internet.PopUpWindowModel.NewFans > _model.Fans.Amount);
            Tap(internet, "_okButton");
            Assert.Equal(money, user.Money);
            Assert.Equal(internet.PopUpWindowModel.NewFans, _model.Fans.Amount);
            Tap(internet, "_closeButton");

            // A further SetChanged runs the notice checks again; with neither flag set, nothing
            // may open.
            user.SetChanged();
            Assert.False(user.isInternetUpdated);
            Assert.False(PopUpController.Instance.AnyActiveWindows());
        }

        [Fact]
        public void APopUpThatFailsToOpenIsReported()
        {
            var user = _model.User;
            // Before the first round there is no match for the cheering fans to look back on.
            user.IsCheeringFans = true;
            // Console.Error is swapped for a StringWriter so the failure written while the pop-up
            // opens can be read back. The finally puts the old writer back even if SetChanged
            // throws, so later tests keep their error output.
            var error = Console.Error;
            var log = new StringWriter();
            Console.SetError(log);
            try
            {
                user.SetChanged();
            }
            finally
            {
                Console.SetError(error);
            }

            // Only the written "Exception: " marker is checked, not the exception's type.
            Assert.Contains("Exception: ", log.ToString());
        }

        [Fact]
        public void ABribeOfferComesAfterTheConfiguredLeagueRounds()
        {
            var user = _model.User;
            // No unexpected expense, whose window would come first, falls in these rounds.
            user.UnexpectedExpensesRounds.Clear();
            // Each pass plays one league round through SellNextMatch, and the flag must stay off
            // until the last configured round has been played.
            for (var round = 0; round < AppConfig.Offers.BribeOfferGame; round++)
            {
                Assert.False(user.IsBribeOffer);
                var match = _model.Championships.Championship.GetNextMatch(_model.Team);
                MonoSingleton<MainSingletonController>.Instance.SellNextMatch(match);
            }
            Assert.True(user.IsBribeOffer);
            // The transfer offers come before it in the queue.
            user.PendingTransferOffer.Clear();
            // Time is unfrozen and every window closed, then half a second of engine time lets the
            // queue bring up the bribe window.
            user.TimeFrozen = false;
            PopUpController.Instance.CloseAllWindows();
            EngineLoop.Run(0.5f);

            var bribe = Top<BribeOfferPopUpWindow>();
            // Cancelling the offer clears the flag as well.
            Tap(bribe, "_cancelButton");
            Assert.False(user.IsBribeOffer);
        }

        [Fact]
        public void EachAnswerToTheLossMoraleQuestionGivesAndTellsWhatTheReporterOffered()
        {
            var user = _model.User;
            // One round is played so the reporter has a match to ask about. Cheering fans and
            // transfer offers are cleared so the press conference is the next window.
            user.UnexpectedExpensesRounds.Clear();
            MonoSingleton<MainSingletonController>.Instance.SellNextMatch(_model.Championships.Championship.GetNextMatch(_model.Team));
            user.PendingTransferOffer.Clear();
            user.IsCheeringFans = false;
            user.TimeFrozen = false;
            // The texts the window must show are built from the configured percentages; a
            // configured 5 gives "+5% winning chance".
            var chance = $"+{AppConfig.Offers.PressConferenceWinningChancePercent}% winning chance";
            var fansPercent = $"+{AppConfig.Offers.PressConferenceFansPercent}% fans";

            var press = MoraleQuestion();
            Assert.Contains(fansPercent, Field<TextMeshProUGUI>(press, "_text").text);
            var coef = _model.Team.FitnessCoef;
            Tap(press, "_firstAnswerButton");
            // The first answer adds the percent to FitnessCoef as a fraction, so 5 percent raises
            // it by 0.05.
            Assert.Equal(coef + AppConfig.Offers.PressConferenceWinningChancePercent / 100f, _model.Team.FitnessCoef);
            Assert.Contains(chance, Field<TextMeshProUGUI>(press, "_text").text);

            // A new conference is drawn for the second answer, since the first window has already
            // been answered.
            press = MoraleQuestion();
            var fans = _model.Fans.Amount;
            Tap(press, "_secondAnswerButton");
            // The second answer adds that share of the current fans, cut to a whole number: 1000
            // fans at 10 percent gain 100.
            Assert.Equal(fans + (int) (fans * AppConfig.Offers.PressConferenceFansPercent / 100), _model.Fans.Amount);
            Assert.Contains(fansPercent, Field<TextMeshProUGUI>(press, "_text").text);
        }

        [Fact]
        public void ASponsorPaymentIsPaidOnceWithItsDuplicatesAndACancelledSponsorWritesOnce()
        {
            var user = _model.User;
            var sponsors = _model.Sponsors;
            // The same sponsor is queued twice; opening its one letter must pay both entries and
            // empty the queue.
            var sponsor = sponsors.SponsorsTable.First();
            sponsors.PendingPayments.Add(sponsor);
            sponsors.PendingPayments.Add(sponsor);
            var money = user.Money + 2 * sponsor.PaymentAmount;
            user.SetChanged();

            // Money is checked before the OK tap because the payment is made when the letter
            // opens, not when it is dismissed.
            var payment = Top<SponsorPendingPaymentPopUpWindow>();
            Assert.Equal(money, user.Money);
            Assert.Empty(sponsors.PendingPayments);
            Tap(payment, "_okButton");

            // A retired sponsor opens the cancellation window once. The second SetChanged after OK
            // must find the list empty and open nothing, and money must stay untouched.
            sponsors.RetiredSponsors.Add(sponsor);
            user.SetChanged();
            Tap(Top<SponsorshipCancelledPopUpWindow>(), "_okButton");
            user.SetChanged();
            Assert.Empty(sponsors.RetiredSponsors);
            Assert.Equal(money, user.Money);
            Assert.False(PopUpController.Instance.AnyActiveWindows());
        }

        [Fact]
        public void TwoSponsorsPaymentsOpenOneLetterAtATimeEachPayingItsOwn()
        {
            var user = _model.User;
            var first = _model.Sponsors.SponsorsTable[0];
            // IsSameSponsor is used to pick a sponsor that does not match the first, so the two
            // entries are not treated as one.
            var second = _model.Sponsors.SponsorsTable.First(s => !s.IsSameSponsor(first));
            _model.Sponsors.PendingPayments.AddRange(new[] { first, second });
            // Only the first sponsor is paid while its letter is the single open window; the
            // second letter opens and pays only after OK.
            var money = user.Money + first.PaymentAmount;
            user.SetChanged();

            Assert.Single(PopUpController.Instance.ActiveWindows);
            Assert.Equal(money, user.Money);
            Tap(Top<SponsorPendingPaymentPopUpWindow>(), "_okButton");
            Assert.Single(PopUpController.Instance.ActiveWindows);
            Assert.Equal(money + second.PaymentAmount, user.Money);
        }

        [Fact]
        public void TransferOffersAreShownOneByOneAndSettledByTheirButtons()
        {
            var user = _model.User;
            // The last argument picks the kind of request: true gives the sell request tapped
            // below, false the one rejected after it.
            var sell = TransferRequestWindowModel.CreateTransferRequestWindowModel(user, _model.Team, true);
            var scout = TransferRequestWindowModel.CreateTransferRequestWindowModel(user, _model.Team, false);
            user.AddTransferOffer(sell);
            user.AddTransferOffer(scout);
            user.SetChanged();

            // A transfer-window notice comes first, and its OK leads to the requests in the order
            // they were added.
            Tap(Top<TransferWindowPopUpWindowController>(), "_okButton");

            var request = Top<TransferRequestWindowController>();
            Assert.Same(sell, request.PopUpWindowModel);
            // Selling credits the price less the player's season wage and takes the player off the
            // team.
            var money = user.Money + sell.Price - sell.Player.GetSeasonWage();
            Tap(request, "_sellButton");
            Assert.DoesNotContain(sell.Player, _model.Team.Players);
            Assert.Equal(money, user.Money);

            request = Top<TransferRequestWindowController>();
            Assert.Same(scout, request.PopUpWindowModel);
            Tap(request, "_rejectButton");

            Assert.Empty(user.PendingTransferOffer);
            Assert.False(PopUpController.Instance.AnyActiveWindows());
        }

        [Fact]
        public void ARetiredPlayerIsToldAndAYouthPlayerJoinsWithHalfToThreeFifthsOfHisFitness()
        {
            // The player built here is put on the retired list, and his CurrentFitness sets the
            // range for the youth player who replaces him.
            var retired = Player.CreatePlayer(PlayerRole.Striker, PlayerRole.None, 2, _model.Team, _model.User.CurrentGameTime,
                TeamPosition.Main);
            _model.Team.RetiredPlayers.Add(retired);
            var count = _model.Team.Players.Count;
            _model.User.SetChanged();

            var notice = Top<PlayerRetiredPopUpWindow>();
            Assert.Same(retired, notice.Player);
            Tap(notice, "_okButton");

            // Dismissing the retirement notice adds a youth player to the squad and shows him in
            // the next window.
            var youth = Top<YouthPlayerPopUpWindow>();
            Assert.Equal(count + 1, _model.Team.Players.Count);
            Assert.Contains(youth.PopUpWindowModel, _model.Team.Players);
            // The range runs from half the fitness less one up to three fifths of it: a fitness of
            // 80 allows 39 to 48.
            Assert.InRange(youth.PopUpWindowModel.CurrentFitness, retired.CurrentFitness / 2 - 1, retired.CurrentFitness * 0.6f);
            Tap(youth, "_okButton");
            Assert.Empty(_model.Team.RetiredPlayers);
            Assert.False(PopUpController.Instance.AnyActiveWindows());
        }

        [Fact]
        public void AnUnexpectedExpenseIsChargedOnceWhenPaid()
        {
            var user = _model.User;
            var expense = UnexpectedExpensesWindowModel.CreateUnexpectedExpenseWindowModel(user);
            // Setting the pending expense directly and calling UpdateTime with the current time is
            // enough to open its window.
            user.PendingUnexpectedExpenses = expense;
            var money = user.Money - expense.Amount;

            MonoSingleton<MainSingletonController>.Instance.UpdateTime(user.CurrentGameTime);
            Tap(Top<UnexpectedExpensesWindowController>(), "_payButton");

            // Paying takes the amount off once and adds it to the season's expense total.
            Assert.Equal(money, user.Money);
            Assert.Equal(expense.Amount, user.UnexpectedExpensesSeason);
            Assert.Null(user.PendingUnexpectedExpenses);
            // A second update with nothing pending must not open the window again.
            MonoSingleton<MainSingletonController>.Instance.UpdateTime(user.CurrentGameTime);
            Assert.False(PopUpController.Instance.AnyActiveWindows());
        }

        [Fact]
        public void ASlideOpensTheWindowItNamesAndTimeRunsAgain()
        {
            var user = _model.User;
            // Raising the slide flag opens the slide window and freezes time until the slide is
            // dismissed.
            user.IsSlide8 = true;
            user.SetChanged();

            var slide = Top<SlidesWindowController>();
            Assert.True(user.TimeFrozen);
            // The buttons show once the text has been typed out.
            EngineLoop.Run(15f);
            Tap(slide, "_okButton");

            // Slide 8 leads to the transfer market window; dismissing it unfreezes time and
            // records the slide as shown.
            Assert.NotNull(Top<TransferMarketWindowController>());
            Assert.False(user.TimeFrozen);
            Assert.True(user.SlideShown[NonFunctioningSlide.Slide8]);
            // After all windows close, SetChanged must not bring the slide back, since it is now
            // marked shown.
            PopUpController.Instance.CloseAllWindows();
            EngineLoop.Run(0.5f);
            user.SetChanged();
            Assert.False(PopUpController.Instance.AnyActiveWindows());
        }

        /// <summary>
        /// Opens the press conference until the reporter asks the second opinion question.
        /// </summary>
        private PressConferencePopUpWindow MoraleQuestion()
        {
            // Each pass closes all windows and raises the offer again, because the question is
            // drawn when the window opens. After 41 draws the last window is returned whatever its
            // question.
            for (var i = 0; ; i++)
            {
                PopUpController.Instance.CloseAllWindows();
                EngineLoop.Run(0.5f);
                _model.User.isPressConferenceOffer = true;
                _model.User.SetChanged();
                var press = Top<PressConferencePopUpWindow>();
                if (Field<int>(press, "_opinionQuestion") == 1 || i == 40)
                    return press;
            }
        }

        private static T Top<T>() where T : PopUpWindowController
        {
            // The last active window is the one in front. If there is none, or it is another type,
            // the cast gives null and the assertion fails the test.
            var window = PopUpController.Instance.ActiveWindows.LastOrDefault()?.PopUp as T;
            Assert.NotNull(window);
            return window;
        }

        /// <summary>
        /// Taps the window's button named after its serialized field, once the window is open.
        /// </summary>
        private static void Tap(Component window, string button)
        {
            // Half a second first lets the window finish opening. The button is found by
            // GameObject name, inactive children included, and First throws if none matches. The
            // run after the tap lets the click's effects land before the caller checks them.
            EngineLoop.Run(0.5f);
            var target = window.GetComponentsInChildren<Transform>(true).First(t => t.name == button);
            Assert.True(TouchScreen.Tap(target.gameObject));
            EngineLoop.Run(0.5f);
        }
    }
}
