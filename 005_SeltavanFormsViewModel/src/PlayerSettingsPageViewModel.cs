/*
 * Runs the landscape settings page for the player background. The page lists default backgrounds
 * plus one further item and saves the chosen bytes to app settings. It then goes back, and
 * PlayerPageViewModel reads the new image there when it returns.
 */
using System.Collections.ObjectModel;
using Seltavan.Common.Enum;
using Seltavan.Forms.Services;
using Seltavan.Forms.ViewModel.AppAnalytics;
using Seltavan.Forms.ViewModel.ItemModel;
using Prism.Navigation;
using Xamarin.Forms;

namespace Seltavan.Forms.ViewModel
{
    public class PlayerSettingsPageViewModel : ViewModelBase
    {
        private readonly IDefaultBackgroundProvider _defaultBackgroundProvider;
        private readonly IAppSettings _appSettings;
        private readonly IEventTracker _eventTracker;

        public PlayerSettingsPageViewModel(INavigationService navigationService, IViewModelCoreServices viewModelCoreServices,
            IDefaultBackgroundProvider defaultBackgroundProvider, IAppSettings appSettings, IEventTracker eventTracker)
            : base(navigationService, viewModelCoreServices)
        {
            _defaultBackgroundProvider = defaultBackgroundProvider;
            _appSettings = appSettings;
            _eventTracker = eventTracker;
        }

        protected override ScreenOrientation RequestedOrientation => ScreenOrientation.Landscape;

        /// <summary>
        /// The collection is filled once per view model instance and kept across later visits.
        /// </summary>
        public ObservableCollection<ImageSelectorItemModel> Images { get; } =
            new ObservableCollection<ImageSelectorItemModel>();

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            LoadImages();
        }

        private void LoadImages()
        {
            // The guard stops repeat visits from adding duplicate items.
            if (Images.Count > 0) return;
            foreach (var background in _defaultBackgroundProvider.GetDefaultBackgrounds())
                Images.Add(new DefaultImageSelectorItemModel(background.Image, ImageSelected));

            // The last entry is built without image bytes, only with the shared selection
            // callback.
            Images.Add(new ImageSelectorItemModel(ImageSelected));
        }

        /// <summary>
        /// Every item calls this as an async void callback with its bytes. The bytes are saved
        /// before navigating back so the player page reads the new value in its Back handling.
        /// </summary>
        private async void ImageSelected(byte[] imageBytes)
        {
            _eventTracker.TrackChangeBackground();
            _appSettings.PlayerBackgroundImage = imageBytes;
            var result =
                await Device.InvokeOnMainThreadAsync(() => Navigation.GoBackAsync());
            if (result.Success) return;
            _eventTracker.Log("Failed to select background image.");
            await CoreServices.Alert(result.Exception?.Message);
            _eventTracker.TrackException(result.Exception);
        }
    }
}
