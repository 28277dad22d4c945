/*
 * Shows the Forms AdBanner as a Google Mobile Ads AdView, configured from the element's BannerSize
 * and AdUnitId. The element is hidden while its ad request runs, and a listener makes it visible
 * again once an ad has loaded.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Gms.Ads;
using Seltavan.Forms.UI.CustomControls;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(AdBanner), typeof(Seltavan.Droid.Renderers.AdBannerDroid))]

namespace Seltavan.Droid.Renderers
{
    public class AdBannerDroid : ViewRenderer<AdBanner, AdView>
    {
        private readonly Context _context;
        private readonly Dictionary<AdBanner.BannerSizes, AdSize> _bannerSizes;


        public AdBannerDroid(Context context) : base(context)
        {
            // Maps each BannerSizes value to an AdSize. A BannerSize missing from this table makes
            // the lookup in OnElementChanged throw KeyNotFoundException.
            _bannerSizes = new Dictionary<AdBanner.BannerSizes, AdSize>
            {
                {AdBanner.BannerSizes.StandardBanner, AdSize.Banner},
                {AdBanner.BannerSizes.LargeBanner, AdSize.LargeBanner},
                {AdBanner.BannerSizes.MediumRectangle, AdSize.MediumRectangle},
                {AdBanner.BannerSizes.FullBanner, AdSize.FullBanner},
                {AdBanner.BannerSizes.LeaderBoard, AdSize.Leaderboard},
                {AdBanner.BannerSizes.SmartBannerPortrait, AdSize.SmartBanner}
            };

            _context = context;
        }


        protected override void OnElementChanged(ElementChangedEventArgs<AdBanner> e)
        {
            // The AdView is built only for the first non-null element. Later element changes keep
            // the native view that already exists.
            if (e.NewElement == null || Control != null) return;

            var adListener = new MyAdListener();
            adListener.AdLoaded += AdListener_AdLoaded;

            var adView = new AdView(_context)
            {
                AdSize = _bannerSizes[e.NewElement.BannerSize],
                AdUnitId = e.NewElement.AdUnitId,
                AdListener = adListener
            };
            // The banner stays hidden until AdLoaded fires, so if no ad loads, it never takes up
            // space.
            e.NewElement.IsVisible = false;

            var adRequest = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID")
                .Build();
            adView.LoadAd(adRequest);

            SetNativeControl(adView);
        }


        /// <summary>
        /// Raised through MyAdListener.OnAdLoaded. Element is checked because the renderer may no
        /// longer hold an element when the load completes.
        /// </summary>
        private void AdListener_AdLoaded(object sender, EventArgs e)
        {
            if (Element != null) Element.IsVisible = true;
        }


        /// <summary>
        /// Turns AdListener callbacks into .NET events, each raised after the base handler runs.
        /// </summary>
        public class MyAdListener : AdListener
        {
            public event EventHandler AdLoaded;
            public event EventHandler AdFailed;

            public override void OnAdLoaded()
            {
                base.OnAdLoaded();

                AdLoaded?.Invoke(this, EventArgs.Empty);
            }

            public override void OnAdFailedToLoad(int errorCode)
            {
                base.OnAdFailedToLoad(errorCode);

                AdFailed?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
