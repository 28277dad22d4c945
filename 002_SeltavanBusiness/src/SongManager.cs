/*
 * Supplies the song catalogue and fetches song files. GetSongs deserializes a JSON resource
 * embedded in this assembly. DownloadSong first asks the file manager for an existing local copy.
 * Only when the file is missing and the device reports a connection does it download the file over
 * HTTP and hand the stream to the file manager to save. Both collaborators are injected through
 * the constructor and must not be null.
 */
using Seltavan.Business.Exceptions;
using Newtonsoft.Json;
using Plugin.Connectivity.Abstractions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Seltavan.Business
{
    /// <summary>
    /// Handles song operations
    /// </summary>
    public class SongManager : ISongManager
    {
        private readonly IFileManager _fileManager;
        private readonly IConnectivity _connectivity;

        public SongManager(IFileManager fileManager, IConnectivity connectivity)
        {
            _fileManager = fileManager ?? throw new ArgumentNullException(nameof(fileManager));
            _connectivity = connectivity ?? throw new ArgumentNullException(nameof(connectivity));
        }

        /// <summary>
        /// Gets all songs
        /// </summary>
        /// <returns>song list</returns>
        public IEnumerable<SongEntity> GetSongs()
        {
            // This is null when no resource has this exact name, and the method then returns an
            // empty list instead of throwing.
            Stream stream = typeof(SongManager).GetTypeInfo().Assembly.GetManifestResourceStream("Seltavan.Business.PreloadedSongList.json");
            var text = "";

            if (null == stream)
                return new SongEntity[0];

            using (var reader = new StreamReader(stream))
            {
                text = reader.ReadToEnd();
            }

            // Songs is null when the JSON has no Songs property, so callers receive null in that
            // case.
            SongListResponse result = JsonConvert.DeserializeObject<SongListResponse>(text);
            return result.Songs;
        }

        /// <summary>
        /// Attemps to retrieve a song,
        /// will return empty if the download fails
        /// </summary>
        /// <param name="song">data song object containing filename and download link</param>
        /// <returns>song file path or empty</returns>
        public async Task<string> DownloadSong(SongEntity song)
        {
            // A file that is already saved locally returns at once, with no connectivity check and
            // no request.
            if (_fileManager.SongExists(song.FileName))
            {
                return _fileManager.GetFilePath(song.FileName);
            }
            else
            {
                if (!_connectivity.IsConnected)
                {
                    throw new OfflineException();
                }

                using (var httpClient = new HttpClient())
                {
                    // GetAsync buffers the whole body by default, so the 8000 ms limit covers the
                    // full download; a timeout throws rather than returning an empty string.
                    using (var cancelToken = new CancellationTokenSource(8000))
                    {
                        var response = await httpClient.GetAsync(song.Link, cancelToken.Token);

                        if (!response.IsSuccessStatusCode)
                            return string.Empty;

                        Stream dataStream = await response.Content.ReadAsStreamAsync();
                        return await _fileManager.SaveFile(dataStream, song.FileName);
                    }
                }
            }
        }
    }
}
