namespace Seltavan.Forms.ViewModel.Ads
{
    /// <summary>
    /// Interstitial ad: an ad unit must be loaded before it can be shown.
    /// </summary>
    public interface IAdInterstitial
    {
        /// <summary>
        /// Load the specified adUnitId.
        /// </summary>
        /// <param name="adUnitId">Ad unit identifier.</param>
        void LoadAd(string adUnitId);

        /// <summary>
        /// Shows the ad.
        /// </summary>
        void ShowAd();
    }
}
