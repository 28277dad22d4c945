/*
 * Tests the view models and models without a phone. The search and player page view models come
 * from a container built like the app's, with a fake media player and an ad that does nothing. The
 * lyrics model reads the stub MIDI and karaoke files. PlayerModel is built straight on fakes whose
 * timer callback the test calls by hand, so each tick happens exactly when the test says. Settings
 * and songs live in the shared data folder, so tests set what they depend on first.
 */
using System;
using System.IO;
using System.Linq;
using SpinWait = System.Threading.SpinWait;
using Prism.Autofac;
using Prism.Ioc;
using Prism.Navigation;
using Prism.Services;
using Seltavan.Forms.Services;
using Seltavan.Forms.UI.Services;
using Seltavan.Forms.ViewModel;
using Seltavan.Forms.ViewModel.Ads;
using Seltavan.Forms.ViewModel.ItemModel;
using Seltavan.Forms.ViewModel.Model;
using Xunit;

namespace Seltavan.Tests
{
    public class ViewModelTests
    {
        /// <summary>
        /// Records each start, stop, pause and play call as a word in Calls and the last seek in
        /// SoughtTo; Complete raises Completion on demand.
        /// </summary>
        class FakePlayer : IMediaPlayer
        {
            public event EventHandler Completion;
            public int Duration { get; set; } = 20000;
            public int CurrentPosition { get; set; }
            public bool IsPlaying { get; set; }
            public int? SoughtTo;
            public string Calls = "";
            public void StartPlayer(string filePath) => Calls += "start ";
            public void Stop() => Calls += "stop ";
            public void Pause() => Calls += "pause ";
            public void Play() => Calls += "play ";
            public void SeekTo(int position) => SoughtTo = position;
            public void Complete() => Completion?.Invoke(this, EventArgs.Empty);
        }

        class FakeTimer : ITimer
        {
            public TimeSpan Interval;
            public Func<bool> Tick;
            /// <summary>
            /// Keeps the interval and callback instead of running a clock; the test calls Tick
            /// itself, and its result says whether ticking goes on.
            /// </summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback) => (Interval, Tick) = (interval, callback);
        }

        class NoAd : IAdInterstitial
        {
            public void LoadAd(string adUnitId) { }
            public void ShowAd() { }
        }

        // The app's container as IocRegistrar joins it, with Prism's services and a test's platform.
        static IContainerProvider Container()
        {
            var container = new AutofacContainerExtension();
            container.RegisterInstance<IContainerProvider>(container);
            container.RegisterSingleton<INavigationService, PageNavigationService>();
            container.RegisterSingleton<IPageDialogService, PageDialogService>();
            container.RegisterInstance<IMediaPlayer>(new FakePlayer());
            container.RegisterInstance<IAdInterstitial>(new NoAd());
            IocRegistrar.RegisterTypes(container);
            container.FinalizeExtension();
            return container;
        }

        /// <summary>
        /// Each call builds a new container, so every resolved object gets its own fake player.
        /// </summary>
        static T Resolve<T>() => (T)Container().Resolve(typeof(T));

        static string[] Titles(SearchPageViewModel vm) => vm.SongsCollection.Select(s => s.Title).ToArray();

        [Fact]
        public void SearchByTitleOrArtistPrefixAndSavedOnly()
        {
            TestSupport.ForgetSongs();
            // A file under a song's name in the local folder marks that song as downloaded.
            File.WriteAllText(Path.Combine(TestSupport.LocalFolder, "marylamb.kar"), "saved");
            var vm = Resolve<SearchPageViewModel>();
            vm.OnNavigatedTo(new NavigationParameters());
            Assert.Equal(3, Titles(vm).Length);

            // Search matches the start of a title or artist regardless of case. "TWIN" finds
            // Twinkle and "sarah" finds Mary by its artist, while "kle", found only inside
            // "Twinkle", matches nothing.
            vm.SearchText = "TWIN";
            vm.SearchCommand.Execute(null);
            Assert.Equal(new[] { "Twinkle, Twinkle, Little Star" }, Titles(vm));
            vm.SearchText = "sarah";
            vm.SearchCommand.Execute(null);
            Assert.Equal(new[] { "Mary Had a Little Lamb" }, Titles(vm));
            vm.SearchText = "kle";
            vm.SearchCommand.Execute(null);
            Assert.Empty(Titles(vm));
            vm.SearchText = "";
            vm.SearchCommand.Execute(null);
            Assert.Equal(3, Titles(vm).Length);

            // The downloaded flag may come after the list, so it is awaited for up to five seconds
            // before the saved-only filter is tried.
            Assert.True(SpinWait.SpinUntil(() => vm.SongsCollection.Single(s => s.Title.StartsWith("Mary")).FileDownloaded, 5000));
            vm.ToggleSavedCommand.Execute(null);
            Assert.True(vm.ShowSavedOnly);
            Assert.Equal(new[] { "Mary Had a Little Lamb" }, Titles(vm));
            vm.ToggleSavedCommand.Execute(null);
            Assert.Equal(3, Titles(vm).Length);
        }

