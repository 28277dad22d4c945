/*
 * Drives the song search page. On first arrival it builds item models for every song from the song
 * manager. Search filters them by the saved-only toggle and a case-insensitive prefix on title or
 * artist. Opening a song downloads its file, then navigates to the player with the song and path;
 * download and navigation failures end in an alert and analytics tracking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Seltavan.Business;
using Seltavan.Business.Exceptions;
using Seltavan.Forms.ViewModel.AppAnalytics;
using Seltavan.Forms.ViewModel.Factory;
using Seltavan.Forms.ViewModel.ItemModel;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Seltavan.Forms.ViewModel
{
    public class SearchPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the full song list, filled once; every search result is a filtered view of it.
        /// </summary>
        private readonly List<SongItemModel> _allSongs;
        private readonly ISongManager _songManager;
        private readonly ISongItemModelFactory _songItemModelFactory;
        private readonly IEventTracker _eventTracker;

        private string _searchText;
        /// <summary>
        /// May hold a deferred LINQ query rather than a list, so it is evaluated each time the view
        /// enumerates it.
        /// </summary>
        private IEnumerable<SongItemModel> _songsCollection;
        private bool _showSavedOnly;


        public SearchPageViewModel(INavigationService navigationService, IViewModelCoreServices coreServices,
            ISongManager songManager, ISongItemModelFactory songItemModelFactory, IEventTracker eventTracker) :
            base(navigationService, coreServices)
        {
            _songManager = songManager;
            _songItemModelFactory = songItemModelFactory;
            _eventTracker = eventTracker;
            _allSongs = new List<SongItemModel>();
        }

        public string SearchText
        {
            get => _searchText;
            set => SetProperty(ref _searchText, value);
        }

        public IEnumerable<SongItemModel> SongsCollection
        {
            get => _songsCollection;
            set => SetProperty(ref _songsCollection, value);
        }

        public bool ShowSavedOnly
        {
            get => _showSavedOnly;
            set => SetProperty(ref _showSavedOnly, value);
        }

        public ICommand SearchCommand => new Command(Search);

        /// <summary>
        /// The command awaits OpenSong, and exceptions not caught there surface through the
        /// command's async lambda.
        /// </summary>
        public ICommand OpenCommand => new Command<SongItemModel>(async s => await OpenSong(s));

        public ICommand ToggleSavedCommand => new Command(ToggleSaved);

        private void ToggleSaved()
        {
            // Toggling reruns the search at once so the list follows the new filter.
            ShowSavedOnly = !ShowSavedOnly;
            Search();
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // Songs load only on the first arrival; later visits keep the existing items and their
            // FileDownloaded flags.
            if (_allSongs.Any()) return;
            // ForEach is the Xamarin.Forms.Internals extension on IEnumerable.
            _songManager.GetSongs().ForEach(x => _allSongs.Add(_songItemModelFactory.CreateItem(x)));
            SongsCollection = _allSongs;
        }

        private async System.Threading.Tasks.Task OpenSong(SongItemModel song)
        {
            // A missing item or entity shows an alert and stops before IsBusy is set.
            if (song?.Entity == null)
            {
                await CoreServices.Alert("Song item unavailable. Please select another one.");
                _eventTracker.Log("SongItemModel is null");
                return;
            }

            try
            {
                IsBusy = true;
                _eventTracker.Log($"Download Song Started {song.Entity.Link}");
                var filePath = await _songManager.DownloadSong(song.Entity);
                // An empty path signals a failed download; the finally block still clears IsBusy.
                if (filePath == string.Empty)
                {
                    await CoreServices.Alert("Failed to download the song");
                    _eventTracker.Log($"Download Song Failed {song.Entity.Link}");
                    return;
                }

                _eventTracker.Log($"Download Song Finished {song.Entity.Link}");
                // The keys "song" and "filePath" are the names PlayerPageViewModel reads in
                // OnNavigatedTo.
                var param = new NavigationParameters {{"song", song}, {"filePath", filePath}};
                var result =
                    await Device.InvokeOnMainThreadAsync(() => Navigation.NavigateAsync("PlayerPage", param));
                if (result.Success)
                {
                    // The song is marked downloaded only after navigation succeeds, which makes it
                    // pass the saved-only filter.
                    song.FileDownloaded = true;
                    _eventTracker.TrackOpenSong(song.Entity);
                    _eventTracker.Log($"Opening Song Successful {song.Entity.Link}");
                }
                else
                {
                    _eventTracker.Log($"Opening Song Failed {song.Entity.Link}");
                    await CoreServices.Alert(result.Exception?.Message);
                    _eventTracker.TrackException(result.Exception);
                }
            }
            catch (OperationCanceledException ocex)
            {
                await CoreServices.Alert(
                    "Download took a long time, Please find a better connection, please try again.");
                _eventTracker.TrackException(ocex);
            }
            catch (OfflineException offex)
            {
                await CoreServices
                    .Alert("Device is offline. Please connect to a valid internet connection and try again.");
                _eventTracker.TrackException(offex);
            }
            catch (Exception ex)
            {
                await CoreServices.Alert(ex.Message);
                _eventTracker.TrackException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void Search()
        {
            // ShowSavedOnly is read when the query is enumerated, not when it is built.
            var songs = _allSongs.Where(song => !ShowSavedOnly || song.FileDownloaded);

            // An empty query shows the toggle-filtered list and is not tracked as a search.
            if (string.IsNullOrEmpty(SearchText))
            {
                SongsCollection = songs;
                return;
            }

            _eventTracker.TrackSearchSong(SearchText);
            // Only the start of a word counts: "bl" matches a title "Blue Sky" but not "Deep
            // Blue". A null Title or Artist would throw here.
            SongsCollection = songs.Where(song =>
                song.Title.StartsWith(SearchText, StringComparison.InvariantCultureIgnoreCase) ||
                song.Artist.StartsWith(SearchText, StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
