using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Configs
{
    /// <summary>
    /// Ad network ids; these are placeholders, so no real ad account is ever asked for ads.
    /// </summary>
    public sealed class AdConfig : UnityConfig<AdConfig, JSonSerializationPolicy>
    {
        public string AdMobAndroidAppId = "ca-app-pub-0000000000000000~0000000000";
        public string AdMobAndroidInterstitialAdUnitId = "ca-app-pub-0000000000000000/0000000001";
        public string AdMobAndroidRewardedVideoAdUnitId = "ca-app-pub-0000000000000000/0000000002";
    }
}
