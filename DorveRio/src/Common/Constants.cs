/*
 * Shared constants: the default server port, custom format strings for TimeSpan and date values, a
 * layout spacing, an earliest modification date and two sets of text separators.
 */
using System;

namespace DorveRio.Common
{
    public static class Constants
    {
        public const ushort DefaultServerPort = 8089;

        /// <summary>
        /// TimeSpan custom formats use hh as the hours component, not total hours, so 26 hours
        /// formats as 02:00.
        /// </summary>
        public const string SimpleTimeFormat = "hh':'mm";
        public const string FullTimeFormat = "hh':'mm':'ss";
        public const string ComplexTimeFormat = "c";
        public const string SimpleDateFormat = "dd'.'MM'.'yyyy";
        /// <summary>
        /// Uses 24-hour "HH", as SimpleDateTimeFormat below does.
        /// </summary>
        public const string FullDateFormat = "dd'.'MM'.'yyyy '-' HH':'mm':'ss";
        public const string SimpleDateTimeFormat = "dd'.'MM'.'yyyy '-' HH':'mm";

        public const int LayoutSpacing = 5;

        public static DateTimeOffset MinModifyDate = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);

        /// <summary>
        /// The two-character CRLF entry sits ahead of the single CR and LF entries, so with
        /// string.Split the earlier match wins and a CRLF counts as one separator.
        /// </summary>
        public static string[] Splitters =
            new string[] { " ", ";", ",", ".", ":", "<", ">", "|", "*", "+", "-", "\"", "\'", "`", "´", "[", "]", "{", "}", "(", ")", "/", "\\", "\t", "\r\n", "\n", "\r" };

        /// <summary>
        /// Same list as Splitters without the period.
        /// </summary>
        public static string[] WithoutPointSplitters =
            new string[] { " ", ";", ",", ":", "<", ">", "|", "*", "+", "-", "\"", "\'", "`", "´", "[", "]", "{", "}", "(", ")", "/", "\\", "\t", "\r\n", "\n", "\r" };
    }
}
