using System;

namespace Seltavan.Business.Exceptions
{
    /// <summary>
    /// An exception to denote a song must be downloaded without an Internet Connection
    /// </summary>
    public class OfflineException : Exception
    {
        /// <summary>
        /// Thrown by DownloadSong when the song is not cached and there is no connection.
        /// </summary>
        public OfflineException() : base() {}
    }
}
