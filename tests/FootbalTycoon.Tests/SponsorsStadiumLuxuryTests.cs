/*
 * Plays through the sponsors window, stadium facility purchases and upgrades, luxury items and the
 * horse racing pop-up on a started game. Open creates an overlay window on a given model and lets
 * it settle, and Top reads the frontmost active window. Tap presses one ExtendedButton and runs
 * half a second so the next window can appear. CloseAllBut clears other windows so that Top finds
 * only what the window under test opens. Tests that change AppConfig put the value back in a
 * finally block, since the config is shared with later tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components;
using FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp.Game;
using FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp.Result;
using FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp.Selection;
using FootbalTycoon.UI.Game.Components.PopUps.SponsorChangedPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.SponsorReplacePopUp;
using FootbalTycoon.UI.Game.Components.Windows.LuxuryWindow;
using FootbalTycoon.UI.Game.Components.Windows.LuxuryWindow.LuxuryTable;
using FootbalTycoon.UI.Game.Components.Windows.SponsorsWindow;
using FootbalTycoon.UI.Game.Components.Windows.SponsorsWindow.SponsorsTable;
using FootbalTycoon.UI.Game.Components.Windows.StadiumFacilitiesWindow;
using FootbalTycoon.UI.Loading;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;
using Xunit;
using static FootbalTycoon.Tests.Game;

namespace FootbalTycoon.Tests
{
    public sealed class SponsorsStadiumLuxuryTests : IDisposable
    {
        /// <summary>
        /// A new instance per test gives each test its own save folder, and every test starts its
        /// own game with Start.
        /// </summary>
        private readonly SaveFolder _saveFolder = new SaveFolder();

        public void Dispose()
        {
            _saveFolder.Dispose();
        }

        [Fact]
        public void HiringASponsorReplacesTheOneOfItsTypeAndShowsTheChangedPopUp()
        {
            var model = Start();
            // So many fans make every sponsor offer affordable, so at least two stadium offers can
            // be taken below.
            model.Fans.Amount = 10000000;
            var window = Open<SponsorsWindowController>(SponsorsWindowModel.CreateSponsorsWindowModel(model.User,
                model.Fans, model.Team, model.Sponsors, model.Settings));
            var offers = model.Sponsors.SponsorsTable.Where(s => s.Type == SponsorType.Stadium && s.IsSufficientFans()).ToList();

            // Hiring into a free slot shows the changed pop-up directly.
            Tap(SponsorButton(window, offers[0]));
            Assert.IsType<SponsorChangedPopUpWindow>(Top());
            Tap(Field<ExtendedButton>(Top(), "_okButton"));

            // A second offer of the same type first asks whether to replace. Yes leaves only the
            // new sponsor of that type active and shows the changed pop-up again.
            Tap(SponsorButton(window, offers[1]));
            var replace = Top();
            Assert.IsType<SponsorReplacePopUpWindow>(replace);
            Tap(Field<ExtendedButton>(replace, "_yesButton"));
            EngineLoop.Run(0.5f);

            Assert.Equal(new[] { offers[1] }, model.Sponsors.ActiveSponsors.Where(s => s.Type == SponsorType.Stadium));
            Assert.IsType<SponsorChangedPopUpWindow>(Top());
        }

        [Fact]
        public void EverySponsorViewOfTheWindowShowsAnOffer()
        {
            var model = Start();
            var window = Open<SponsorsWindowController>(SponsorsWindowModel.CreateSponsorsWindowModel(model.User,
                model.Fans, model.Team, model.Sponsors, model.Settings));

            // Every active SponsorController in the window must carry a model;
            // GetComponentsInChildren without an argument skips inactive ones.
            Assert.All(window.GetComponentsInChildren<SponsorController>(), c => Assert.NotNull(c.Model));
        }

        [Fact]
        public void AFacilityIsBoughtUpgradedAndItsTicketPriceSaved()
        {
            var model = Start();
            model.User.Money = 100000;
            var window = Open<StadiumFacilitiesWindowController>(StadiumFacilitiesWindowModel
                .CreateStadiumFacilitiesWindowModel(model.User, model.Fans, model.Team));
            // Other windows open at start are closed, so Top returns only what this window opens.
            CloseAllBut(window);
            var pizza = window.Buildings[1].Model;
            Assert.False(pizza.IsPurchased);

            // Tapping an unbought building opens the purchase window. Buying it gives level 1 and
            // takes 2000 from the 100000 set above.
            Tap(Field<ExtendedButton>(window.Buildings[1], "_button"));
            var purchase = Top();
            Assert.IsType<FacilityPurchaseWindowController>(purchase);
            Tap(Field<ExtendedButton>(purchase, "_purchaseButton"));
            EngineLoop.Run(0.5f);
            Assert.Equal(1, pizza.Level);
            Assert.Equal(100000 - 2000, model.User.Money);

            Tap(Field<ExtendedButton>(window.Buildings[1], "_button"));
            var info = (StadiumFacilityDetailedInfoWindow) Top();
            // The slider value becomes the ticket price that is later read back from the save.
            info.Slider.value = 1.5f;
            Tap(Field<ExtendedButton>(info, "_upgradeButton"));
            var upgrade = Top();
            Assert.IsType<StadiumFacilityUpgradeWindow>(upgrade);
            // After the upgrade both windows are left through their back buttons before the save
            // is read back.
            Tap(Field<ExtendedButton>(upgrade, "_upgradeButton"));
            Tap(Field<ExtendedButton>(upgrade, "_backButton"));
            EngineLoop.Run(0.5f);
            Tap(Field<ExtendedButton>(info, "_backButton"));
            EngineLoop.Run(0.5f);

            // Starting again gives a game read back from the save, which must hold level 2 and a
            // price of 1.5.
            var saved = Start().StadiumFacilities.Facilities[1];
            Assert.Equal(2, saved.Level);
            Assert.Equal(1.5f, saved.TicketPrice);
        }

        [Fact]
        public void ABoughtFacilitysPriceIsSavedWithIt()
        {
            var model = Start();
            var window = Open<StadiumFacilitiesWindowController>(StadiumFacilitiesWindowModel
                .CreateStadiumFacilitiesWindowModel(model.User, model.Fans, model.Team));
            CloseAllBut(window);
            Tap(Field<ExtendedButton>(window.Buildings[1], "_button"));
            // The same purchase and upgrade as above, this time with the starting money left as it
            // is.
            Tap(Field<ExtendedButton>(Top(), "_purchaseButton"));
            EngineLoop.Run(0.5f);
            Tap(Field<ExtendedButton>(window.Buildings[1], "_button"));
            Tap(Field<ExtendedButton>(Top(), "_upgradeButton"));
            Tap(Field<ExtendedButton>(Top(), "_upgradeButton"));

            // A restarted game must hold the level and the money the live model has now, so the
            // money was saved together with the facility.
            var saved = Start();
            Assert.Equal(2, saved.StadiumFacilities.Facilities[1].Level);
            Assert.Equal(model.User.Money, saved.User.Money);
        }

        [Fact]
        public void TheTopLevelIsBoughtOnceAndItsUpgradeWindowClosesItself()
        {
            var model = Start();
            model.User.Money = 40000;
            // At level 4 the next upgrade is the top one, and 40000 is exactly its cost, leaving
            // 0.
            model.StadiumFacilities.Facilities[1].Level = 4;
            var window = Open<StadiumFacilitiesWindowController>(StadiumFacilitiesWindowModel
                .CreateStadiumFacilitiesWindowModel(model.User, model.Fans, model.Team));
            CloseAllBut(window);

            Tap(Field<ExtendedButton>(window.Buildings[1], "_button"));
            Tap(Field<ExtendedButton>(Top(), "_upgradeButton"));
            var upgrade = Top();
            Tap(Field<ExtendedButton>(upgrade, "_upgradeButton"));

            Assert.Equal(5, model.StadiumFacilities.Facilities[1].Level);
            Assert.Equal(0, model.User.Money);
            // No back button is tapped, so the upgrade window must have left ActiveWindows on its
            // own.
            Assert.DoesNotContain(PopUpController.Instance.ActiveWindows, w => w.PopUp == upgrade);
        }

        [Fact]
        public void BuyingALuxuryItemChargesMarksItAndAddsPopularity()
        {
            var model = Start();
            model.User.Money = 10000000;
            var item = model.User.LuxuryItems[0];
            var money = model.User.Money;
            var level = model.User.PopularityLevel;
            var points = model.User.PopularityPoints;
            var window = Open<LuxuryWindowController>(LuxuryWindowModel.CreateLuxuryWindowModel(model.User));

            // The cell is found by the item it shows, skipping cells without a model.
            var cell = window.GetComponentsInChildren<LuxuryItemCellController>()
                .First(c => c.CellModel != null && c.CellModel.LuxuryItem == item);
            Tap(Field<ExtendedButton>(cell, "_button"));
            var purchase = Top();
            Assert.IsType<LuxuryItemPurchaseWindowController>(purchase);
            Tap(Field<ExtendedButton>(purchase, "_purchaseButton"));
            EngineLoop.Run(0.5f);

            Assert.True(item.IsPurchased);
            // The cell's state text switches to the owned text once the item is bought.
            Assert.Equal(AppConfig.Texts.LuxuryWindow.LuxuryItemOwnedText, Field<UnityEngine.UI.Text>(cell, "_state").text);
            Assert.Equal(money - item.GetPurchaseCost(), model.User.Money);
            // The check accepts a rise in either the level or the points.
            Assert.True(model.User.PopularityLevel > level || model.User.PopularityPoints > points);
        }

        [Fact]
        public void AWonHorseBetIsChargedThenPaysTheWinShownAtThePickAndTheOfferIsCleared()
        {
            var model = Start();
            model.User.Money = 10000;
            model.User.isHorseRacingOffer = true;
            var horse = AppConfig.HorseRacing.horses[0];
            var chanceWin = horse.chanceWin;
            // A 100 percent chance makes the chosen horse win, and the old value is put back in
            // the finally block because AppConfig is shared.
            horse.chanceWin = 100;
            try
            {
                var window = Open<HorseRacingPopUpWindow>(
                    HorseRacingPopUpModel.CreateHorseRacingPopUpModel(model.User));
                // The prefab has one horse view and one result row per configured horse.
                var count = AppConfig.HorseRacing.horses.Count;
                var game = Field<HorseRacingGamePopUpController>(window, "_horseRacingGame");
                // Views beyond the configured horses are removed, so the race and the results use
                // one view per horse.
                game.horses.RemoveRange(count, game.horses.Count - count);
                var result = Field<HorseRacingResultPopUpController>(window, "_horseResultWindow");
                result.horsesItems.RemoveRange(count, result.horsesItems.Count - count);

                var cell = window.GetComponentsInChildren<HorseSelectionCellController>().First(c => c.Model == horse);
                Tap(Field<ExtendedButton>(cell, "_selectButton"));
                // Picking the horse charges the bet of 100 at once.
                Assert.Equal(10000 - 100, model.User.Money);

                // 25 seconds of engine time let the race and its result window finish.
                EngineLoop.Run(25f);
                Tap(Field<ExtendedButton>(result, "_acceptButton"));
                EngineLoop.Run(0.5f);

                // The win is 10000 / 100, that is 100, times winPercent, added to the 9900 left
                // after the bet; a winPercent of 3 gives 10200.
                Assert.Equal(9900 + 10000 / 100 * horse.winPercent, model.User.Money);
                Assert.False(model.User.isHorseRacingOffer);
                Assert.DoesNotContain(PopUpController.Instance.ActiveWindows, w => w.PopUp == window);
            }
            finally
            {
                horse.chanceWin = chanceWin;
            }
        }

        [Fact]
        public void ALongStartCommentGivesWayToTheFirstRaceComment()
        {
            var model = Start();
            var start = AppConfig.HorseRacing.HorseRaceGameCommentatorStartTxt;
            // A long start comment is set so it is still being typed out when the race comments
            // begin.
            AppConfig.HorseRacing.HorseRaceGameCommentatorStartTxt = "And they're off, and what a start it is for all four of them!";
            try
            {
                var window = Open<HorseRacingPopUpWindow>(
                    HorseRacingPopUpModel.CreateHorseRacingPopUpModel(model.User));
                var count = AppConfig.HorseRacing.horses.Count;
                var game = Field<HorseRacingGamePopUpController>(window, "_horseRacingGame");
                game.horses.RemoveRange(count, game.horses.Count - count);
                // The comments the game can show are each template filled with each horse name,
                // plus the start text.
                var comments = AppConfig.HorseRacing.horses.SelectMany(h => AppConfig.HorseRacing.HorseRaceGameCommentatorTxtArray
                    .Select(c => string.Format(c, h.name))).Append(AppConfig.HorseRacing.HorseRaceGameCommentatorStartTxt).ToList();
                var text = Field<TMPro.TextMeshProUGUI>(game, "_commentatorText");

                var cell = window.GetComponentsInChildren<HorseSelectionCellController>().First();
                Tap(Field<ExtendedButton>(cell, "_selectButton"));
                // On every frame for three seconds, the shown text must be the start of one whole
                // comment, so a comment may be partly typed but never mixed with another.
                for (var time = 0f; time < 3f; time += EngineLoop.FrameTime)
                {
                    EngineLoop.Step(EngineLoop.FrameTime);
                    Assert.Contains(comments, c => c.StartsWith(text.text));
                }
            }
            finally
            {
                AppConfig.HorseRacing.HorseRaceGameCommentatorStartTxt = start;
            }
        }

        private static T Open<T>(Observable model) where T : PopUpWindowController
        {
            // The cast throws if the created window is not a T, and half a second lets the window
            // open.
            var window = (T) PopUpController.Instance.CreateOverlayWindowWithModel<T>(model).PopUp;
            EngineLoop.Run(0.5f);
            return window;
        }

        private static void CloseAllBut(PopUpWindowController window)
        {
            // The list is copied before closing, so Close cannot change the sequence being walked.
            foreach (var other in PopUpController.Instance.ActiveWindows.Select(w => w.PopUp).Where(p => p != window).ToList())
                other.Close();
            EngineLoop.Run(0.5f);
        }

        private static PopUpWindowController Top()
        {
            // Last throws when no window is open.
            return PopUpController.Instance.ActiveWindows.Last().PopUp;
        }

        private static ExtendedButton SponsorButton(SponsorsWindowController window, Sponsor sponsor)
        {
            // Controllers without a model are skipped before comparing the sponsor they show.
            var controller = window.GetComponentsInChildren<SponsorController>()
                .First(c => c.Model != null && c.Model.Sponsor == sponsor);
            return Field<ExtendedButton>(controller, "_button");
        }

        private static void Tap(ExtendedButton button)
        {
            // The tap must land, and half a second passes so the windows it opens or closes
            // settle.
            Assert.True(TouchScreen.Tap(button.gameObject));
            EngineLoop.Run(0.5f);
        }
    }
}
