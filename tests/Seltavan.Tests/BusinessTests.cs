/*
 * Checks SongManager's catalogue and downloads against the embedded song files, a local SongServer
 * and a connectivity that is never connected. xUnit builds a new BusinessTests for each test, so
 * the constructor's TestSupport.ForgetSongs call runs before every one. Downloads are compared
 * byte for byte with the embedded copies, and the server's request count shows a fresh download
 * apart from reuse.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Seltavan.Business;
using Seltavan.Business.Exceptions;
using Xunit;

namespace Seltavan.Tests
{
    public class BusinessTests
    {
        /// <summary>
        /// Answers false on every query, so SongManager sees no connection whatever the machine's
        /// network is.
        /// </summary>
        class Offline : IConnectivity
        {
            public bool IsConnected => false;
        }

        static SongEntity Song(string url, string fileName) => new SongEntity { Link = url + fileName, FileName = fileName };

        public BusinessTests() => TestSupport.ForgetSongs();

        [Fact]
        public void CatalogueListsTheEmbeddedSongs()
        {
            var songs = new SongManager(new FileManager(), CrossConnectivity.Current).GetSongs().ToList();

            Assert.Equal(new[] { "twinkle.kar", "rowyourboat.mid", "marylamb.kar" }, songs.Select(s => s.FileName));
            Assert.All(songs, s => Assert.Equal("http://localhost:8089/" + s.FileName, s.Link));
            Assert.All(songs, s => Assert.True(File.Exists(Path.Combine(TestSupport.SongsFolder, s.FileName))));
        }

        [Fact]
        public async Task DownloadSavesTheServedSongAndThenReusesIt()
        {
            using var server = new SongServer(18089);
            var manager = new SongManager(new FileManager(), CrossConnectivity.Current);

            var path = await manager.DownloadSong(Song(server.Url, "twinkle.kar"));
            Assert.Equal(File.ReadAllBytes(Path.Combine(TestSupport.SongsFolder, "twinkle.kar")), File.ReadAllBytes(path));

            // The second download must give the same path while the server's request count stays
            // at one.
            Assert.Equal(path, await manager.DownloadSong(Song(server.Url, "twinkle.kar")));
            Assert.Equal(1, server.Requests);
        }

        [Fact]
        public async Task DownloadGivesEmptyOnAnErrorStatus()
        {
            using var server = new SongServer(18089, "twinkle.kar");
            var manager = new SongManager(new FileManager(), CrossConnectivity.Current);

            Assert.Equal(string.Empty, await manager.DownloadSong(Song(server.Url, "twinkle.kar")));
            // Besides the empty result, no file may be left under the song's name.
            Assert.False(new FileManager().SongExists("twinkle.kar"));
        }

        [Fact]
        public async Task OfflineOnlyCachedSongsOpen()
        {
            var manager = new SongManager(new FileManager(), new Offline());
            await Assert.ThrowsAsync<OfflineException>(() => manager.DownloadSong(Song("http://localhost:1/", "twinkle.kar")));

            // The test expects FileManager to find songs in TestSupport.LocalFolder; any file
            // there under the song's name counts as cached, whatever its content.
            File.WriteAllText(Path.Combine(TestSupport.LocalFolder, "twinkle.kar"), "cached");
            Assert.Equal(new FileManager().GetFilePath("twinkle.kar"), await manager.DownloadSong(Song("http://localhost:1/", "twinkle.kar")));
        }
    }
}
