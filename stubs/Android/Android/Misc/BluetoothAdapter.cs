// Stand-in for Android.Bluetooth.BluetoothAdapter (Mono.Android): the device's Bluetooth adapter,
// whose name is the device name users see. The name comes from the environment variable
// DORVERIO_DEVICE_NAME; unset means the device has no Bluetooth (DefaultAdapter is null).
namespace Android.Bluetooth
{
    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        BluetoothAdapter(string name)
        {
            Name = name;
        }

        public static BluetoothAdapter DefaultAdapter
        {
            get
            {
                var name = System.Environment.GetEnvironmentVariable("DORVERIO_DEVICE_NAME");
                return name == null ? null : new BluetoothAdapter(name);
            }
        }

        public string Name { get; }
    }
}
