/*
 * Sends app events to App Center Analytics as named events with string properties, reports
 * exceptions to App Center Crashes and writes info lines to the App Center log. The methods share
 * no state and need no call order.
 */
using System;
using System.Collections.Generic;
using Seltavan.Business;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace Seltavan.Forms.ViewModel.AppAnalytics
{
    /// <summary>
    /// Event tracker class.
    /// </summary>
    /// <seealso cref="IEventTracker" />
    public class EventTracker : IEventTracker
    {
        public void TrackOpenSong(SongEntity song)
        {
            // The song is read without a null check, so a null song throws before any event is
            // sent.
            Analytics.TrackEvent("OpenSong", new Dictionary<string, string>
            {
                {"Title", song.Title},
                {"Artist", song.Artist}
            });
        }

        public void TrackSearchSong(string searchText)
        {
            Analytics.TrackEvent("SearchSong", new Dictionary<string, string>
            {
                {"SearchText", searchText}
            });
        }

        public void TrackChangeTextSize(double textSize)
        {
            // Interpolation formats with the current culture, so 1.5 can be sent as "1,5" on some
            // devices.
            Analytics.TrackEvent("ChangeTextSize", new Dictionary<string, string>
            {
                {"TextSize", $"{textSize}"}
            });
        }

        public void TrackChangeBackground()
        {
            Analytics.TrackEvent("ChangeBackground");
        }

        public void TrackToggleSaved()
        {
            Analytics.TrackEvent("ToggledSaved");
        }

        public void TrackException(Exception exception)
        {
            // A null exception is dropped, so nothing reaches Crashes.
            if (exception == null)
            {
                return;
            }

            Crashes.TrackError(exception);
        }

        public void Log(string message, string tag = "")
        {
            // AppCenterLog.Info takes the tag first, so the arguments are swapped relative to this
            // method's parameters.
            AppCenterLog.Info(tag, message);
        }
    }
}
