using System;
using System.Globalization;

namespace Realtime.Common.Toolkit
{
    /// <summary>
    /// Clock helpers for the "time to process" messages.
    /// </summary>
    public static class TimeTools
    {
        /// <summary>
        /// The current local date and time.
        /// </summary>
        public static DateTime Now
        {
            get { return DateTime.Now; }
        }

        /// <summary>
        /// The prefix followed by the time since the start, as hours:minutes:seconds, such as
        /// "Total time to process: 00:01:05".
        /// </summary>
        public static string TimeSpanMessage(DateTime pdtmStart, string pstrPrefix)
        {
            TimeSpan ltsElapsed = DateTime.Now - pdtmStart;

            return pstrPrefix + string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}",
                (int)ltsElapsed.TotalHours, ltsElapsed.Minutes, ltsElapsed.Seconds);
        }
    }
}
