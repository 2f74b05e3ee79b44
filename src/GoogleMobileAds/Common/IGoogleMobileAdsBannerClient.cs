using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// CreateBannerView comes first, and LoadAd, Show and Hide act on that view. Hide keeps the
    /// view for a later Show, while Destroy releases it.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Creates a banner view.
        /// </summary>
        void CreateBannerView(string adUnitId,
                              AdSize adSize,
                              AdPosition position);

        /// <summary>
        /// Loads an ad on a banner view.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows a banner ad.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides a banner ad.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the banner view.
        /// </summary>
        void DestroyBannerView();
    }
}
