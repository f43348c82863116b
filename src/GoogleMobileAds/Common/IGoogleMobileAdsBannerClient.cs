namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// This represents the generic ad banner functionality. This class defines the interface used 
    /// by the Google Mobile Ads Unity plugin to invoke platform-specific code.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Show, Hide and Destroy take no arguments, so each client acts on the banner it created
        /// here.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
