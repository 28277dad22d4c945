/*
 * Fills a Prism container registry with the app's services, models and navigable pages in one
 * pass. RegisterTypes records shared singletons, two existing external instances and
 * per-resolution models. It then calls RegisterNavigation, so pages and their view models become
 * reachable by navigation key.
 */
using Seltavan.Business;
using Seltavan.Forms.Services;
using Seltavan.Forms.ViewModel;
using Seltavan.Forms.ViewModel.AppAnalytics;
using Seltavan.Forms.ViewModel.Factory;
using Seltavan.Forms.ViewModel.Model;
using Seltavan.Midi;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Prism.Ioc;
using Xamarin.Forms;

namespace Seltavan.Forms.UI.Services
{
    public static class IocRegistrar
    {
        /// <summary>
        /// Registering types of services and models
        /// </summary>
        public static void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Singletons
            containerRegistry.RegisterInstance(MessagingCenter.Instance);
            // A singleton gives one shared instance per container, so state held by these services
            // is shared by every object that injects them. The MessagingCenter instance registered
            // just above is keyed by its declared IMessagingCenter type.
            containerRegistry.RegisterSingleton<ISongManager, SongManager>();
            containerRegistry.RegisterSingleton<IFileManager, FileManager>();
            containerRegistry.RegisterSingleton<IViewModelCoreServices, ViewModelCoreServices>();
            containerRegistry.RegisterSingleton<IAppSettings, AppSettings>();
            containerRegistry.RegisterSingleton<ITimer, Timer>();
            containerRegistry.RegisterSingleton<IMidiFileFactory, MidiFileFactory>();
            containerRegistry.RegisterSingleton<ISongItemModelFactory, SongItemModelFactory>();
            containerRegistry.RegisterSingleton<IEventTracker, EventTracker>();
            // Singleton external
            containerRegistry.RegisterInstance(CrossConnectivity.Current);
            // Transient
            containerRegistry.Register<IScreenLyricsModel, ScreenLyricsModel>();
            // These Register calls are transient, so each resolving object gets its own new model
            // instance.
            containerRegistry.Register<IPlayerModel, PlayerModel>();
            containerRegistry.Register<IMidiFileModel, MidiFileModel>();
            containerRegistry.Register<IDefaultBackgroundProvider, DefaultBackgroundProvider>();

            RegisterNavigation(containerRegistry);
        }

        private static void RegisterNavigation(IContainerRegistry containerRegistry)
        {
            // Pages are keyed by type name by default, so navigating to "PlayerPage" creates
            // PlayerPage and binds it to PlayerPageViewModel. NavigationPage is registered without
            // a view model.
            containerRegistry.RegisterForNavigation<NavigationPage>();
            containerRegistry.RegisterForNavigation<SearchPage, SearchPageViewModel>();
            containerRegistry.RegisterForNavigation<PlayerPage, PlayerPageViewModel>();
            containerRegistry.RegisterForNavigation<PlayerSettingsPage, PlayerSettingsPageViewModel>();

        }
    }
}
