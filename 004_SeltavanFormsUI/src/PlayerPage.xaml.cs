/*
 * Hides the top banner on small displays and fades the title out four seconds after the page
 * appears. Each appearance starts a new cancellable delay, and disappearing cancels it so the fade
 * is skipped.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Seltavan.Forms.UI
{
    public partial class PlayerPage : ContentPage
    {
        private CancellationTokenSource _cancelToken;

        public PlayerPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Taking the smaller side makes the check independent of orientation; a 1080 by 600
            // display gives 600, below 720, so the banner is hidden.
            if (Math.Min(Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Height,
                    Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Width) < 720)
            {
                topBanner.IsVisible = false;
            }

            _cancelToken = new CancellationTokenSource();
            Task.Delay(TimeSpan.FromSeconds(4), _cancelToken.Token)
                .ContinueWith(HideTitle); // we need to cancel this when page gets disappeared
        }

        private void HideTitle(Task delay)
        {
            // The continuation still runs when the delay is cancelled, so this check returns
            // without fading.
            if (delay.IsCanceled)
            {
                return;
            }

            TitleLabel.FadeTo(0, 1000, null);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (_cancelToken != null && !_cancelToken.IsCancellationRequested)
            {
                _cancelToken.Cancel();
            }
        }
    }
}
