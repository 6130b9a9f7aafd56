// Stands in for Unity Ads (UnityEngine.Advertisements). A plain stand-in, not the ad service:
// it initialises, is ready once initialised, and an ad "plays" at once and reports its result.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>Test-facing: false makes every placement not ready (IsReady false, Show fails).</summary>
        public static bool TestAdsReady = true;

        /// <summary>Test-facing: the result of the next ad shown; back to Finished after that ad.</summary>
        public static ShowResult TestNextResult = ShowResult.Finished;

        static Advertisement()
        {
            Engine.Resetting += () =>
            {
                isInitialized = false;
                TestAdsReady = true;
                TestNextResult = ShowResult.Finished;
            };
        }

        public static bool isSupported { get { return true; } }

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Debug.Log("Unity Ads: initialised (game " + gameId + (testMode ? ", test mode" : "") + ")");
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized && TestAdsReady;
        }

        /// <summary>Plays the ad and reports the result through options.resultCallback.</summary>
        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result;
            if (!IsReady(placementId))
            {
                Debug.LogWarning("Unity Ads: placement " + placementId + " is not ready");
                result = ShowResult.Failed;
            }
            else
            {
                result = TestNextResult;
                TestNextResult = ShowResult.Finished;
                Debug.Log("Unity Ads: played ad " + placementId + ": " + result);
            }
            if (options != null && options.resultCallback != null) options.resultCallback(result);
        }
    }
}
