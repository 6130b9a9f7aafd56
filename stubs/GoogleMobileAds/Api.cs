// Stands in for Google Mobile Ads (GoogleMobileAds.Api). A plain stand-in, not the ad service:
// an interstitial loads at once and "shows" by logging.
namespace GoogleMobileAds.Api
{
    /// <summary>Named only by the plug-in fragment in src; bare declaration.</summary>
    public class AdSize
    {
    }

    public class AdRequest
    {
        AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        bool destroyed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            if (destroyed || request == null) return;
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>Shows the loaded ad once; it must be loaded again before the next show.</summary>
        public void Show()
        {
            if (!loaded)
            {
                UnityEngine.Debug.LogWarning("Google Mobile Ads: interstitial " + adUnitId + " is not loaded");
                return;
            }
            loaded = false;
            UnityEngine.Debug.Log("Google Mobile Ads: showed interstitial " + adUnitId);
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }
}
