using CodeStage.AntiCheat.ObscuredTypes;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Interstitial ads on the object named "Admob". One ad is loaded at start unless ads were removed
/// by purchase (NoAdsBuy); MainButton shows it every fiftieth menu tap and Purchaser stops it when
/// ads are bought away.
/// </summary>
public class AdMob : MonoBehaviour
{
    public string interstitialAdUnitId = "YOUR_ADMOB_INTERSTITIAL_ID";

    /// <summary>
    /// The ad waiting to be shown; null once stopped or when ads were removed.
    /// </summary>
    public InterstitialAd interstitial;

    void Start()
    {
        if (!ObscuredPrefs.GetBool("NoAdsBuy", false))
        {
            RequestInterstitial();
        }
    }

    void RequestInterstitial()
    {
        // An interstitial is shown only once, so each show is followed by a fresh one.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(interstitialAdUnitId);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    /// <summary>
    /// Shows the ad only when one is loaded, then loads the next; after AdmobStop it does nothing.
    /// </summary>
    public void AddmobShow()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
            RequestInterstitial();
        }
    }

    /// <summary>
    /// Called after the ad-removal purchase: drops the loaded ad and loads no more.
    /// </summary>
    public void AdmobStop()
    {
        if (interstitial != null)
        {
            interstitial.Destroy();
            interstitial = null;
        }
    }
}
