using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using CloudSave;
using FootbalTycoon.Components.UnityInApp;
using FootbalTycoon.Network;
using FootbalTycoon.Network.Commands;
using SyroLio.Ad.AdMob;
using SyroLio.Core;
using SyroLio.Facebook;
using SyroLio.InApp;
using UnityEngine;
using Xunit;

namespace FootbalTycoon.Tests
{
    public sealed class SdkTests : IDisposable
    {
        private readonly string _saveDir;
        private readonly CloudSaveServer _server = new CloudSaveServer(0);

        public SdkTests()
        {
            EngineLoop.Reset();
            _saveDir = Path.Combine(Path.GetTempPath(), "ft-sdk-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("FOOTBALTYCOON_SAVE_DIR", _saveDir);
            Environment.SetEnvironmentVariable("FOOTBALTYCOON_SERVER", _server.Address);
            _server.Start();
            MonoSingleton<FacebookService>.Instance.Logout();
        }

        public void Dispose()
        {
            _server.Dispose();
            EngineLoop.Reset();
            Environment.SetEnvironmentVariable("FOOTBALTYCOON_SAVE_DIR", null);
            Environment.SetEnvironmentVariable("FOOTBALTYCOON_SERVER", null);
            if (Directory.Exists(_saveDir))
                Directory.Delete(_saveDir, true);
        }

        [Fact]
        public void PurchaseEndsUnpaidWithTheStoresReason()
        {
            var inApp = MonoSingleton<InAppController>.Instance;
            inApp.InitializeController(new Dictionary<InAppProductKind, List<InAppProductType>>
            {
                { InAppProductKind.NonConsumable, new List<InAppProductType> { InAppProductType.RemoveAds } }
            });
            bool paid = false;
            string reason = null;

            inApp.MakePurchase(InAppProductType.RemoveAds).AsyncToken.AddResponder(new Responder<StateCommand>(
                c => paid = true, c => reason = ((UnityInAppPurchaseCommand) c).Result.FailReason));
            EngineLoop.Step(EngineLoop.FrameTime);

            Assert.False(paid);
            Assert.Equal("PurchaseFailureReason.PurchasingUnavailable", reason);
        }

        [Fact]
        public void ShownInterstitialReportsClosedAndIsGone()
        {
            var ads = MonoSingleton<AdMobController>.Instance;
            bool closed = false;
            ads.InterstitialAdClosed += () => closed = true;
            EngineLoop.Step(EngineLoop.FrameTime);

            ads.LoadInterstitial(AppConfig.Ads.AdMobAndroidInterstitialAdUnitId);
            Assert.True(ads.IsInterstitialAdLoaded());
            ads.ShowInterstitial();
            EngineLoop.Run(0.2f);

            Assert.True(closed);
            Assert.False(ads.IsInterstitialAdLoaded());
        }

        [Fact]
        public void ProgressUploadedAfterSignInIsDownloadedBack()
        {
            var app = SignInAndUpload(4242);
            var download = MonoCommand.Execute<DownloadProgressFromServerCommand>();
            RunUntil(() => !download.IsRunning);

            Assert.True(download.FinishedWithSuccess);
            Assert.Equal(4242, download.Dto.User.Money);
            Assert.Equal(app.Model.User.ServerTimeStamp, download.TimeStamp);
        }

        [Fact]
        public void NewerServerProgressReplacesLocalProgressOnLogin()
        {
            var app = SignInAndUpload(4242);

            MonoSingleton<NetworkController>.Instance.Logout();
            EngineLoop.Run(1.1f);
            app.Model.User.Money = 1;
            app.Model.User.ServerTimeStamp = 0;
            MonoSingleton<NetworkController>.Instance.Login();
            RunUntil(() => app.Model.User.Money == 4242);

            Assert.Equal(4242, app.Model.User.Money);
            Assert.NotEqual(0, app.Model.User.ServerTimeStamp);
        }

        [Fact]
        public void DownloadFailsWithoutSignIn()
        {
            var download = MonoCommand.Execute<DownloadProgressFromServerCommand>();
            EngineLoop.Step(EngineLoop.FrameTime);

            Assert.False(download.IsRunning);
            Assert.False(download.FinishedWithSuccess);
        }

        /// <summary>
        /// Starts the app with that much money and logs in, which uploads the progress to the empty server.
        /// </summary>
        private static AppController SignInAndUpload(long money)
        {
            var app = MonoSingleton<AppController>.Instance;
            EngineLoop.Run(0.2f);
            app.Model.User.Money = money;
            MonoSingleton<NetworkController>.Instance.Login();
            RunUntil(() => app.Model.User.ServerTimeStamp != 0);
            return app;
        }

        private static void RunUntil(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(10))
            {
                EngineLoop.Step(EngineLoop.FrameTime);
                Thread.Sleep(5);
            }
        }
    }
}
