// Stand-in for the Google Mobile Ads SDK's banner (beside AdPosition, which it takes): it loads at once and
// "shows" as a line in the debug log.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public sealed class BannerView
    {
        private readonly string _adUnitId;
        private readonly AdPosition _position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            _adUnitId = adUnitId;
            _position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("[Ads] banner " + _adUnitId + " shown at " + _position);
        }
    }
}
