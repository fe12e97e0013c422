/*
 * Turns a nullable device authorization state into a translated user message. A null state and any
 * value other than the three listed cases both map to the unknown-state error text. Ok yields the
 * success text, or an empty string when withSuccesMsg is false.
 */
using Calnotor.ERP.Shared;
using DorveRio.BaseObjects.Translation;
using DorveRio.Sync;

namespace DorveRio.Ui.Pages
{
    public static class AuthorizationSyncState
    {
        public static string GetAuthorizationSyncStateMessage(DeviceAuthorizationState? state, bool withSuccesMsg = true)
        {
            var errMessage = "";
            if (state.HasValue)
            {
                switch (state)
                {
                    case DeviceAuthorizationState.Ok:
                        // Example: Ok with withSuccesMsg false skips this assignment and returns
                        // the empty string set at the start.
                        if (withSuccesMsg)
                            errMessage = TranslationManager.GetTranslation(TranslationType.MessageInfoDevAuthOk);
                        break;
                    case DeviceAuthorizationState.OldVersion:
                        errMessage = TranslationManager.GetTranslation(TranslationType.MessageInfoDevAuthOldVer);
                        break;
                    case DeviceAuthorizationState.NotAuthorized:
                        errMessage = TranslationManager.GetTranslation(TranslationType.MessageErrorDevAuthNoAuth);
                        break;
                    default:
                        errMessage = TranslationManager.GetTranslation(TranslationType.MessageErrorDevAuthUnknown);
                        break;
                }  
            }
            else
            {
                errMessage = TranslationManager.GetTranslation(TranslationType.MessageErrorDevAuthUnknown);
            }
            return errMessage;
        }
    }
}
