namespace GoogleMobileAds.Api
{
    // The type of ad represented by a GADNativeAppInstallAd.
    public enum NativeAdType
    {
        /// <summary>
        /// The only member, so it is also the default.
        /// </summary>
        CustomTemplate
    }
}
