/*
 * Decides whether the device is on the configured private Wi-Fi. It first needs a Wi-Fi connection
 * profile, then compares the current SSID with DeviceConfig.PrivateServerNetName, ignoring case.
 * With no name configured, any Wi-Fi counts. An empty SSID yields false, and so does having no
 * Wi-Fi profile.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace DorveRio.Common
{
    public static class NetworkManager
    {
        public static bool IsOwnWifiNetwork()
        {
            if (Connectivity.ConnectionProfiles.Any(p => p == ConnectionProfile.WiFi))
            {
                string networkName = DeviceConfig.PrivateServerNetName;
                if (!String.IsNullOrEmpty(networkName))
                {
                    string currentSSID = DependencyService.Get<INativeFunctions>().GetCurrentWifiSSID();
                    if (!String.IsNullOrEmpty(currentSSID))
                    {
                        return String.Compare(currentSSID, networkName, StringComparison.OrdinalIgnoreCase) == 0;
                    }
                }
                else
                    return true;
            }
            return false;
        }
    }
}
