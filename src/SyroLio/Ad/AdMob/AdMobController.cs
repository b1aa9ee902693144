/*
 * Wraps Google Mobile Ads for interstitials, rewarded video and banners. SDK callbacks only set
 * flags. The repeating update started in OnStart drains those flags and raises this class's C#
 * events, so subscribers run inside the scheduled update rather than inside the SDK callback.
 * Rewarded video uses the SDK's shared instance and starts loading the next ad as soon as one
 * closes. Each LoadInterstitial call creates a new interstitial object, which this controller
 * detaches from when it closes or fails to load.
 */
using FootbalTycoon;
using GoogleMobileAds.Api;
using JetBrains.Annotations;
using SyroLio.Core;
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace SyroLio.Ad.AdMob
{
    public sealed class AdMobController : MonoSingleton<AdMobController>
    {
        [UsedImplicitly]
        public AdMobController()
        {
        }

        [UsedImplicitly]
        public event Action InterstitialAdClosed;

        [UsedImplicitly]
        public event Action InterstitialAdClicked;

        [UsedImplicitly]
        public event Action InterstitialAdFailedToLoad;

        [UsedImplicitly]
        public event Action RewardVideoAdClosed;

        [UsedImplicitly]
        public event Action RewardVideoAdClicked;

        [UsedImplicitly]
        public event Action RewardVideoAdFailedToLoad;

        [UsedImplicitly]
        public event Action RewardVideoAdRewarded;

        [UsedImplicitly]
        public event Action RewardVideoAdLoaded;

        /// <summary>
        /// Null before the first LoadInterstitial call and after a close or failure has been
        /// dispatched.
        /// </summary>
        private InterstitialAd _interstitial;

        /// <summary>
        /// Set by SDK callbacks and cleared in OnScheduledUpdate as each matching event is raised.
        /// </summary>
        private bool _interstitialAdClosed;
        private bool _interstitialAdFailedToLoad;
        private bool _interstitialAdClicked;

        private bool _rewardVideoAdClosed;
        private bool _rewardVideoAdFailedToLoad;
        private bool _rewardVideoAdClicked;
        private bool _rewardVideoAdRewarded;
        private bool _rewardVideoAdLoaded;

        private RewardBasedVideoAd _rewardVideo;

        protected override void OnStart()
        {
            base.OnStart();

            string appId = AppConfig.Ads.AdMobAndroidAppId;
            MobileAds.Initialize(appId);
            _rewardVideo = RewardBasedVideoAd.Instance;
            _rewardVideo.OnAdClosed += RewardVideoOnOnAdClosed;
            _rewardVideo.OnAdFailedToLoad += RewardVideoOnOnAdFailedToLoad;
            _rewardVideo.OnAdLeavingApplication += RewardVideoOnOnAdLeavingApplication;
            _rewardVideo.OnAdRewarded += RewardVideoOnOnAdRewarded;
            _rewardVideo.OnAdLoaded += RewardVideoOnOnAdLoaded;

            // Starts the repeating updates that turn the flags into events.
            ScheduleUpdate(0f, true);
        }

        private void RewardVideoOnOnAdLoaded(object sender, EventArgs eventArgs)
        {
            _rewardVideoAdLoaded = true;
        }

        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();

            // Clicked takes precedence over closed, and closed over failed-to-load. Only one
            // interstitial event fires per update, and any other set flag waits for a later
            // update.
            if (_interstitialAdClicked)
            {
                _interstitialAdClicked = false;
                ActionUtils.SafeInvoke(InterstitialAdClicked);
            }
            else if (_interstitialAdClosed)
            {
                _interstitialAdClosed = false;
                // The reference is dropped on close or failure, before subscribers run, so
                // IsInterstitialAdLoaded is false until LoadInterstitial is called again.
                _interstitial = null;
                ActionUtils.SafeInvoke(InterstitialAdClosed);
            }
            else if (_interstitialAdFailedToLoad)
            {
                _interstitialAdFailedToLoad = false;
                _interstitial = null;
                ActionUtils.SafeInvoke(InterstitialAdFailedToLoad);
            }

            // Loaded and rewarded are checked outside the else-chain, so both can fire in the same
            // update as a click, close or failure.
            if (_rewardVideoAdLoaded)
            {
                _rewardVideoAdLoaded = false;
                ActionUtils.SafeInvoke(RewardVideoAdLoaded);
            }

            if (_rewardVideoAdRewarded)
            {
                _rewardVideoAdRewarded = false;
                ActionUtils.SafeInvoke(RewardVideoAdRewarded);
            }

            // The same precedence as for interstitials: clicked, then closed, then failed-to-load,
            // one per update.
            if (_rewardVideoAdClicked)
            {
                _rewardVideoAdClicked = false;
                ActionUtils.SafeInvoke(RewardVideoAdClicked);
            }
            else if (_rewardVideoAdClosed)
            {
                _rewardVideoAdClosed = false;
                ActionUtils.SafeInvoke(RewardVideoAdClosed);
            }
            else if (_rewardVideoAdFailedToLoad)
            {
                _rewardVideoAdFailedToLoad = false;
                ActionUtils.SafeInvoke(RewardVideoAdFailedToLoad);
            }
        }

        public bool IsRewardedVideoAdLoaded()
        {
            // Fetches the shared instance here in case this is called before OnStart has run.
            if (_rewardVideo == null)
            {
                _rewardVideo = RewardBasedVideoAd.Instance;
            }

            Debug.Log(_rewardVideo.IsLoaded());

            return _rewardVideo.IsLoaded();
        }

        public void LoadRewardedVideo()
        {
            if (_rewardVideo == null)
            {
                _rewardVideo = RewardBasedVideoAd.Instance;
            }
            // Skips the request when an ad is already loaded, so repeated calls don't ask for
            // another one.
            if (_rewardVideo.IsLoaded())
            {
                return;
            }
            string adUnitId = AppConfig.Ads.AdMobAndroidRewardedVideoAdUnitId;
            _rewardVideo.LoadAd(new AdRequest.Builder().Build(), adUnitId);
        }

        public void ShowRewardedVideo()
        {
            if (_rewardVideo == null)
            {
                _rewardVideo = RewardBasedVideoAd.Instance;
            }
            // Does nothing when no ad is loaded. No event is raised in that case.
            if (_rewardVideo.IsLoaded())
            {
                _rewardVideo.Show();
            }
        }

        public bool IsInterstitialAdLoaded()
        {
            return _interstitial != null && _interstitial.IsLoaded();
        }

        public void LoadInterstitial(string adUnitId)
        {
            // Replaces any previous reference. Handlers are attached to the new ad right after its
            // load request is made.
            _interstitial = new InterstitialAd(adUnitId);
            _interstitial.LoadAd(new AdRequest.Builder().Build());
            _interstitial.OnAdClosed += _interstitial_OnAdClosed;
            _interstitial.OnAdFailedToLoad += _interstitial_OnAdFailedToLoad;
            _interstitial.OnAdLeavingApplication += _interstitial_OnAdLeavingApplication;
        }

        public void ShowInterstitial()
        {
            // Shows nothing when there is no interstitial or it has not finished loading.
            if (_interstitial != null && _interstitial.IsLoaded())
            {
                _interstitial.Show();
            }
        }

        public BannerView RequestBanner(string adUnitId, AdSize size, AdPosition position)
        {
            // The banner is not stored here, so the returned view is the caller's only reference.
            BannerView banner = new BannerView(adUnitId, size, position);
            banner.LoadAd(new AdRequest.Builder().Build());

            return banner;
        }

        private void _interstitial_OnAdLeavingApplication(object sender, EventArgs e)
        {
            ((InterstitialAd) sender).OnAdClosed -= _interstitial_OnAdClosed;
            // Only the close handler is removed, so a click on this ad is reported as Clicked and
            // no Closed event follows for it. The reference is not cleared.
            _interstitialAdClicked = true;
        }

        private void _interstitial_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
        {
            ((InterstitialAd) sender).OnAdClosed -= _interstitial_OnAdClosed;
            ((InterstitialAd) sender).OnAdFailedToLoad -= _interstitial_OnAdFailedToLoad;
            ((InterstitialAd) sender).OnAdLeavingApplication -= _interstitial_OnAdLeavingApplication;
            // All three handlers are removed so the discarded ad no longer reaches this
            // controller.
            _interstitialAdFailedToLoad = true;
        }

        private void _interstitial_OnAdClosed(object sender, EventArgs e)
        {
            ((InterstitialAd) sender).OnAdClosed -= _interstitial_OnAdClosed;
            ((InterstitialAd) sender).OnAdFailedToLoad -= _interstitial_OnAdFailedToLoad;
            ((InterstitialAd) sender).OnAdLeavingApplication -= _interstitial_OnAdLeavingApplication;
            _interstitialAdClosed = true;
        }

        private void RewardVideoOnOnAdLeavingApplication(object sender, EventArgs eventArgs)
        {
            _rewardVideoAdClicked = true;
        }

        private void RewardVideoOnOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs adFailedToLoadEventArgs)
        {
            _rewardVideoAdFailedToLoad = true;
        }

        private void RewardVideoOnOnAdClosed(object sender, EventArgs eventArgs)
        {
            _rewardVideoAdClosed = true;
            // Begins loading the next rewarded video right away, so one can be ready for the next
            // show.
            LoadRewardedVideo();
        }

        private void RewardVideoOnOnAdRewarded(object sender, Reward reward)
        {
            _rewardVideoAdRewarded = true;
        }
    }
}
