namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Result of an InAppPurchase from within an rewarded video ad.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// The product ID of the requested in-app purchase.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Finishes the purchase.
        /// </summary>
        void FinishPurchase();
    }
}
