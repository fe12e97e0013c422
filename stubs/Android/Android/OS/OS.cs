// Stand-in for Android.OS (Mono.Android): Bundle, the platform version, the external storage
// folder, the process and window tokens.
using System;
using System.IO;

namespace Android.OS
{
    /// <summary>
    /// Saved instance state; this device never restores an activity, so it is always empty.
    /// </summary>
    public sealed class Bundle : Java.Lang.Object
    {
    }

    public interface IBinder
    {
    }

    internal sealed class Binder : Java.Lang.Object, IBinder
    {
    }

    public enum BuildVersionCodes
    {
        Lollipop = 21,
        LollipopMr1 = 22,
        M = 23,
        N = 24,
        NMr1 = 25,
        O = 26,
        OMr1 = 27,
        P = 28,
        Q = 29,
        R = 30,
        S = 31,
        SV2 = 32,
        Tiramisu = 33,
        UpsideDownCake = 34,
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// The API level of the device: DORVERIO_ANDROID_SDK, else 29 (Android 10).
            /// </summary>
            public static BuildVersionCodes SdkInt =>
                int.TryParse(System.Environment.GetEnvironmentVariable("DORVERIO_ANDROID_SDK"), out var level) ? (BuildVersionCodes)level : BuildVersionCodes.Q;
        }
    }

    public static class Environment
    {
        /// <summary>
        /// The shared storage of the device: the folder "sdcard" in the user's home folder,
        /// created on first use.
        /// </summary>
        public static Java.IO.File ExternalStorageDirectory
        {
            get
            {
                var path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), "sdcard");
                Directory.CreateDirectory(path);
                return new Java.IO.File(path);
            }
        }
    }

    public static class Process
    {
        public static int MyPid()
        {
            return System.Environment.ProcessId;
        }

        /// <summary>
        /// An app may only kill its own process: that ends the program after a note on the
        /// screen. Other ids are ignored.
        /// </summary>
        public static void KillProcess(int pid)
        {
            if (pid == MyPid())
                Xamarin.Forms.Platform.Android.Screen.EndProcess("process killed");
        }
    }
}
