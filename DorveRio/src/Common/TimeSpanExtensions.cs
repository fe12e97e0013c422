using System;

namespace Calnotor.Common
{
    /// <summary>
    /// Whole-minute and whole-second helpers for the time pickers and bookings.
    /// </summary>
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// Drops the seconds and milliseconds, keeping days, hours and minutes.
        /// </summary>
        public static TimeSpan TrimSeconds(this TimeSpan time) => new TimeSpan(time.Days, time.Hours, time.Minutes, 0);

        /// <summary>
        /// The whole seconds of the time span, without the milliseconds.
        /// </summary>
        public static long FullSeconds(this TimeSpan time) => (long)time.TotalSeconds;
    }
}
