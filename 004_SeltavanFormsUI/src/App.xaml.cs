/*
 * Starts the app on Prism with Autofac, hands container registration to IocRegistrar, and on
 * startup opens SearchPage wrapped in a NavigationPage. If that first navigation fails, the
 * failure is reported to App Center Crashes.
 */
using System.Collections.Generic;
using Seltavan.Forms.UI.Services;
using Microsoft.AppCenter.Crashes;
using Prism;
using Prism.Ioc;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Seltavan.Forms.UI
{
    public partial class App : Prism.Autofac.PrismApplication
    {
        /// <summary>
        /// Chains to the other constructor with no platform initializer.
        /// </summary>
        public App() : this(null)
        {
        }

        public App(IPlatformInitializer platformInitializer) : base(platformInitializer)
        {
        }

        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            IocRegistrar.RegisterTypes(containerRegistry);
        }

        /// <summary>
        /// The override keeps the base void signature, so the awaited navigation runs without its
        /// caller waiting.
        /// </summary>
        protected override async void OnInitialized()
        {
            InitializeComponent();

            // A failed navigation is returned in result rather than thrown.
            var result = await NavigationService.NavigateAsync("NavigationPage/SearchPage");

            if (!result.Success)
            {
                // Adds location and reason properties so the failed first page can be told apart
                // from other errors.
                Crashes.TrackError(result.Exception, new Dictionary<string, string> {
                    { "Location", "App.xaml.cs OnInitialized" },
                    { "Reason", "Failed to load first page." }});
            }
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
