/*
 * Loads and shows full-screen interstitial ads through IAdInterstitial. LoadAd must run before
 * ShowAd, and each call to it replaces the previous ad.
 */
using Android.App;
using Android.Gms.Ads;
using Seltavan.Forms.ViewModel.Ads;

namespace Seltavan.Droid.Renderers
{
    public class AdInterstitialDroid : IAdInterstitial
    {
        private InterstitialAd interstitialAd;

        public void LoadAd(string adUnitId)
        {
            interstitialAd = new InterstitialAd(Application.Context) {AdUnitId = adUnitId};

            var adRequestBuilder = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID");

            interstitialAd.LoadAd(adRequestBuilder.Build());
        }

        public void ShowAd()
        {
            // Does nothing before LoadAd or while the ad is still loading, so the show request is
            // dropped rather than queued.
            if (interstitialAd != null && interstitialAd.IsLoaded) interstitialAd.Show();
        }
    }
}
