/*
 * Asks the sync layer for this device's authorization state and returns true only for the
 * Registered state. It can also tell the user why the device is not usable yet. On non-UWP
 * platforms the call runs under a loading overlay, while on UWP it runs directly.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Sync;
using Calnotor.ERP.Shared;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DorveRio.Ui.Pages
{
    public static class DeviceAuthorizationCheck
    {
        public static async Task<bool> CheckAuthorization(ContentPage ownerPage, bool withErrorMsg = true)
        {
            string msg = string.Empty;
            DeviceAuthorizationState? device_state = DeviceAuthorizationState.WaitForAuthorization;

            if (!CommonSettings.IsUWP)
            {
                using (var ld = UserDialogs.Loading(TranslationType.SyncReSyncAllText))
                {
                    // The short await lets the loading overlay appear before the blocking
                    // authorization call, which returns its result synchronously through the out
                    // parameter.
                    await Task.Delay(50);
                    device_state = DataSynchronizer.DeviceAuthorization(out msg);
                }
            }
            else
                device_state = DataSynchronizer.DeviceAuthorization(out msg); // synchron für UWP

            if (withErrorMsg)
            {
                // A non-empty sync message takes precedence: it is shown as an error, and no
                // state-specific alert follows.
                if (!string.IsNullOrEmpty(msg))
                    await ownerPage.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), msg, TranslationManager.GetTranslation(TranslationType.Ok));
                else if (device_state != DeviceAuthorizationState.Registered)
                {
                    if (device_state == DeviceAuthorizationState.WaitForAuthorization)
                        await ownerPage.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Information), TranslationManager.GetTranslation(TranslationType.Page_RegisterWaitForReleaseText), TranslationManager.GetTranslation(TranslationType.Ok));
                    else
                    {
                        // Any other state, including null, is turned into text by
                        // AuthorizationSyncState, and an empty result means no alert is shown.
                        string authStateMessage = AuthorizationSyncState.GetAuthorizationSyncStateMessage(device_state, true);
                        if (!string.IsNullOrEmpty(authStateMessage))
                            await ownerPage.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), authStateMessage, TranslationManager.GetTranslation(TranslationType.Ok));
                    }
                }
            }

            return (device_state == DeviceAuthorizationState.Registered);
        }
    }
}
