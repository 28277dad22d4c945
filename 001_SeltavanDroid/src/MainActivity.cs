/*
 * Boots the Android host for the shared Xamarin.Forms app. OnCreate sets the layouts, starts the
 * ads SDK and App Center, initialises Forms and Material, subscribes to orientation requests, then
 * loads App with a Prism platform initializer. The initializer supplies the Android media player
 * and interstitial ad services to the container, and orientation messages from shared code are
 * mapped onto the activity's RequestedOrientation.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Seltavan.Common.Enum;
using Seltavan.Droid.Renderers;
using Seltavan.Droid.Utilities;
using Seltavan.Forms.UI;
using Seltavan.Forms.Services;
using Seltavan.Forms.ViewModel.Ads;
using Prism;
using Prism.Ioc;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;
using ScreenOrientation = Seltavan.Common.Enum.ScreenOrientation;

namespace Seltavan.Droid
{
    /// <summary>
    /// Declaring ScreenSize and Orientation as handled changes keeps rotation from recreating the
    /// activity, so OnCreate and its subscription run once rather than on every turn.
    /// </summary>
    [Activity(Label = "Videoke King", Icon = "@mipmap/icon", Theme = "@style/MainTheme", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Both layout resources are assigned before base.OnCreate so the base activity has
            // them when it starts.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;
            base.OnCreate(savedInstanceState);

            Android.Gms.Ads.MobileAds.Initialize(ApplicationContext, "ca-app-pub-0000000000000000~0000000000");

            AppCenter.Start("00000000-0000-0000-0000-000000000000",
                 typeof(Analytics), typeof(Crashes), typeof(AppCenterLog));

            // Forms and Material are initialised before LoadApplication constructs App.
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            FormsMaterial.Init(this, savedInstanceState);

            // Subscribers listen on the "ChangeOrientation" message with any sender type; a
            // publisher must send a Seltavan ScreenOrientation value or the handler is not
            // reached.
            MessagingCenter.Subscribe<object, ScreenOrientation>(this, "ChangeOrientation", (sender, requestedOrientation) => ChangeOrientation(sender, requestedOrientation));

            LoadApplication(new App(new AndroidInitializer()));
        }

        void ChangeOrientation(object sender, ScreenOrientation requestedOrientation)
        {
            // Only Landscape and Portrait lock the screen; any other value falls to FullUser,
            // which lets the sensor and the user's rotation setting decide.
            switch (requestedOrientation)
            {
                case ScreenOrientation.Landscape:
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
                    break;
                case ScreenOrientation.Portrait:
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                    break;
                default:
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.FullUser;
                    break;
            }
        }
    }

    /// <summary>
    /// Prism calls RegisterTypes while building App's container; Register is transient, so each
    /// resolve returns a new instance.
    /// </summary>
    public class AndroidInitializer : IPlatformInitializer
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.Register<IMediaPlayer, AndroidMediaPlayer>();
            containerRegistry.Register<IAdInterstitial, AdInterstitialDroid>();
        }
    }
}
