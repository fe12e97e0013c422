// Stand-in for Android.Content.Context (Mono.Android): the package name, the system services the
// app asks for (Wi-Fi, input method), starting activities and the app's assets.
using Android.Net.Wifi;
using Android.Views.InputMethods;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string WifiService = "wifi";
        public const string InputMethodService = "input_method";

        /// <summary>
        /// The package attribute of the AndroidManifest.xml shipped beside the program.
        /// </summary>
        public virtual string PackageName => Android.App.AndroidManifest.PackageName;

        public virtual Android.Content.Res.AssetManager Assets => Android.Content.Res.AssetManager.Instance;

        /// <summary>
        /// Returns null for services this device does not have.
        /// </summary>
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case WifiService:
                    return new WifiManager();
                case InputMethodService:
                    return InputMethodManager.Instance;
                default:
                    return null;
            }
        }

        /// <summary>
        /// There are no other apps on this device: prints what the phone would open.
        /// </summary>
        public virtual void StartActivity(Intent intent)
        {
            Xamarin.Forms.Platform.Android.Screen.Print("[Intent] " + intent.Describe());
        }
    }
}
