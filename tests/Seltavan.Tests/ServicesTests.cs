/*
 * Checks that AppSettings keeps its values in a store shared by every instance. The lyrics font
 * size stays 22 until one is set. A background image reads back as null once set to null or to no
 * bytes. The default background provider yields four images that open.
 */
using System.IO;
using System.Linq;
using Seltavan.Forms.Services;
using Xunit;

namespace Seltavan.Tests
{
    public class ServicesTests
    {
        [Fact]
        public void FontSizeIs22UntilSetThenPersists()
        {
            // Removing the settings file brings the default back.
            File.Delete(Path.Combine(TestSupport.LocalFolder, "Plugin.Settings.json"));
            Assert.Equal(22.0, new AppSettings().LyricsFontSize);

            // Written through one instance and read through another, so the value must go through
            // the store.
            new AppSettings().LyricsFontSize = 26.5;
            Assert.Equal(26.5, new AppSettings().LyricsFontSize);
        }

        [Fact]
        public void BackgroundRoundTripsAndNullOrEmptyClearsIt()
        {
            var settings = new AppSettings();
            settings.PlayerBackgroundImage = new byte[] { 1, 2, 3 };
            Assert.Equal(new byte[] { 1, 2, 3 }, new AppSettings().PlayerBackgroundImage);

            settings.PlayerBackgroundImage = new byte[0];
            // An empty array reads back the same as null.
            Assert.Null(settings.PlayerBackgroundImage);

            settings.PlayerBackgroundImage = new byte[] { 4 };
            settings.PlayerBackgroundImage = null;
            Assert.Null(settings.PlayerBackgroundImage);
        }

        [Fact]
        public void FourDefaultBackgroundsOpen()
        {
            var backgrounds = new DefaultBackgroundProvider().GetDefaultBackgrounds().ToList();

            Assert.Equal(4, backgrounds.Count);
            Assert.All(backgrounds, b => Assert.True(b.Image.ReadByte() == 0xFF));
        }
    }
}
