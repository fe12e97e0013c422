// Stand-in for the NuGet package Xamarin.Essentials (its served netstandard build throws
// NotImplementedInReferenceAssemblyException on this platform, so it is replaced, not referenced).
// The device is an Android phone. Its device values come from environment variables:
//   DORVERIO_DEVICE_MODEL  DeviceInfo.Model (default "Android")
//   DORVERIO_OS_VERSION    DeviceInfo.VersionString (default "unknown")
//   DORVERIO_WIFI_SSID     when set, the phone is on Wi-Fi (Connectivity.ConnectionProfiles)
//   DORVERIO_GPS           "latitude,longitude" of the phone (unset: no position)
// Files live under the user's home folder (SpecialFolder.Personal) as on a phone. Browser,
// launcher, e-mail, share and map print what the phone would open.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        /// <summary>
        /// Nothing here needs the activity or its saved state.
        /// </summary>
        public static void Init(object activity, object bundle)
        {
        }

        /// <summary>
        /// This stand-in asks for no permissions, so no request waits for a result.
        /// </summary>
        public static void OnRequestPermissionsResult<T>(int requestCode, string[] permissions, T[] grantResults)
        {
        }
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string m_Name;

        DevicePlatform(string name)
        {
            m_Name = name;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");
        public static DevicePlatform UWP { get; } = new DevicePlatform("UWP");

        public bool Equals(DevicePlatform other) => m_Name == other.m_Name;
        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);
        public override int GetHashCode() => m_Name == null ? 0 : m_Name.GetHashCode();
        public override string ToString() => m_Name ?? string.Empty;
        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public readonly struct DeviceIdiom : IEquatable<DeviceIdiom>
    {
        readonly string m_Name;

        DeviceIdiom(string name)
        {
            m_Name = name;
        }

        public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");
        public static DeviceIdiom TV { get; } = new DeviceIdiom("TV");

        public bool Equals(DeviceIdiom other) => m_Name == other.m_Name;
        public override bool Equals(object obj) => obj is DeviceIdiom other && Equals(other);
        public override int GetHashCode() => m_Name == null ? 0 : m_Name.GetHashCode();
        public override string ToString() => m_Name ?? string.Empty;
        public static bool operator ==(DeviceIdiom left, DeviceIdiom right) => left.Equals(right);
        public static bool operator !=(DeviceIdiom left, DeviceIdiom right) => !left.Equals(right);
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;

        public static DeviceIdiom Idiom => DeviceIdiom.Phone;

        /// <summary>
        /// An Android phone's model name is never "iPad" (the name only an iPad reports), so that
        /// value is not taken from the setting.
        /// </summary>
        public static string Model
        {
            get
            {
                var model = Environment.GetEnvironmentVariable("DORVERIO_DEVICE_MODEL");
                return string.IsNullOrWhiteSpace(model) || model == "iPad" ? "Android" : model;
            }
        }

        public static string VersionString
        {
            get
            {
                var version = Environment.GetEnvironmentVariable("DORVERIO_OS_VERSION");
                return string.IsNullOrWhiteSpace(version) ? "unknown" : version;
            }
        }
    }

    public static class DeviceDisplay
    {
        public static bool KeepScreenOn { get; set; }
    }

    public static class FileSystem
    {
        /// <summary>
        /// The app's cache folder, "cache" in the user's home folder; created when missing.
        /// </summary>
        public static string CacheDirectory
        {
            get
            {
                var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "cache");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public enum ConnectionProfile
    {
        WiFi
    }

    public static class Connectivity
    {
        public static IEnumerable<ConnectionProfile> ConnectionProfiles
        {
            get
            {
                if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DORVERIO_WIFI_SSID")))
                    return new[] { ConnectionProfile.WiFi };
                return new ConnectionProfile[0];
            }
        }
    }

    public enum DistanceUnits
    {
        Kilometers
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
            Timestamp = DateTimeOffset.UtcNow;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Altitude { get; set; }
        public double? Accuracy { get; set; }
        public double? Speed { get; set; }
        public DateTimeOffset Timestamp { get; set; }

        /// <summary>
        /// Great-circle distance (haversine, mean earth radius 6371 km).
        /// </summary>
        public static double CalculateDistance(Location locationStart, Location locationEnd, DistanceUnits units)
        {
            const double EarthRadiusKm = 6371.0;
            double ToRadians(double degrees) => degrees * Math.PI / 180.0;
            double dLat = ToRadians(locationEnd.Latitude - locationStart.Latitude);
            double dLon = ToRadians(locationEnd.Longitude - locationStart.Longitude);
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
                     + Math.Cos(ToRadians(locationStart.Latitude)) * Math.Cos(ToRadians(locationEnd.Latitude)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return EarthRadiusKm * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }
    }

    public enum GeolocationAccuracy
    {
        Best
    }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
            DesiredAccuracy = accuracy;
            Timeout = timeout;
        }

        public GeolocationAccuracy DesiredAccuracy { get; set; }
        public TimeSpan Timeout { get; set; }
    }

    public static class Geolocation
    {
        /// <summary>
        /// The phone's position from DORVERIO_GPS ("latitude,longitude", invariant culture);
        /// null when it is not set, as when the phone has no fix.
        /// </summary>
        public static Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            var value = Environment.GetEnvironmentVariable("DORVERIO_GPS");
            if (string.IsNullOrWhiteSpace(value))
                return Task.FromResult<Location>(null);
            var parts = value.Split(',');
            return Task.FromResult(new Location(double.Parse(parts[0].Trim(), CultureInfo.InvariantCulture),
                                                double.Parse(parts[1].Trim(), CultureInfo.InvariantCulture)));
        }
    }

    public class FeatureNotSupportedException : InvalidOperationException
    {
    }

    public class FeatureNotEnabledException : InvalidOperationException
    {
    }

    public class PermissionException : UnauthorizedAccessException
    {
    }

    public static class Browser
    {
        public static Task OpenAsync(Uri uri)
        {
            Console.WriteLine("[Browser] " + uri);
            return Task.CompletedTask;
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            Console.WriteLine("[Launcher] " + uri);
            return Task.CompletedTask;
        }
    }

    public enum EmailBodyFormat
    {
        PlainText
    }

    public class EmailAttachment
    {
        public EmailAttachment(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public EmailBodyFormat BodyFormat { get; set; }
        public List<string> To { get; set; } = new List<string>();
        public List<EmailAttachment> Attachments { get; set; } = new List<EmailAttachment>();
    }

    public static class Email
    {
        /// <summary>
        /// Prints the mail the phone's mail app would open, ready to send.
        /// </summary>
        public static Task ComposeAsync(EmailMessage message)
        {
            Console.WriteLine("[E-Mail] To: " + string.Join(", ", message.To));
            Console.WriteLine("[E-Mail] Subject: " + message.Subject);
            foreach (var attachment in message.Attachments)
                Console.WriteLine("[E-Mail] Attachment: " + attachment.FullPath);
            Console.WriteLine("[E-Mail] " + message.Body);
            return Task.CompletedTask;
        }
    }

    public class ShareFile
    {
        public ShareFile(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
    }

    public class ShareFileRequest
    {
        public string Title { get; set; }
        public ShareFile File { get; set; }
    }

    public class ShareTextRequest
    {
        public string Title { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareFileRequest request)
        {
            Console.WriteLine("[Share] " + request.Title + ": " + request.File.FullPath);
            return Task.CompletedTask;
        }

        public static Task RequestAsync(ShareTextRequest request)
        {
            Console.WriteLine("[Share] " + request.Title + ": " + request.Subject);
            Console.WriteLine(request.Text);
            return Task.CompletedTask;
        }
    }

    public enum NavigationMode
    {
        None
    }

    public class MapLaunchOptions
    {
        public NavigationMode NavigationMode { get; set; }
    }

    public static class Map
    {
        public static Task OpenAsync(Location location, MapLaunchOptions options)
        {
            Console.WriteLine("[Map] " + location.Latitude.ToString(CultureInfo.InvariantCulture) + ", " + location.Longitude.ToString(CultureInfo.InvariantCulture));
            return Task.CompletedTask;
        }
    }
}
