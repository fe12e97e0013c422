// Stand-in for the NuGet package Xam.Plugin.Media (namespaces Plugin.Media, not served here).
// There is no camera or gallery: taking or picking a photo asks the user for the path of an
// image file through the Forms main page's prompt (empty answer or cancel = cancelled). Like the
// phone, the photo then lies in the app's own folders: a taken photo under
// Pictures/<Directory>/<Name> in the user's home folder (and a copy in DCIM when it is saved to
// the album), a picked one in the cache folder. The app may move or delete that copy.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using Xamarin.Forms;

namespace Plugin.Media.Abstractions
{
    public class StoreCameraMediaOptions
    {
        public string Directory { get; set; }
        public string Name { get; set; }
        public bool SaveToAlbum { get; set; }
        public bool RotateImage { get; set; }
        public int CompressionQuality { get; set; } = 100;
    }

    public class MediaFile : IDisposable
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        /// <summary>
        /// The photo's bytes; the stream stays usable after the MediaFile is disposed.
        /// </summary>
        public Stream GetStream()
        {
            return new MemoryStream(File.ReadAllBytes(Path));
        }

        public void Dispose()
        {
        }
    }

    public class MediaImplementation
    {
        public bool IsCameraAvailable => true;
        public bool IsTakePhotoSupported => true;
        public bool IsPickPhotoSupported => true;

        public Task<bool> Initialize()
        {
            return Task.FromResult(true);
        }

        public async Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            var source = await AskForFile("Camera");
            if (source == null)
                return null;
            var personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var folder = System.IO.Path.Combine(personal, "Pictures", options.Directory ?? string.Empty);
            System.IO.Directory.CreateDirectory(folder);
            var path = System.IO.Path.Combine(folder, options.Name);
            File.Copy(source, path, true);
            if (options.SaveToAlbum)
            {
                var album = System.IO.Path.Combine(personal, "DCIM");
                System.IO.Directory.CreateDirectory(album);
                File.Copy(source, System.IO.Path.Combine(album, options.Name), true);
            }
            return new MediaFile(path);
        }

        public async Task<MediaFile> PickPhotoAsync()
        {
            var source = await AskForFile("Gallery");
            if (source == null)
                return null;
            var path = System.IO.Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, System.IO.Path.GetFileName(source));
            File.Copy(source, path, true);
            return new MediaFile(path);
        }

        /// <summary>
        /// The path the user gives, or null when cancelled; a path with no file is a cancel too.
        /// </summary>
        static async Task<string> AskForFile(string title)
        {
            var path = await Application.Current.MainPage.DisplayPromptAsync(title, "Path of the image file", "OK", "Cancel");
            if (string.IsNullOrWhiteSpace(path))
                return null;
            path = path.Trim();
            if (!File.Exists(path))
            {
                Console.WriteLine("[" + title + "] no such file: " + path);
                return null;
            }
            return path;
        }
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static MediaImplementation Current { get; } = new MediaImplementation();
    }
}
