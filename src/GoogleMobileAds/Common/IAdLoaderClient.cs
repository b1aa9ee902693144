using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // An ad loader.
    public interface IAdLoaderClient
    {
        // This event is raised when a native ad fails to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// This event is raised when a custom native template ad has loaded.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads an ad.
        void LoadAd(AdRequest request);
    }
}
