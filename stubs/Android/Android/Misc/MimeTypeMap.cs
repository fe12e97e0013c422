// Stand-in for Android.Webkit.MimeTypeMap (Mono.Android): maps file extensions to MIME types
// with the platform's table of common types.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Android.Webkit
{
    public class MimeTypeMap : Java.Lang.Object
    {
        static readonly Dictionary<string, string> s_Types = new Dictionary<string, string>
        {
            { "txt", "text/plain" }, { "htm", "text/html" }, { "html", "text/html" }, { "xml", "text/xml" },
            { "csv", "text/comma-separated-values" }, { "json", "application/json" },
            { "pdf", "application/pdf" }, { "zip", "application/zip" }, { "rtf", "application/rtf" },
            { "doc", "application/msword" }, { "docx", "application/vnd.openxmlformats-officedocument.wordprocessingml.document" },
            { "xls", "application/vnd.ms-excel" }, { "xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet" },
            { "ppt", "application/vnd.ms-powerpoint" }, { "pptx", "application/vnd.openxmlformats-officedocument.presentationml.presentation" },
            { "png", "image/png" }, { "jpg", "image/jpeg" }, { "jpeg", "image/jpeg" }, { "gif", "image/gif" },
            { "bmp", "image/bmp" }, { "webp", "image/webp" }, { "svg", "image/svg+xml" },
            { "mp3", "audio/mpeg" }, { "wav", "audio/x-wav" }, { "mp4", "video/mp4" }, { "3gp", "video/3gpp" },
        };

        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

        MimeTypeMap()
        {
        }

        /// <summary>
        /// The lookup is case sensitive, as on Android; null for unknown extensions.
        /// </summary>
        public string GetMimeTypeFromExtension(string extension)
        {
            return extension != null && s_Types.TryGetValue(extension, out var type) ? type : null;
        }

        /// <summary>
        /// The text after the last dot of the URL's last path segment, without query or fragment;
        /// empty when the file name holds characters a URL file name may not have.
        /// </summary>
        public static string GetFileExtensionFromUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
                return "";

            var end = url.IndexOfAny(new[] { '#', '?' });
            if (end >= 0)
                url = url.Substring(0, end);

            var fileName = url.Substring(url.LastIndexOf('/') + 1);
            if (fileName.Length == 0 || !Regex.IsMatch(fileName, @"^[a-zA-Z_0-9\.\-\(\)\%]+$"))
                return "";

            var dot = fileName.LastIndexOf('.');
            return dot >= 0 ? fileName.Substring(dot + 1) : "";
        }
    }
}
