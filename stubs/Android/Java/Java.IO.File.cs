// Stand-in for Java.IO.File of Mono.Android: a path on the device's file system (here the local
// file system).
using System.IO;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public string Path { get; }

        internal string AbsolutePath => System.IO.Path.GetFullPath(Path);

        /// <summary>
        /// Like java.io.File.setReadable(readable): sets or clears the owner's read permission;
        /// false when the file does not exist or the permission cannot be changed.
        /// </summary>
        public bool SetReadable(bool readable)
        {
            if (!System.IO.File.Exists(Path) && !Directory.Exists(Path))
                return false;

            try
            {
                if (System.OperatingSystem.IsWindows())
                    return true;

                var mode = System.IO.File.GetUnixFileMode(Path);
                mode = readable ? mode | UnixFileMode.UserRead : mode & ~UnixFileMode.UserRead;
                System.IO.File.SetUnixFileMode(Path, mode);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public override string ToString()
        {
            return Path;
        }
    }
}
