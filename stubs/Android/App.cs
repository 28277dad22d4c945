// Stand-in for the Android API that the app calls: activities, their start and the phone's
// resources.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        ScreenOrientation _requestedOrientation = ScreenOrientation.Unspecified;

        public Context ApplicationContext => Application.Context;

        public bool IsFinishing { get; private set; }

        /// <summary>
        /// The phone turns its screen as asked and says so.
        /// </summary>
        public ScreenOrientation RequestedOrientation
        {
            get => _requestedOrientation;
            set
            {
                if (value == _requestedOrientation || IsFinishing) return;
                _requestedOrientation = value;
                Phone.Tell($"orientation: {value}");
            }
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
        }

        public virtual void OnBackPressed() => Finish();

        public void StartActivity(Intent intent) => Phone.Start(intent.Component, this);

        public virtual void Finish()
        {
            IsFinishing = true;
            Phone.Finished(this);
        }

        /// <summary>
        /// Only OnCreate, with a null bundle, and OnResume run here; Android also calls OnStart
        /// between them.
        /// </summary>
        internal void Launch()
        {
            OnCreate(null);
            OnResume();
        }
    }
}

namespace Android.Content
{
    public class Context
    {
    }

    public class Intent
    {
        /// <summary>
        /// The context is ignored here; Android takes the component's package from it.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Type Component { get; }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        FullUser = 13
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Util
{
    public static class Log
    {
        /// <summary>
        /// Writes to standard error and returns 0 here; Android's Log.Debug writes to logcat and
        /// returns the bytes written.
        /// </summary>
        public static int Debug(string tag, string message)
        {
            Console.Error.WriteLine($"D/{tag}: {message}");
            return 0;
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>
        /// Library resource ids take the app's values here; this app has no library resources.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android
{
    public static class Resource
    {
        public static class Attribute
        {
            public const int StateEnabled = 16842910;
            public const int StatePressed = 16842919;
        }
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.App.Activity
    {
    }
}
