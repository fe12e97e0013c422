// Stand-in for Android.Net.Wifi (Mono.Android): the Wi-Fi connection of the device. The network
// it is connected to is named by the environment variable DORVERIO_WIFI_SSID; unset or empty
// means not connected.
using System.Collections.Generic;

namespace Android.Net.Wifi
{
    public class WifiManager : Java.Lang.Object
    {
        const int NoNetwork = -1;
        const int ConnectedNetwork = 0;

        internal WifiManager()
        {
        }

        static string CurrentSsid => System.Environment.GetEnvironmentVariable("DORVERIO_WIFI_SSID");

        /// <summary>
        /// Android puts the SSID in double quotes; without a connection it reports
        /// "&lt;unknown ssid&gt;" and network id -1.
        /// </summary>
        public WifiInfo ConnectionInfo
        {
            get
            {
                var ssid = CurrentSsid;
                return string.IsNullOrEmpty(ssid)
                    ? new WifiInfo(NoNetwork, "<unknown ssid>")
                    : new WifiInfo(ConnectedNetwork, "\"" + ssid + "\"");
            }
        }

        /// <summary>
        /// The saved networks: the connected one, if any.
        /// </summary>
        public IList<WifiConfiguration> ConfiguredNetworks
        {
            get
            {
                var list = new List<WifiConfiguration>();
                var ssid = CurrentSsid;
                if (!string.IsNullOrEmpty(ssid))
                    list.Add(new WifiConfiguration { NetworkId = ConnectedNetwork, Ssid = "\"" + ssid + "\"" });
                return list;
            }
        }
    }

    public class WifiInfo : Java.Lang.Object
    {
        internal WifiInfo(int networkId, string ssid)
        {
            NetworkId = networkId;
            SSID = ssid;
        }

        public int NetworkId { get; }

        public string SSID { get; }
    }

    public class WifiConfiguration : Java.Lang.Object
    {
        public int NetworkId { get; set; }

        public string Ssid { get; set; }
    }
}
