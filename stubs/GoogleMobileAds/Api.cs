// Stand-in for the Google Mobile Ads SDK for Unity (GoogleMobileAds.Api; AdPosition, Gender, NativeAdType,
// IAdLoaderClient and BannerView are in src/GoogleMobileAds). An ad loads at once and "shows" as a line in the
// debug log, then reports closed (and rewarded for a video). Setting FOOTBALTYCOON_ADS_FAIL to 1 makes every
// load fail.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public sealed class AdRequest
    {
        private AdRequest()
        {
        }

        public sealed class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public sealed class AdSize
    {
    }

    public sealed class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public sealed class CustomNativeEventArgs : EventArgs
    {
    }

    public sealed class Reward : EventArgs
    {
    }

    public static class MobileAds
    {
        private const string kFailSetting = "FOOTBALTYCOON_ADS_FAIL";

        public static void Initialize(string appId)
        {
            // Only writes a line to the debug log here. The real SDK's Initialize starts the SDK
            // for that app id.
            Debug.Log("[Ads] initialized for " + appId);
        }

        /// <summary>
        /// Loads at once and returns true; with the fail setting on it returns false and calls failed on the next
        /// frame, as the SDK's callbacks come later.
        /// </summary>
        internal static bool Load(string adUnitId, Action failed)
        {
            if (Environment.GetEnvironmentVariable(kFailSetting) != "1")
            {
                return true;
            }

            Debug.Log("[Ads] no fill for " + adUnitId);
            Action raise = null;
            raise = () =>
            {
                EngineLoop.Updated -= raise;
                failed();
            };
            EngineLoop.Updated += raise;
            return false;
        }
    }

    public sealed class InterstitialAd
    {
        private readonly string _adUnitId;
        private bool _isLoaded;

        public InterstitialAd(string adUnitId)
        {
            _adUnitId = adUnitId;
        }

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public bool IsLoaded()
        {
            return _isLoaded;
        }

        public void LoadAd(AdRequest request)
        {
            _isLoaded = MobileAds.Load(_adUnitId, () => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs()));
        }

        public void Show()
        {
            if (!_isLoaded)
            {
                return;
            }

            _isLoaded = false;
            Debug.Log("[Ads] interstitial " + _adUnitId + " shown");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public sealed class RewardBasedVideoAd
    {
        private static readonly RewardBasedVideoAd _instance = new RewardBasedVideoAd();

        private string _adUnitId;
        private bool _isLoaded;

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get { return _instance; }
        }

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<Reward> OnAdRewarded;

        public bool IsLoaded()
        {
            return _isLoaded;
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            _adUnitId = adUnitId;
            _isLoaded = MobileAds.Load(adUnitId, () => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs()));
            // OnAdLoaded is raised here, before LoadAd returns, so only handlers added beforehand
            // receive it. The real SDK raises it later, once the ad has arrived.
            if (_isLoaded)
            {
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Show()
        {
            if (!_isLoaded)
            {
                return;
            }

            _isLoaded = false;
            Debug.Log("[Ads] rewarded video " + _adUnitId + " shown");
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
