/*
 * Offers two ways to configure the device's server connection: a manual settings page or a setup
 * QR code. Tapping the first frame pushes the settings page. Tapping the second runs
 * QRSetupAssistant, which scans a code and turns it into a payload. It then checks the payload's
 * version against the app, writes the server fields into DeviceConfig and, if the authorization
 * check passes, pushes the sync page. SaveAndPushSyncPage runs the same steps on a scan result it
 * is given instead of scanning one. The page keeps no state of its own, so DisposePage and
 * RenderToolbar have nothing to do.
 */
using System;
using System.Xml.Serialization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DorveRio.BaseObjects.Translation;
using DorveRio.Do;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Pages.SettingPage;
using DorveRio.Ui.Utilities;
using DorveRio.Repositories;
using DorveRio.Common;
using Xamarin.Essentials;

namespace DorveRio.Ui.Pages.TilePage
{
    public class SetupAssistantPage : TELRIRIXContentPage
    {
        public SetupAssistantPage()
        {
            RenderTitle(TranslationManager.GetTranslation(TranslationType.SetupAssistant));
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {
            
        }

        public override void RenderPage()
        {
            var frame1 = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.ManualSettings), TranslationManager.GetTranslation(TranslationType.ClickForManualEntry));
            frame1.AddLayout(DataLayoutProvider.GetImageCellLayout("control_manualsettings.png", TranslationManager.GetTranslation(TranslationType.SetupRuntimeManually), string.Empty, ImageSizeType.Extreme));
            frame1.AddSeparator();
            // The tap is registered on the whole frame, so touching anywhere in it opens the
            // manual settings, not only the image.
            frame1.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    PushPage(new CommonSettingsPage(true,false));
                })
            });

            var frame2 = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.ScanSettings), TranslationManager.GetTranslation(TranslationType.ClickForManualEntry));
            frame2.AddLayout(DataLayoutProvider.GetImageCellLayout("control_qrsettings.png", TranslationManager.GetTranslation(TranslationType.SetupRuntimeQRCode), string.Empty, ImageSizeType.Extreme));
            frame2.AddSeparator();
            frame2.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    QRSetupAssistant();
                })
            });

            var layout = new StackLayout
            {
                Spacing = 5
            };
            layout.Children.Add(frame1);
            layout.Children.Add(frame2);

            Content = new ScrollView()
            {
                Content = layout
            };
        }

        public override void RenderToolbar()
        {
         
        }


        /// <summary>
        /// Takes text that has already been scanned and repeats QRSetupAssistant from the
        /// deserialization onward. A change to one of these paths needs the same change in the
        /// other.
        /// </summary>
        private async void SaveAndPushSyncPage(string scanResult)
        {
            Calnotor.ERP.Shared.UserDeviceSetupQrCodePayload Payload;
            try
            {
                Payload = Calnotor.ERP.Shared.UserDeviceSetupQrCodePayload.Deserialize(scanResult);
            }
            catch (Exception exc)
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), "Fehler beim scannen.\n" + exc.Message, TranslationManager.GetTranslation(TranslationType.Cancel));
                return;
            }

            // A null payload writes nothing and pushes nothing.
            if (Payload != null)
            {
                // A version string that does not parse skips the comparison entirely.
                if (System.Version.TryParse(Payload.RequiredApiVersion, out var requiredApiVersion))
                {
                    // Only major and minor are compared. A required 4.1.7 against an installed
                    // 4.1.2 matches, while 4.2.0 against 4.1.2 raises the alert.
                    if (requiredApiVersion.Major != VersionInfo.MobileVersion.Major || requiredApiVersion.Minor != VersionInfo.MobileVersion.Minor)
                    {
                        await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), "Fehler beim Scannen:\nDie installierte TELRIRIX-Mobil 4.1-Version (" + VersionInfo.MobileVersion.ToString() + ") stimmt nicht überein mit Ihrer TELRIRIX-Control 4.1-Version.", TranslationManager.GetTranslation(TranslationType.Cancel));
                    }
                }

                // All five connection fields are written before the authorization check runs, so
                // they remain set when the check returns false.
                DeviceConfig.PublicServerHost = Payload.Server;
                DeviceConfig.PrivateServerHost = Payload.WifiServer;
                DeviceConfig.PrivateServerNetName = Payload.WifiName;
                DeviceConfig.ServerAuthToken = Payload.AuthToken;
                DeviceConfig.ServerApiKey = Payload.ApiKey;

                // The sync page opens only when the check returns true.
                var result = await DeviceAuthorizationCheck.CheckAuthorization(this, true);
                if (result)
                {
                    PushPage(new SyncPage(true));
                }
            }
        }

        private async void QRSetupAssistant()
        {
            // The scan is awaited first, and its text goes straight into the same deserialization
            // and checks as in SaveAndPushSyncPage.
            var scanresult = await ScannerProvider.ScanQRBarcodeAsync(true);

            Calnotor.ERP.Shared.UserDeviceSetupQrCodePayload Payload;
            try
            {
                Payload = Calnotor.ERP.Shared.UserDeviceSetupQrCodePayload.Deserialize(scanresult);
            }
            catch (Exception exc)
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), "Fehler beim scannen.\n" + exc.Message, TranslationManager.GetTranslation(TranslationType.Cancel));
                return;
            }

            if (Payload != null)
            {
                if (System.Version.TryParse(Payload.RequiredApiVersion, out var requiredApiVersion))
                {
                    if (requiredApiVersion.Major != VersionInfo.MobileVersion.Major || requiredApiVersion.Minor != VersionInfo.MobileVersion.Minor)
                    {
                        await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), "Fehler beim Scannen:\nDie installierte TELRIRIX-Mobil 4.1-Version ("+VersionInfo.MobileVersion.ToString()+") stimmt nicht überein mit Ihrer TELRIRIX-Control 4.1-Version.", TranslationManager.GetTranslation(TranslationType.Cancel));
                    }
                }

                DeviceConfig.PublicServerHost = Payload.Server;
                DeviceConfig.PrivateServerHost = Payload.WifiServer;
                DeviceConfig.PrivateServerNetName = Payload.WifiName;
                DeviceConfig.ServerAuthToken = Payload.AuthToken;
                DeviceConfig.ServerApiKey = Payload.ApiKey;

                var result = await DeviceAuthorizationCheck.CheckAuthorization(this, true);
                if (result)
                {
                    PushPage(new SyncPage(true));
                }
            }
        }
    }
}
