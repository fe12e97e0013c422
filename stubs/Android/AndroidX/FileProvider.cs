// Stand-in for AndroidX.Core.Content.FileProvider (Xamarin.AndroidX.Core): turns a file into a
// content: URI that other apps may read, using the provider and the paths resource declared in
// the app's AndroidManifest.xml.
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;

namespace AndroidX.Core.Content
{
    public class FileProvider : Java.Lang.Object
    {
        const string ProviderClass = "androidx.core.content.FileProvider";
        const string PathsMetaData = "android.support.FILE_PROVIDER_PATHS";

        /// <summary>
        /// content://authority/name/relative-path, where name is the paths entry whose folder holds
        /// the file. Throws IllegalArgumentException when no provider has this authority or no
        /// configured folder holds the file.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            var provider = AndroidManifest.FindProvider(authority, ProviderClass);
            var metaData = provider?.Elements("meta-data").FirstOrDefault(m => (string)m.Attribute(AndroidManifest.AndroidNs + "name") == PathsMetaData);
            var paths = AndroidManifest.LoadXmlResource((string)metaData?.Attribute(AndroidManifest.AndroidNs + "resource"));
            if (paths == null)
                throw new Java.Lang.IllegalArgumentException("Couldn't find meta-data for provider with authority " + authority);

            var filePath = Path.GetFullPath(file.Path);
            string bestName = null;
            string bestRoot = null;
            foreach (var entry in paths.Root.Elements())
            {
                string baseDir;
                switch (entry.Name.LocalName)
                {
                    case "files-path":
                        baseDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal, System.Environment.SpecialFolderOption.DoNotVerify);
                        break;
                    case "external-path":
                        baseDir = Android.OS.Environment.ExternalStorageDirectory.Path;
                        break;
                    default:
                        continue;
                }

                var root = Path.GetFullPath(Path.Combine(baseDir, (string)entry.Attribute("path") ?? "."));
                var rootWithSlash = root.EndsWith(Path.DirectorySeparatorChar) ? root : root + Path.DirectorySeparatorChar;
                if (filePath.StartsWith(rootWithSlash, StringComparison.Ordinal) && (bestRoot == null || root.Length > bestRoot.Length))
                {
                    bestRoot = rootWithSlash;
                    bestName = (string)entry.Attribute("name");
                }
            }

            if (bestRoot == null)
                throw new Java.Lang.IllegalArgumentException("Failed to find configured root that contains " + filePath);

            var relative = string.Join("/", filePath.Substring(bestRoot.Length).Split(Path.DirectorySeparatorChar).Select(Uri.EscapeDataString));
            return Android.Net.Uri.Parse("content://" + authority + "/" + Uri.EscapeDataString(bestName) + "/" + relative);
        }
    }
}
