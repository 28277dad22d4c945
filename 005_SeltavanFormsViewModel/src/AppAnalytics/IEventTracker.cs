using System;
using Seltavan.Business;

namespace Seltavan.Forms.ViewModel.AppAnalytics
{
    /// <summary>
    /// Event tracker interface.
    /// </summary>
    public interface IEventTracker
    {
        /// <summary>
        /// Tracks the open song.
        /// </summary>
        /// <param name="song">The song.</param>
        void TrackOpenSong(SongEntity song);

        /// <summary>
        /// Tracks the search song.
        /// </summary>
        /// <param name="searchText">The search text.</param>
        void TrackSearchSong(string searchText);

        /// <summary>
        /// Tracks the change text size.
        /// </summary>
        /// <param name="textSize">Size of the text.</param>
        void TrackChangeTextSize(double textSize);

        /// <summary>
        /// Tracks the change background.
        /// </summary>
        void TrackChangeBackground();

        /// <summary>
        /// Tracks the toggle saved.
        /// </summary>
        void TrackToggleSaved();

        /// <summary>
        /// Tracks the exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        void TrackException(Exception exception);

        /// <summary>
        /// Logs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="tag">The tag.</param>
        void Log(string message, string tag = "");
    }
}
