// Stand-in for Xamarin.Forms.Forms of Xamarin.Forms.Platform.Android: Init connects Xamarin.Forms
// to this platform (platform services, system styles, device info); Context is the activity it
// was initialized with.
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static global::Android.Content.Context Context { get; private set; }

        public static bool IsInitialized { get; private set; }

        public static void Init(global::Android.App.Activity activity, global::Android.OS.Bundle bundle)
        {
            Context = activity;

            if (IsInitialized)
                return;

            Screen.Loop.AttachIfUnset();
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo();
            // Phones are narrower than 600 dp; this screen is a phone's.
            Device.SetIdiom(Device.Info.ScaledScreenSize.Width < 600 ? TargetIdiom.Phone : TargetIdiom.Tablet);
            Device.SetFlowDirection(FlowDirection.LeftToRight);
            DependencyService.Register<ISystemResourcesProvider, AndroidSystemResourcesProvider>();
            IsInitialized = true;
        }
    }
}
