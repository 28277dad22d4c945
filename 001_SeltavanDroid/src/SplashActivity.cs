/*
 * This launcher activity uses the splash theme and opens MainActivity whenever it resumes.
 * NoHistory keeps it off the back stack, so pressing back in MainActivity does not return here.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Support.V7.App;

namespace Seltavan.Droid
{
    [Activity(
        Label = "Videoke King",
        Icon = "@mipmap/icon",
        Theme = "@style/MainTheme.Splash",
        MainLauncher = true,
        NoHistory = true)]
    public class SplashActivity : AppCompatActivity
    {
        static readonly string TAG = "X:" + typeof(SplashActivity).Name;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Log.Debug(TAG, "SplashActivity.OnCreate");
        }

        protected override void OnResume()
        {
            base.OnResume();
            StartActivity(new Intent(Application.Context, typeof(MainActivity)));
        }
    }
}
