// Stand-in for Google Mobile Ads: there is no ad network, so every request is filled with a blank ad
// on the main thread; an interstitial that is shown says so in one line.
using Android.Content;

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        /// <summary>
        /// Does nothing here; Google's MobileAds.Initialize sets up the ads SDK for the given app
        /// id.
        /// </summary>
        public static void Initialize(Context context, string applicationCode)
        {
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public static readonly AdSize LargeBanner = new AdSize(320, 100);
        public static readonly AdSize MediumRectangle = new AdSize(300, 250);
        public static readonly AdSize FullBanner = new AdSize(468, 60);
        public static readonly AdSize Leaderboard = new AdSize(728, 90);
        public static readonly AdSize SmartBanner = new AdSize(-1, -2);

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }
    }

    public class AdRequest
    {
        public class Builder
        {
            /// <summary>
            /// The id is ignored here; the real builder marks that device to get test ads.
            /// </summary>
            public Builder AddTestDevice(string deviceId) => this;

            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdListener
    {
        public virtual void OnAdLoaded()
        {
        }

        public virtual void OnAdFailedToLoad(int errorCode)
        {
        }
    }

    public class AdView : Views.ViewGroup
    {
        public AdView(Context context) : base(context)
        {
        }

        public AdSize AdSize { get; set; }

        public string AdUnitId { get; set; }

        public AdListener AdListener { get; set; }

        public void LoadAd(AdRequest request) => Phone.Post(() => AdListener?.OnAdLoaded());
    }

    public class InterstitialAd
    {
        public InterstitialAd(Context context)
        {
        }

        public string AdUnitId { get; set; }

        public bool IsLoaded { get; private set; }

        public void LoadAd(AdRequest request) => Phone.Post(() => IsLoaded = true);

        public void Show()
        {
            IsLoaded = false;
            Phone.Tell($"ad: interstitial {AdUnitId}");
        }
    }
}
