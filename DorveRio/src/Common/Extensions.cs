using System;
using Calnotor.ERP.Shared;

namespace DorveRio.Common
{
    public static class Extensions
    {
        /// <summary>
        /// Format the time.
        /// </summary>
        /// <param name="time">Format.</param>
        public static string Format(this TimeSpan time) => time.ToString(Constants.SimpleTimeFormat);

        /// <summary>
        /// Format the time.
        /// </summary>
        /// <param name="time">Format.</param>
        public static string FullFormat(this TimeSpan time) => time.ToString(Constants.FullTimeFormat);

        /// <summary>
        /// Format the time.
        /// </summary>
        /// <param name="time">Format.</param>
        public static string ComplexFormat(this TimeSpan time) => time.ToString(Constants.ComplexTimeFormat);

        /// <summary>
        /// Format the date.
        /// </summary>
        /// <param name="date">Format.</param>
        public static string ToDateFormat(this DateTimeOffset date) => date.ToLocalTime().ToString(Constants.SimpleDateFormat);

        /// <summary>
        /// Format the date.
        /// </summary>
        /// <param name="date">Format.</param>
        public static string ToDateFormat(this DateTime date) => date.ToLocalTime().ToString(Constants.SimpleDateFormat);

        /// <summary>
        /// Format the Date.
        /// </summary>
        /// <param name="date">Format.</param>
        public static string ToFullDateFormat(this DateTimeOffset date) => date.ToLocalTime().ToString(Constants.FullDateFormat);

        /// <summary>
        /// Format the Date.
        /// </summary>
        /// <param name="date">Format.</param>
        public static string ToSimpleDateTimeFormat(this DateTimeOffset date) => date.ToLocalTime().ToString(Constants.SimpleDateTimeFormat);

        /// <summary>
        /// Returns a value indicating whether the source string equals a specific string.
        /// This doesn't take into account the text's case.
        /// </summary>
        /// <returns><c>true</c>, if text was found, <c>false</c> otherwise.</returns>
        public static bool EqualsIgnoreCase(this string source, string target)
        {
            if (source.ToLower().Equals(target.ToLower()))
            {
                return true;
            }
            return false;
        }

        public static bool ContainsIgnoreCase(this string source, string target)
        {
            if (source.ToLower().Contains(target.ToLower()))
            {
                return true;
            }
            return false;
        }

        public static DateTime TrimMinuteSeconds(this DateTime dt) => new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, 0, 0);
    }
}
