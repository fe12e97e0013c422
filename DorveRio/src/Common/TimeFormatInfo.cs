using System;

namespace DorveRio.Common
{
    /// <summary>
    /// Formats second counts for the evaluation totals.
    /// </summary>
    public static class TimeFormatInfo
    {
        /// <summary>
        /// Formats seconds as hours and minutes. With totalHours the hours are counted past a
        /// day (a 30-hour total shows 30:00), otherwise as Utils.FormatSeconds does.
        /// </summary>
        public static string FormatSeconds(int seconds, bool totalHours)
        {
            if (!totalHours)
                return Utils.FormatSeconds(seconds);
            TimeSpan time = TimeSpan.FromSeconds(seconds);
            return ((int)time.TotalHours).ToString("00") + ":" + Math.Abs(time.Minutes).ToString("00");
        }
    }
}
