using System.Collections.Generic;
using FootbalTycoon.Components.UnityInApp;
using SyroLio.Ad.AdMob;
using SyroLio.Core;
using SyroLio.InApp;
using UnityEngine;
using Xunit;

namespace FootbalTycoon.Tests
{
    public sealed class SdkTests
    {
        public SdkTests()
        {
            EngineLoop.Reset();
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
    }
}
