namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Handler for InAPurchaseFinished and IsValidPurchase events.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// Event handler for the OnInAppPurchaseFinished event.
        /// </summary>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Event handler for the IsValidPurchase event.
        /// </summary>
        /// <remarks>
        /// Rewarded video ads that include an option for the user to make an in-app purchase in lieu of
        /// watching the video will trigger this event with the SKU of the item.
        /// </remarks>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Google Play public key for the Android app.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
