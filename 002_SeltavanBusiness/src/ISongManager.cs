using System.Collections.Generic;
using System.Threading.Tasks;

namespace Seltavan.Business
{
    /// <summary>
    /// Song operations interface
    /// </summary>
    public interface ISongManager
    {
        /// <summary>
        /// Retrieves song list contents
        /// </summary>
        /// <returns>list of songs</returns>
        IEnumerable<SongEntity> GetSongs();

        /// <summary>
        /// Attempts to retrieve a song
        /// </summary>
        /// <param name="song">data song object containing filename and download link</param>
        /// <returns>song file path or empty</returns>
        Task<string> DownloadSong(SongEntity song);
    }
}
