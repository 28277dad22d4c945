/*
 * Runs the landscape player screen. It reads the song and file path from navigation parameters,
 * loads the file into both the lyrics display and the player, and forwards player progress to the
 * lyrics model. On backward navigation away it detaches from the player, stops playback and shows
 * an interstitial ad loaded on arrival. The lyrics font size and background image come from app
 * settings, and font changes are written back to them.
 */
using System;
using System.Windows.Input;
using Seltavan.Common.Enum;
using Seltavan.Forms.Services;
using Seltavan.Forms.ViewModel.Ads;
using Seltavan.Forms.ViewModel.AppAnalytics;
using Seltavan.Forms.ViewModel.ItemModel;
using Seltavan.Forms.ViewModel.Model;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace Seltavan.Forms.ViewModel
{
    public class PlayerPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Ad unit passed to the interstitial loader each time a song file arrives through
        /// navigation.
        /// </summary>
        private const string AfterSongAdUnitId = "ca-app-pub-0000000000000000/0000000000";

        public const double FontResizeStep = 2;

        private readonly IAdInterstitial _adInterstitial;
        private readonly IAppSettings _appSettings;
        private readonly IEventTracker _eventTracker;

        private double _lyricsFontSize;
        private string _songTitle;
        private ImageSource _backgroundImage;

        public PlayerPageViewModel(INavigationService navigationService, IViewModelCoreServices viewModelCoreServices,
            IPlayerModel player, IScreenLyricsModel screenLyrics, IAdInterstitial adInterstitial,
            IAppSettings appSettings, IEventTracker eventTracker)
            : base(navigationService, viewModelCoreServices)
        {
            _adInterstitial = adInterstitial;
            _appSettings = appSettings;
            _eventTracker = eventTracker;

            Player = player;
            ScreenLyrics = screenLyrics;
        }

        /// <summary>
        /// Each read creates a new Command object that routes the view's increase or decrease
        /// choice to FontResize.
        /// </summary>
        public ICommand FontResizeCommand => new Command<FontResizeAction>(FontResize);

        public IPlayerModel Player { get; }

        public IScreenLyricsModel ScreenLyrics { get; }

        public ICommand SettingsCommand => new Command(Settings);

        public double LyricsFontSize
        {
            get => _lyricsFontSize;
            set => SetProperty(ref _lyricsFontSize, value);
        }

        public string SongTitle
        {
            get => _songTitle;
            set => SetProperty(ref _songTitle, value);
        }


        public ImageSource BackgroundImage
        {
            get => _backgroundImage;
            set => SetProperty(ref _backgroundImage, value);
        }

        protected override ScreenOrientation RequestedOrientation => ScreenOrientation.Landscape;

        /// <summary>
        /// The player's progress value is handed to the lyrics model unchanged; any unit conversion
        /// happens there.
        /// </summary>
        private void Player_OnProgressChanged(object sender, int e)
        {
            ScreenLyrics.SetCurrentTime(e);
        }

        /// <summary>
        /// Runs as an async void event handler, so exceptions here are not seen by the player.
        /// Going back fires OnNavigatedFrom with Back mode, which stops the player and shows the
        /// ad.
        /// </summary>
        private async void Player_OnPlayCompleted(object sender, EventArgs e)
        {
            _eventTracker.Log("Player play completed");
            var result =
                await Device.InvokeOnMainThreadAsync(() => Navigation.GoBackAsync());
            if (result.Success) return;
            _eventTracker.Log("Failed to navigate from PlayerViewModel");
            await CoreServices.Alert(result.Exception?.Message);
            _eventTracker.TrackException(result.Exception);
        }


        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // The font size is reloaded on every arrival, so changes saved by FontResize persist
            // across visits.
            LyricsFontSize = _appSettings.LyricsFontSize;

            // GetNavigationMode can throw when the parameters carry no mode; the catch then loads
            // the background anyway. Returning with Back mode rereads the image that the settings
            // page may have just saved.
            try
            {
                var mode = parameters.GetNavigationMode();
                if (mode == NavigationMode.Back || mode == NavigationMode.New) LoadBackgroundImage();
            }
            catch
            {
                LoadBackgroundImage();
            }


            // Returning from the settings page normally carries no song, so the method stops here
            // and does not reload the file or subscribe again.
            if (!(parameters["song"] is SongItemModel song)) return;
            SongTitle = song.Title;

            if (!(parameters["filePath"] is string filePath)) return;
            ScreenLyrics.LoadMidiFile(filePath);
            Player.Load(filePath);
            // Handlers attach on each load with a file path; they are removed only on Back
            // navigation in OnNavigatedFrom.
            Player.OnPlayCompleted += Player_OnPlayCompleted;
            Player.OnProgressChanged += Player_OnProgressChanged;

            _adInterstitial.LoadAd(AfterSongAdUnitId);
        }

        private void LoadBackgroundImage()
        {
            var backgroundImage = _appSettings.PlayerBackgroundImage;
            // An empty or missing byte array clears the image. The stream factory creates a new
            // MemoryStream each time the image source is read.
            if (backgroundImage != null && backgroundImage.Length > 0)
                BackgroundImage = ImageSource.FromStream(() => new System.IO.MemoryStream(backgroundImage));
            else
                BackgroundImage = null;
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
            // When the mode cannot be read, leaving is treated as Back, so playback is stopped and
            // the handlers are removed.
            NavigationMode mode;
            try
            {
                mode = parameters.GetNavigationMode();
            }
            catch
            {
                mode = NavigationMode.Back;
            }

            // Forward navigation, such as opening settings, keeps the player subscribed, so
            // playback can continue later.
            if (mode == NavigationMode.Back)
            {
                Player.OnPlayCompleted -= Player_OnPlayCompleted;
                Player.OnProgressChanged -= Player_OnProgressChanged;
                Player.Stop();
                _adInterstitial.ShowAd();
            }
        }

        private void FontResize(FontResizeAction resizeAction)
        {
            // Each press changes the size by 2: an increase from 16 gives 18, and a decrease gives
            // 14. The value has no lower or upper bound here.
            var step = resizeAction == FontResizeAction.Increase ? FontResizeStep : -FontResizeStep;
            LyricsFontSize += step;
            _eventTracker.TrackChangeTextSize(LyricsFontSize);
            _appSettings.LyricsFontSize = LyricsFontSize;
        }

        private void Settings()
        {
            // Playback is paused before opening settings.
            Player.Pause();
            Navigation.NavigateAsync("PlayerSettingsPage");
        }
    }
}
