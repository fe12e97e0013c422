/*
 * Runs a device authorization against the server behind a loading dialog and reports the outcome
 * on the owner page. ReSyncUsers returns true only when DataSynchronizer.DeviceAuthorization
 * yields Ok. Demo mode, a server error text or any other state all end in an alert and false. The
 * isLoadMobileData flag suppresses the success notice and replaces the state message with a fixed
 * connection hint.
 */
using System;
using Acr.UserDialogs;
using DorveRio.Sync;
using DorveRio.BaseObjects.Translation;
using Xamarin.Forms;
using DorveRio.Common;
using DorveRio.Repository;

namespace DorveRio.Ui.Pages
{
    public static class Resync
    {
        public async static System.Threading.Tasks.Task<bool> ReSyncUsers(ContentPage ownerPage, bool isLoadMobileData = false)
        {
            // Demo mode never contacts the server: the user gets an explanation, and the call
            // returns false before any loading dialog opens.
            if (DeviceConfig.IsDemoModeActive)
            {
                await ownerPage.DisplayAlert(TranslationManager.GetTranslation(TranslationType.HeaderInfo), TranslationManager.GetTranslation(TranslationType.MessageInfoFunctionDenyInDemo), TranslationManager.GetTranslation(TranslationType.Ok));
                return (false);
            }

            using (UserDialogs.Loading(TranslationType.LoadingData))
            {
                // The short await yields to the UI before the synchronous authorization call runs
                // inside the loading scope.
                await System.Threading.Tasks.Task.Delay(50);

                string errMsg;
                var syncResult = DataSynchronizer.DeviceAuthorization(out errMsg);

                if (syncResult == Calnotor.ERP.Shared.DeviceAuthorizationState.Ok)
                {
                    if(isLoadMobileData == false)
                    {
                        // On UWP the success notice goes through UserDialogs.ShowMessage instead
                        // of a modal alert, and it is not awaited.
                        if (CommonSettings.IsUWP)
                            UserDialogs.ShowMessage(TranslationType.MessageInfoDevAuthOk);
                        else
                            await ownerPage.DisplayAlert(TranslationManager.GetTranslation(TranslationType.MessageInfo), AuthorizationSyncState.GetAuthorizationSyncStateMessage(syncResult), TranslationManager.GetTranslation(TranslationType.Ok));
                    }
                }
                else
                {
                    // A non-empty error text from the authorization call takes precedence over the
                    // state-based message and is shown whatever isLoadMobileData is.
                    if (!String.IsNullOrEmpty(errMsg))
                    {
                         await ownerPage.DisplayAlert(TranslationManager.GetTranslation(TranslationType.MessageInfo), errMsg, TranslationManager.GetTranslation(TranslationType.Ok));
                        return (false);
                    }

                    if (isLoadMobileData == false)
                        await ownerPage.DisplayAlert(TranslationManager.GetTranslation(TranslationType.MessageInfo), AuthorizationSyncState.GetAuthorizationSyncStateMessage(syncResult), TranslationManager.GetTranslation(TranslationType.Ok));
                    else
                        await ownerPage.DisplayAlert(TranslationManager.GetTranslation(TranslationType.MessageInfo), "Server nicht erreichbar?\nÜberprüfen Sie bitte die Gerät-Verbindungseinstellungen.", TranslationManager.GetTranslation(TranslationType.Ok));

                    return (false);
                }
            }
            return (true);
        }
    }
}