        [Fact]
        public void KarLyricsFormLinesThatLightUpAndTakeTheirSlots()
        {
            var lyrics = (ScreenLyricsModel)Resolve<IScreenLyricsModel>();
            // A file loaded before leaves nothing behind.
            lyrics.LoadMidiFile(Path.Combine(TestSupport.SongsFolder, "rowyourboat.mid"));
            lyrics.LoadMidiFile(Path.Combine(TestSupport.SongsFolder, "twinkle.kar"));
            Assert.Equal(new[] { "Twinkle, twinkle, little star, ", "How I wonder what you are", "Up above the world so high, ", "Like a diamond in the sky" },
                lyrics.Select(l => l.NormalText));

            // Beats of 480 ticks at 500000 µs a quarter note: a word each half second from 0.5 s.
            lyrics.SetCurrentTime(1200);
            Assert.Equal("Twinkle, ", lyrics[0].HighLightedText);
            Assert.Equal("twinkle, little star, ", lyrics[0].NormalText);
            Assert.Same(lyrics[0], lyrics.CurrentLineModel);
            Assert.Same(lyrics[0], lyrics.TopLineModel);
            Assert.Same(lyrics[1], lyrics.BottomLineModel);

            lyrics.SetCurrentTime(4100);
            Assert.Equal("Twinkle, twinkle, little star, ", lyrics[0].HighLightedText);
            Assert.Equal("How ", lyrics[1].HighLightedText);
            Assert.Same(lyrics[1], lyrics.BottomLineModel);
            Assert.Same(lyrics[2], lyrics.TopLineModel);
        }

        [Fact]
        public void LyricEventsEndTheLines()
        {
            var lyrics = (ScreenLyricsModel)Resolve<IScreenLyricsModel>();
            lyrics.LoadMidiFile(Path.Combine(TestSupport.SongsFolder, "rowyourboat.mid"));

            Assert.Equal(new[] { "Row, row, row your boat", "Gently down the stream", "Merrily, merrily, life is but a dream" },
                lyrics.Select(l => l.NormalText));
            // 480 × 6 × (600000 / 480 = 1250) gives 3,600,000, the start time of the second line.
            Assert.Equal(480 * 6 * (600000 / 480), lyrics[1].InTime);
        }

        [Fact]
        public void PlayerFollowsThePlayerAndSeeksOnlyOnAMove()
        {
            var player = new FakePlayer();
            var timer = new FakeTimer();
            var model = new PlayerModel(player, timer);
            var progress = -1;
            var completed = false;
            model.OnProgressChanged += (s, ms) => progress = ms;
            model.OnPlayCompleted += (s, e) => completed = true;

            model.Load("song.kar");
            // Load starts the file, plays it and starts a 100 ms timer; the 20 s maximum comes
            // from the fake's Duration of 20000.
            Assert.Equal("start play ", player.Calls);
            Assert.Equal(TimeSpan.FromSeconds(20), model.MaxPositionTimeSpan);
            Assert.Equal(TimeSpan.FromMilliseconds(100), timer.Interval);

            // A tick at 5000 of 20000 gives 5 s and 0.25. It reports 5000 as progress and seeks
            // nothing, since the change came from the player.
            player.CurrentPosition = 5000;
            Assert.True(timer.Tick());
            Assert.Equal(TimeSpan.FromSeconds(5), model.CurrentPositionTimeSpan);
            Assert.Equal(0.25, model.CurrentPercent);
            Assert.Equal(5000, progress);
            Assert.Null(player.SoughtTo);

            // Moving from 0.25 to 0.26 does not seek, while 0.5 seeks to 0.5 × 20000 = 10000.
            model.CurrentPercent = 0.26;
            Assert.Null(player.SoughtTo);
            model.CurrentPercent = 0.5;
            Assert.Equal(10000, player.SoughtTo);

            player.Complete();
            Assert.True(completed);
            model.StopCommand.Execute(null);
            Assert.EndsWith("stop ", player.Calls);
            // After Stop the tick returns false, so the timer ends; a new Load makes ticks
            // continue again.
            Assert.False(timer.Tick());

            model.Load("song.kar");
            Assert.True(timer.Tick());
        }

        [Fact]
        public void FontResizeStepsByTwoAndSaves()
        {
            // Settings persist in the shared folder, so the starting size is set first.
            new AppSettings().LyricsFontSize = 22;
            var vm = Resolve<PlayerPageViewModel>();
            vm.OnNavigatedTo(new NavigationParameters());

            // Each step is 2 and is saved at once: 22 to 24, then down twice to 20.
            vm.FontResizeCommand.Execute(FontResizeAction.Increase);
            Assert.Equal(24, vm.LyricsFontSize);
            Assert.Equal(24, new AppSettings().LyricsFontSize);
            vm.FontResizeCommand.Execute(FontResizeAction.Decrease);
            vm.FontResizeCommand.Execute(FontResizeAction.Decrease);
            Assert.Equal(20, new AppSettings().LyricsFontSize);
        }
    }
}
