/*
 * Runs the full app against a local cloud save server to test sign-in, upload and download of
 * progress, the shop and settings paths that need a store connection, and the ad controller's
 * events. Each test gets its own save folder and server, whose address is passed through
 * FOOTBALTYCOON_SERVER. StartGame boots from the loading screen, and RunUntil steps frames until a
 * condition holds or ten seconds pass. FOOTBALTYCOON_ADS_FAIL is set around single calls and
 * cleared right after, so it affects only that call.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using CloudSave;
using FootbalTycoon.Network;
using FootbalTycoon.Network.Commands;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.MainScreen;
using FootbalTycoon.UI.Game.Components.PopUps.ConfirmationPopUp;
using FootbalTycoon.UI.Game.Components.UniversalTopPanel;
using FootbalTycoon.UI.Game.Components.Windows.FundsWindow;
using FootbalTycoon.UI.Game.Components.Windows.SettingsWindow;
using FootbalTycoon.UI.Game.Components.Windows.ShopWindow;
using FootbalTycoon.UI.Loading;
using SyroLio.Ad.AdMob;
using SyroLio.Core;
using SyroLio.Facebook;
using SyroLio.UI;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static FootbalTycoon.Tests.Game;

namespace FootbalTycoon.Tests
{
    public sealed class SdkTests : IDisposable
    {
        private readonly SaveFolder _saveFolder = new SaveFolder();
        private readonly CloudSaveServer _server = new CloudSaveServer(0);

        public SdkTests()
        {
            EngineLoop.Reset();
            // The address is published before the server starts and before any game starts, so the
            // network code that reads it sees this test's server.
            Environment.SetEnvironmentVariable("FOOTBALTYCOON_SERVER", _server.Address);
            _server.Start();
            // Logging out first keeps a sign-in from an earlier test from carrying over, as the
            // service is a singleton.
            MonoSingleton<FacebookService>.Instance.Logout();
        }

        public void Dispose()
        {
            _server.Dispose();
            // Clearing the variable stops later tests from reaching a disposed server.
            Environment.SetEnvironmentVariable("FOOTBALTYCOON_SERVER", null);
            _saveFolder.Dispose();
        }

        [Fact]
        public void ASignInLeftOnIsResumedAtTheNextStartAndUploadsGoOnUntilALogout()
        {
            var timeStamp = SignInAndUpload(4242).Model.User.ServerTimeStamp;
            // Only the FacebookService session is ended here, not the game's own login. The next
            // start should sign in again by itself and upload anew.
            MonoSingleton<FacebookService>.Instance.Logout();

            StartGame();
            var user = MonoSingleton<AppController>.Instance.Model.User;
            // A newer server time stamp shows an upload made after the restart.
            RunUntil(() => user.ServerTimeStamp > timeStamp);

            Assert.True(MonoSingleton<FacebookService>.Instance.IsLoggedIn);
            Assert.True(user.ServerTimeStamp > timeStamp);

            // Logging out through NetworkController ends the resumed sign-in, so the next start
            // must stay signed out.
            MonoSingleton<NetworkController>.Instance.Logout();
            EngineLoop.Run(1.1f);
            StartGame();
            Assert.False(MonoSingleton<FacebookService>.Instance.IsLoggedIn);
        }

        [Fact]
        public void DownloadFailsWithoutSignIn()
        {
            // One frame is enough for the command to end, and without a sign-in it ends
            // unsuccessfully.
            var download = MonoCommand.Execute<DownloadProgressFromServerCommand>();
            EngineLoop.Step(EngineLoop.FrameTime);

            Assert.False(download.IsRunning);
            Assert.False(download.FinishedWithSuccess);
        }

        [Fact]
        public void AnUnpaidShopPackShowsTheNoConnectionPanelAndKeepsTheMoney()
        {
            StartGame();
            var money = MonoSingleton<AppController>.Instance.Model.User.Money;
            // The shop is opened from the top panel, and its no-connection panel starts hidden.
            var shop = Tap<ShopWindowController>(Field<ExtendedButton>(TopPanel(), "_shopButton").gameObject);
            var noConnection = Field<NoConnectionWindow>(shop, "_noConnectionWindow").gameObject;
            Assert.False(noConnection.activeSelf);

            // Tapping the first pack with no store payment shows the panel and leaves the money as
            // it was.
            Assert.True(TouchScreen.Tap(Field<ExtendedButton>(Field<ShopButtonController[]>(shop, "_buttons")[0], "_button").gameObject));
            EngineLoop.Run(0.5f);

            Assert.True(noConnection.activeSelf);
            Assert.Equal(money, MonoSingleton<AppController>.Instance.Model.User.Money);
        }

        [Fact]
        public void UnpaidRemoveAdsAndRestoreInSettingsChangeNothingAndSaySo()
        {
            StartGame();
            var settings = Tap<SettingsWindowController>(Field<ExtendedButton>(TopPanel(), "_homeSettingsButton").gameObject);
            var information = Field<InformationWindow>(settings, "_informationWindow");
            Assert.False(information.gameObject.activeSelf);

            // Remove ads and restore purchases each open the information window, and its OK closes
            // the window between the two taps.
            Assert.True(TouchScreen.Tap(Field<RemoveAdsButton>(settings, "_removeAds").Button.gameObject));
            EngineLoop.Run(0.5f);
            Assert.True(information.gameObject.activeSelf);
            Assert.True(TouchScreen.Tap(Field<ExtendedButton>(information, "_okButton").gameObject));
            Assert.True(TouchScreen.Tap(Field<RestorePurchasesButton>(settings, "_restorePurchases").Button.gameObject));
            EngineLoop.Run(0.5f);

            Assert.True(information.gameObject.activeSelf);
            // The second message must be the shop's no-connection text, and no purchase may be
            // recorded.
            Assert.Equal(AppConfig.Texts.Shop.NoConnectionWindowText, Field<TextMeshProUGUI>(information, "_text").text);
            Assert.False(MonoSingleton<AppController>.Instance.Model.Settings.RemoveAdsPurchased);
        }

        [Fact]
        public void AGameUploadedFromSettingsIsDownloadedIntoASecondSaveFolderAndLogoutSignsOut()
        {
            StartGame();
            var first = MonoSingleton<AppController>.Instance.Model;
            var settings = Tap<SettingsWindowController>(Field<ExtendedButton>(TopPanel(), "_homeSettingsButton").gameObject);
            // Music is toggled before the upload, so the settings check after download has a
            // changed value to find.
            Assert.True(TouchScreen.Tap(Field<ExtendedButton>(Field<SettingsToggle>(settings, "_musicToggle"), "_button").gameObject));
            Assert.True(TouchScreen.Tap(Field<ExtendedButton>(settings, "_facebookLogin").gameObject));
            RunUntil(() => first.User.ServerTimeStamp != 0);

            MonoSingleton<FacebookService>.Instance.Logout();
            // Pointing the save directory at a new subfolder makes the next start a new game with
            // a different team id.
            Environment.SetEnvironmentVariable("FOOTBALTYCOON_SAVE_DIR", Path.Combine(_saveFolder.Path, "second"));
            StartGame();
            Assert.NotEqual(first.Team.Id, MonoSingleton<AppController>.Instance.Model.Team.Id);
            settings = Tap<SettingsWindowController>(Field<ExtendedButton>(TopPanel(), "_homeSettingsButton").gameObject);
            Assert.True(TouchScreen.Tap(Field<ExtendedButton>(settings, "_facebookLogin").gameObject));
            // Logging in on the new game downloads the uploaded progress, which replaces the
            // model. Waiting for the first team's id and a main screen covers that reload.
            RunUntil(() => MonoSingleton<AppController>.Instance.Model?.Team?.Id == first.Team.Id && Object.FindObjectOfType<MainScreenController>() != null);
            RunUntilMainScreen();
            Assert.Empty(PopUpController.Instance.ActiveWindows);
            // A further start reads the save from this folder, so the check below shows the
            // download was stored and not only held in memory.
            StartGame();

            var second = MonoSingleton<AppController>.Instance.Model;
            Assert.Equal(first.Team.Id, second.Team.Id);
            Assert.Equal(first.User.Money, second.User.Money);
            Assert.False(second.Settings.MusicEnabled);
            settings = Tap<SettingsWindowController>(Field<ExtendedButton>(TopPanel(), "_homeSettingsButton").gameObject);
            var logout = Tap<CustomConfirmationPopUpWindowController>(Field<ExtendedButton>(settings, "_facebookLogout").gameObject);
            // On the logout confirmation the test taps _noButton, and the checks below expect that
            // to sign out and show the login button again.
            Assert.True(TouchScreen.Tap(Field<ExtendedButton>(logout, "_noButton").gameObject));
            EngineLoop.Run(1.5f);

            Assert.False(MonoSingleton<FacebookService>.Instance.IsLoggedIn);
            Assert.True(Field<ExtendedButton>(settings, "_facebookLogin").gameObject.activeSelf);
        }

        [Fact]
        public void AWatchedFundsOfferVideoPaysItsRewardAndLeavesTheList()
        {
            var mainScreen = StartGame();
            var funds = Tap<FundsWindowController>(Field<ExtendedButton>(mainScreen, "_funds").gameObject);
            var offers = funds.PopUpWindowModel.Offers.ActiveOffers;
            var offer = offers[0];
            // The expected money is read before the tap from the same model the window uses.
            var money = funds.PopUpWindowModel.User.Money + funds.PopUpWindowModel.GetOfferReward(offer);

            Assert.True(TouchScreen.Tap(Field<ExtendedButton[]>(funds, "_offerButtons")[0].gameObject));
            EngineLoop.Run(1f);

            Assert.Equal(money, funds.PopUpWindowModel.User.Money);
            // offers is the ActiveOffers list itself, so the watched offer must have been removed
            // from it.
            Assert.DoesNotContain(offer, offers);
        }

        [Fact]
        public void ARewardedVideoLoadIsReportedInTheControllersUpdateAndNotInsideTheSdkCall()
        {
            StartGame();
            var adMob = MonoSingleton<AdMobController>.Instance;
            EngineLoop.Step(EngineLoop.FrameTime);
            // A video still loaded is watched, and the load after it fails, so none is loaded.
            Environment.SetEnvironmentVariable("FOOTBALTYCOON_ADS_FAIL", "1");
            adMob.ShowRewardedVideo();
            Environment.SetEnvironmentVariable("FOOTBALTYCOON_ADS_FAIL", null);
            var loaded = false;
            // The handler is added only after the failed reload, so only the next load can set
            // loaded.
            adMob.RewardVideoAdLoaded += () => loaded = true;

            adMob.LoadRewardedVideo();
            // Right after LoadRewardedVideo returns the event has not fired; it fires during the
            // next frame's update.
            Assert.False(loaded);
            EngineLoop.Step(EngineLoop.FrameTime);
            Assert.True(loaded);
        }

        [Fact]
        public void AnInterstitialLoadedFromTheClosedHandlerCanBeShown()
        {
            StartGame();
            var adMob = MonoSingleton<AdMobController>.Instance;
            var unitId = AppConfig.Ads.AdMobAndroidInterstitialAdUnitId;
            EngineLoop.Step(EngineLoop.FrameTime);
            // The closed handler loads a new interstitial, and after one frame that load must have
            // finished, so another interstitial is ready.
            adMob.InterstitialAdClosed += () => adMob.LoadInterstitial(unitId);
            adMob.LoadInterstitial(unitId);

            adMob.ShowInterstitial();
            EngineLoop.Step(EngineLoop.FrameTime);
            Assert.True(adMob.IsInterstitialAdLoaded());
        }

        [Fact]
        public void AnInterstitialLoadedAgainBeforeTheEarlierFailsStillReportsItsClose()
        {
            StartGame();
            var adMob = MonoSingleton<AdMobController>.Instance;
            var unitId = AppConfig.Ads.AdMobAndroidInterstitialAdUnitId;
            EngineLoop.Step(EngineLoop.FrameTime);
            var closed = 0;
            // The count must end at one, so the earlier load's failure may not stop the later ad's
            // close from being reported.
            adMob.InterstitialAdClosed += () => closed++;
            Environment.SetEnvironmentVariable("FOOTBALTYCOON_ADS_FAIL", "1");
            adMob.LoadInterstitial(unitId);
            Environment.SetEnvironmentVariable("FOOTBALTYCOON_ADS_FAIL", null);
            adMob.LoadInterstitial(unitId);

            // The frame brings the first ad's failure; the second is shown and closes.
            EngineLoop.Step(EngineLoop.FrameTime);
            adMob.ShowInterstitial();
            EngineLoop.Run(0.1f);
            Assert.Equal(1, closed);
        }

        /// <summary>
        /// Starts the app with that much money and logs in, which uploads the progress to the empty server.
        /// </summary>
        private static AppController SignInAndUpload(long money)
        {
            // Running 0.2 seconds gives the app its model before the money is written into it. The
            // login then uploads, and a non-zero ServerTimeStamp marks the upload done.
            var app = MonoSingleton<AppController>.Instance;
            EngineLoop.Run(0.2f);
            app.Model.User.Money = money;
            MonoSingleton<NetworkController>.Instance.Login();
            RunUntil(() => app.Model.User.ServerTimeStamp != 0);
            return app;
        }

        /// <summary>
        /// Starts from the loading screen with the tutorial marked finished, as a finished tutorial leaves it.
        /// </summary>
        private static MainScreenController StartGame()
        {
            // A save is written only into a folder that does not exist yet. An existing folder
            // keeps its save, so starting twice in one folder resumes the same game.
            var saveDir = Environment.GetEnvironmentVariable("FOOTBALTYCOON_SAVE_DIR");
            if (!Directory.Exists(saveDir))
            {
                Directory.CreateDirectory(saveDir);
                File.WriteAllText(Path.Combine(saveDir, "FootbalTycoon.UpdatedAppModel.json"), "{\"TutorialFinished\":true}");
            }
            // The engine loop is reset before loading, so each start begins from the loading
            // screen in a clean loop.
            EngineLoop.Reset();
            UIManager.Load(typeof(LoadingScreenSceneController));
            return RunUntilMainScreen();
        }

        private static void RunUntil(Func<bool> done)
        {
            // Time is measured on the wall clock because work such as server requests runs outside
            // the engine's frames, and the sleep gives that work a moment between frames. On
            // timeout the loop simply returns, and the caller's assertions decide.
            var watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(10))
            {
                EngineLoop.Step(EngineLoop.FrameTime);
                Thread.Sleep(5);
            }
        }
    }
}
