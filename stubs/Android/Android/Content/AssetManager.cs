// Stand-in for Android.Content.Res.AssetManager (Mono.Android): the files of the app project's
// Assets folder, which its build copies beside the program.
using System;
using System.IO;

namespace Android.Content.Res
{
    public class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();

        AssetManager()
        {
        }

        /// <summary>
        /// Throws FileNotFoundException when the app ships no such asset.
        /// </summary>
        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
        }
    }
}
