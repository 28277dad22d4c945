// Stand-in for the Microsoft.AppCenter packages, which are not served: each call writes one line to
// standard error; nothing is sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        /// <summary>
        /// appSecret is ignored here; the real AppCenter.Start uses it to configure the SDK before
        /// starting the services.
        /// </summary>
        public static void Start(string appSecret, params Type[] services) =>
            Console.Error.WriteLine($"AppCenter: started {string.Join(", ", services.Select(s => s.Name))}");
    }

    public static class AppCenterLog
    {
        public static void Info(string tag, string message) => Console.Error.WriteLine($"AppCenter: {tag} {message}");
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null) =>
            Console.Error.WriteLine($"AppCenter: event {name} {string.Join(", ", properties ?? new Dictionary<string, string>())}");
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null) =>
            Console.Error.WriteLine($"AppCenter: error {exception?.GetType().Name}: {exception?.Message} {string.Join(", ", properties ?? new Dictionary<string, string>())}");
    }
}
