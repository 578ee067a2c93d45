// Plain stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): no ad network is reached; an
// ad is loaded as soon as it is asked for, and Show only logs and counts.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        /// <summary>How many times an interstitial was shown.</summary>
        public static int shown;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            shown++;
            Debug.Log("Interstitial ad shown: " + adUnitId);
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddKeyword(string keyword)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
