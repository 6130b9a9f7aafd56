using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Consolidates calls module to send events to in-app purchase unity listener.
    /// </summary>
    internal interface IInAppPurchaseListener
    {
        /// <summary>
        /// Mirrors the two IInAppPurchaseHandler callbacks under Fire-prefixed names.
        /// </summary>
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        bool FireIsValidPurchase(string sku);
    }
}
