/*
 * Drives the whole app on a phone through the elements its pages show, against a local HTTP server
 * that serves the stub songs. Each test resets saved songs and settings in its constructor. It
 * then starts the server and the app through Launch, taps, types and slides on page elements, and
 * waits with Eventually for the screen to change. Notices the phone raises are gathered for the
 * whole test, and Dispose fails the test if any of them starts with "crash".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android;
using Android.Widget;
using Seltavan.Droid;
using Seltavan.Forms.Services;
using Seltavan.Forms.UI;
using Seltavan.Forms.UI.CustomControls;
using Xamarin.Forms;
using Xunit;
using Button = Xamarin.Forms.Button;
using ScreenOrientation = Android.Content.PM.ScreenOrientation;

namespace Seltavan.Tests
{
    /// <summary>
    /// The app as the phone starts it, used through its pages' own elements.
    /// </summary>
    public class PhoneTests : IDisposable
    {
        /// <summary>
        /// Every notice the phone raised since this test began; it is read and written only under
        /// the list's own lock.
        /// </summary>
        readonly List<string> _notices = new List<string>();
        /// <summary>
        /// Set by Launch and disposed with the test.
        /// </summary>
        SongServer _server;

        /// <summary>
        /// xUnit builds a fresh instance for each test, so this runs before every one. Downloaded
        /// copies of the stub songs and the settings file are removed, so each test starts with no
        /// saved song and default settings. The notice handler is attached before the app launches.
        /// </summary>
        public PhoneTests()
        {
            TestSupport.ForgetSongs();
            File.Delete(Path.Combine(TestSupport.LocalFolder, "Plugin.Settings.json"));
            Phone.Notice += OnNotice;
        }

        void OnNotice(string line)
        {
            lock (_notices) _notices.Add(line);
        }

        bool Told(string line)
        {
            lock (_notices) return _notices.Contains(line);
        }

        /// <summary>
        /// Detaches the handler first so later notices cannot reach a finished test, stops the song
        /// server, and only then fails the test on any crash notice.
        /// </summary>
        public void Dispose()
        {
            Phone.Notice -= OnNotice;
            _server?.Dispose();
            lock (_notices) Assert.DoesNotContain(_notices, n => n.StartsWith("crash"));
        }

        /// <summary>
        /// Re-evaluates the condition through Phone.Run every 50 ms; the assertion fails once ten
        /// seconds pass without the condition holding.
        /// </summary>
        static void Eventually(Func<bool> condition)
        {
            var until = DateTime.UtcNow.AddSeconds(10);
            while (!Phone.Run(condition))
            {
                Assert.True(DateTime.UtcNow < until, "The phone never showed what was awaited.");
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// The list keeps the order of Phone.Visible, so tests that pick buttons by index rely on
        /// that order.
        /// </summary>
        static List<T> On<T>() => Phone.Visible(Phone.Page).OfType<T>().ToList();

        /// <summary>
        /// One string array per list row, holding the text of each visible label in that row; a
        /// saved song's row gains a third label, as the back and failed-download tests check.
        /// </summary>
        static List<string[]> Rows() => Phone.Rows(On<ListView>().Single())
            .Select(row => Phone.Visible(((ViewCell)row).View).OfType<Label>().Select(l => l.Text).ToArray()).ToList();

        /// <summary>
        /// Labels whose text contains a colon are taken as the time readouts; the null check skips
        /// labels that carry only formatted text.
        /// </summary>
        static string Time(int index) => Phone.Run(() => On<Label>().Where(l => l.Text?.Contains(':') == true).ElementAt(index).Text);

        // The value after the player's next tick, which holds still.
        static double Still(Slider slider)
        {
            Thread.Sleep(200);
            var value = Phone.Run(() => slider.Value);
            Thread.Sleep(300);
            Assert.Equal(value, Phone.Run(() => slider.Value));
            return value;
        }

        void Launch(params string[] failingSongs)
        {
            // The server answers each name passed in with status 500.
            _server = new SongServer(8089, failingSongs);
            Phone.Launch(typeof(MainActivity).Assembly);
            // The catalogue holds three songs, so three rows mean the list has loaded.
            Eventually(() => Phone.Page is SearchPage && Rows().Count == 3);
        }

        void Open(string title)
        {
            Phone.TapRow(On<ListView>().Single(), Rows().FindIndex(r => r[0] == title));
            Eventually(() => Phone.Page is PlayerPage);
        }

        [Fact]
        public void CatalogueListsInPortraitWithTheBanner()
        {
            Launch();

            // In each row the first label is the title and the second the artist.
            Assert.Equal(new[] { "Twinkle, Twinkle, Little Star", "Jane Taylor" }, Rows()[0]);
            Assert.Equal(ScreenOrientation.Portrait, Phone.CurrentActivity.RequestedOrientation);
            Assert.IsType<MainActivity>(Phone.CurrentActivity);
            Eventually(() => On<AdBanner>().Count == 1);
        }

        [Fact]
        public void TypingASearchFiltersTheList()
        {
            Launch();

            Phone.Type(On<Entry>().Single(), "mary");
            Assert.Equal(new[] { "Mary Had a Little Lamb" }, Rows().Select(r => r[0]));
            // Clearing the search brings back all three rows.
            Phone.Type(On<Entry>().Single(), "");
            Assert.Equal(3, Rows().Count);
        }

        [Fact]
        public void ASongDownloadsAndPlaysInLandscapeWithLitLyrics()
        {
            Launch();
            Open("Twinkle, Twinkle, Little Star");

            Assert.Equal(ScreenOrientation.Landscape, Phone.CurrentActivity.RequestedOrientation);
            var title = On<Label>().First();
            Assert.Equal("Twinkle, Twinkle, Little Star", title.Text);
            // Letter spacing is checked on the native Android view that draws the label.
            Phone.NativeViews.TryGetValue(title, out var titleView);
            Assert.Equal(0.1f, ((TextView)titleView).LetterSpacing);
            // Lyric lines are the labels with formatted text; their spans change as the song
            // plays, so the first line's text is awaited before the others are read.
            var lyrics = On<Label>().Where(l => l.FormattedText != null).ToList();
            Eventually(() => lyrics[0].FormattedText.Spans[0].Text?.StartsWith("Twinkle") == true);
            Assert.Equal("Twinkle, twinkle, little star, ", Phone.Run(() => string.Concat(lyrics[0].FormattedText.Spans.Select(s => s.Text))));
            Assert.Equal("How I wonder what you are", Phone.Run(() => lyrics[1].FormattedText.Spans[1].Text));
        }

        [Fact]
        public void PausePlayAndTheSliderMoveTheClock()
        {
            Launch();
            Open("Row, Row, Row Your Boat");
            var slider = On<Slider>().Single();
            var buttons = On<Button>();
            Eventually(() => slider.Value > 0);

            // Button 1 pauses and button 2 plays; once paused, the slider must hold still.
            Phone.Tap(buttons[1]);
            var paused = Still(slider);

            Phone.Tap(buttons[2]);
            Eventually(() => slider.Value > paused);

            // CompareOrdinal goes character by character, so "0:07" and "0:10" both count as at
            // least "0:06" while the minute has one digit.
            Phone.Slide(slider, 0.5);
            Eventually(() => slider.Value >= 0.5 && string.CompareOrdinal(Time(0), "0:06") >= 0);
        }

        [Fact]
        public void FontButtonsResizeTheLyrics()
        {
            Launch();
            Open("Row, Row, Row Your Boat");
            var lyrics = On<Label>().Where(l => l.FormattedText != null).ToList();
            Assert.All(lyrics, l => Assert.Equal(22, l.FontSize));

            // Button 3 grows the lyrics by 2 and button 4 shrinks them by 2: 22 to 24, then back
            // to 22 and on to 20.
            Phone.Tap(On<Button>()[3]);
            Assert.All(lyrics, l => Assert.Equal(24, l.FontSize));
            Phone.Tap(On<Button>()[4]);
            Phone.Tap(On<Button>()[4]);
            Assert.All(lyrics, l => Assert.Equal(20, l.FontSize));
        }

        [Fact]
        public void SettingsPickABackgroundForThePlayer()
        {
            Launch();
            Open("Row, Row, Row Your Boat");

            Phone.Tap(On<Button>()[5]);
            Eventually(() => Phone.Page is PlayerSettingsPage);
            var images = On<ImageButton>();
            Assert.Equal(5, images.Count);
            // The second default background's bytes are kept in chosen, to compare with what the
            // second image button shows and with what is saved after tapping it.
            var bg2 = new DefaultBackgroundProvider().GetDefaultBackgrounds().ElementAt(1).Image;
            var chosen = new MemoryStream();
            bg2.CopyTo(chosen);
            // Drawn again, an image loads again.
            for (var load = 0; load < 2; load++)
                using (var shown = ((StreamImageSource)images[1].Source).Stream(CancellationToken.None).Result)
                {
                    var copy = new MemoryStream();
                    shown.CopyTo(copy);
                    Assert.Equal(chosen.ToArray(), copy.ToArray());
                }
            Phone.Tap(images[1]);

            Eventually(() => Phone.Page is PlayerPage);
            // A fresh AppSettings reads the stored value, so this checks what was saved rather
            // than an in-memory copy.
            Assert.Equal(chosen.ToArray(), new AppSettings().PlayerBackgroundImage);
            Assert.IsType<StreamImageSource>(On<Image>().Single().Source);
        }

        [Fact]
        public void BackStopsThePlayerShowsTheAdAndMarksTheSongSaved()
        {
            Launch();
            Open("Twinkle, Twinkle, Little Star");
            var slider = On<Slider>().Single();
            Eventually(() => slider.Value > 0);
            // Lets playback run on, so that its stopping can be seen.
            Thread.Sleep(200);

            Phone.Back();
            Eventually(() => Phone.Page is SearchPage);
            Assert.True(Told("ad: interstitial ca-app-pub-0000000000000000/0000000000"));
            Assert.Equal(ScreenOrientation.Portrait, Phone.CurrentActivity.RequestedOrientation);
            // The slider holding still after the page is left shows the player stopped, not just
            // that it was hidden.
            Still(slider);
            // The played song's row gains a third label once it is saved; the second song, never
            // opened, keeps two.
            Eventually(() => Rows()[0].Length == 3);
            Assert.Equal(2, Rows()[1].Length);
        }

        [Fact]
        public void AFailedDownloadAlertsAndStaysOnTheList()
        {
            // Row 2 is the song whose file the server answers with 500.
            Launch("marylamb.kar");
            Phone.TapRow(On<ListView>().Single(), 2);

            Eventually(() => Phone.Alerts.Count == 1);
            var alert = Phone.Run(() => Phone.Alerts.Single());
            Assert.Equal("Failed to download the song", alert.Message);
            Assert.IsType<SearchPage>(Phone.Page);
            // Dismissing the alert ends the attempt; the busy indicator goes away and the row
            // stays without a saved mark.
            Phone.Answer(alert, false);
            Eventually(() => On<ActivityIndicator>().Count == 0);
            Assert.Equal(2, Rows()[2].Length);
        }
    }
}
