/*
 * Static wrappers around the Acr.UserDialogs singleton for error alerts, loading dialogs,
 * messages, confirmations and action sheets. The overloads that take a TranslationType resolve
 * their text through TranslationManager.GetTranslation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using DorveRio.BaseObjects.Translation;

namespace DorveRio
{
    public static class UserDialogs
    {
        public static void Error( Exception e )
        {
            // Only the exception's Message is shown, under the fixed title "Fehler" with an "OK"
            // button; inner exceptions and the stack trace are not displayed.
            Error( e.Message, "Fehler" , "OK");
        }

        public static void Error( string msg, string title, string buttonText )
        {
            // Any exception raised by Alert is discarded, so the caller carries on as if the alert
            // had been shown.
            try
            {
                Acr.UserDialogs.UserDialogs.Instance.Alert( msg, title, buttonText );
            }
            catch ( Exception )
            {
            }
        }

        public static IProgressDialog Loading()
        {
            return Acr.UserDialogs.UserDialogs.Instance.Loading();
        }

        [Obsolete]
        public static IProgressDialog Loading(String title = null,
                                               Action onCancel = null,
                                               String cancelText = null,
                                               Boolean show = true,
                                               MaskType? maskType = null)
        {
            return Acr.UserDialogs.UserDialogs.Instance.Loading(title, onCancel, cancelText, show, maskType);
        }

        public static IProgressDialog Loading(TranslationType resString )
        {
            // Shows a translated title immediately with a black mask, no cancel action and no
            // cancel text.
            return Acr.UserDialogs.UserDialogs.Instance.Loading( TranslationManager.GetTranslation( resString ), null, null, true, MaskType.Black );
        }

         
        public static IProgressDialog LoadingWait()
        {
            // Shorthand for a loading dialog titled with the LoadingWait translation.
            return Loading( TranslationType.LoadingWait );
        }

        /// <summary>
        /// Empty body: calling this shows nothing and has no effect.
        /// </summary>
        public static void ShowSuccess( TranslationType resString )
        {
        }

        public static void ShowMessage( TranslationType resString )
        {
            // Only the message text is passed, so the title and button come from the library's
            // defaults.
            Acr.UserDialogs.UserDialogs.Instance.Alert( TranslationManager.GetTranslation( resString) );
        }

        /// <summary>
        /// show confirmation alert
        /// </summary>
        public static Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null)
        {
            return Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync(message, title, okText, cancelText, cancelToken);
        }

        /// <summary>
        /// Display an action sheet async
        /// </summary>
        public async static Task<string> DisplayActionSheetAsync(string message, IEnumerable<string> buttons, string okText = null, string cancelText = null)
        {
            // The message becomes the sheet's title and okText fills the library's
            // destructive-button slot, with no cancellation token. buttons is copied with ToArray,
            // so a null sequence throws before any sheet appears.
            return await Acr.UserDialogs.UserDialogs.Instance.ActionSheetAsync(message, cancelText, okText, null, buttons.ToArray());
        }
    }
}
