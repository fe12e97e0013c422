/*
 * Hands contact data and postal addresses to the platform. Web entries go to the browser, and
 * phone and email entries go to the system launcher. An address becomes a map search URL, and the
 * running platform decides which map service is used.
 */
using DorveRio.Do;
using Calnotor.ERP.Shared;
using Xamarin.Essentials;

namespace DorveRio.Common
{
    public static class DeviceActions
    {
        public static void OpenAddressContact(address_contact contact)
        {
            // A null contact, or a type without a case below, opens nothing.
            if (contact != null)
            {
                switch (contact.type)
                {
                    case AddressContactType.Sonstiges:
                        if (contact.data.StartsWith("http", System.StringComparison.Ordinal))
                        {
                             _ = Browser.OpenAsync(new System.Uri(contact.data));
                        }
                        else
                        {
                            _ = Browser.OpenAsync(new System.Uri("http://" + contact.data));
                        }
                        break;
                    case AddressContactType.Mobiltelefon:
                        // Both phone types build the same tel: URI. Each OpenAsync task is
                        // discarded, so the method returns without waiting for the other app to
                        // open.
                        _ = Launcher.OpenAsync(new System.Uri(string.Format("tel:{0}", contact.data)));
                        break;
                    case AddressContactType.Telefon:
                        _ = Launcher.OpenAsync(new System.Uri(string.Format("tel:{0}", contact.data)));
                        break;
                    case AddressContactType.EMail:
                        _ = Launcher.OpenAsync(new System.Uri(string.Format("mailto:{0}", contact.data)));
                        break;
                }
            }
        }

        public static void OpenAddressInBrowser(address address)
        {
            // For street S, zipcode Z and city C the search text is "S, Z C".
            string url = string.Format("{0}, {1} {2}", address.street, address.zipcode, address.city);

            if (CommonSettings.IsIOS)
            {
                // Apple Maps gets spaces turned into plus signs. Android passes the text
                // unchanged, and UWP percent-escapes it with EscapeDataString. On any other
                // platform the bare address text reaches the Uri constructor.
                url = string.Format("http://maps.apple.com?q={0}", url.Replace(' ', '+'));
            }
            else if (CommonSettings.IsAndroid)
            {
                url = string.Format("http://maps.google.com?q={0}", url);
            }
            else if (CommonSettings.IsUWP)
            {
                url = string.Format("bingmaps:?q={0}", System.Uri.EscapeDataString(url));
            }

            _ = Browser.OpenAsync(new System.Uri(url));
        }
    }
}
