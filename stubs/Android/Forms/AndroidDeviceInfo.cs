// Stand-in for the device info of Xamarin.Forms.Platform.Android (Device.Info): the screen of a
// common phone, 1080 x 1920 pixels at 2.625 pixels per dp, held upright.
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class AndroidDeviceInfo : DeviceInfo
    {
        const double Density = 2.625;

        public AndroidDeviceInfo()
        {
            CurrentOrientation = DeviceOrientation.Portrait;
        }

        public override Size PixelScreenSize => new Size(1080, 1920);

        public override Size ScaledScreenSize => new Size(1080 / Density, 1920 / Density);

        public override double ScalingFactor => Density;
    }
}
