/*
 * Collects a name and a description for a photo in a popup and hands both to a callback when the
 * user saves. The constructor fills two entries with the given defaults. It stacks them above a
 * spacer, a save button and the close button of a separate PopupProvider, inside a titled frame.
 * That provider's popup base wraps the frame as the page content. Saving closes the popup and then
 * passes the current entry texts to DoGetPhotoMeta.
 */
using Rg.Plugins.Popup.Extensions;
using DorveRio.Common;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Utilities;
using System;

using DorveRio.BaseObjects.Translation;

namespace DorveRio.Ui.Dialog
{
    public class PhotoMetaDialog : TELRIRIXPopupPage
    {
        /// <summary>
        /// Receives the name first and the description second; if nothing is attached, saving only
        /// closes the popup.
        /// </summary>
        public Action<string, string> DoGetPhotoMeta;

        private readonly TELRIRIXEntry m_NameEntry;
        private readonly TELRIRIXEntry m_DescriptionEntry;
        private readonly TELRIRIXButton m_SaveButton;

        public PhotoMetaDialog(string defaultname = "", string defaultdescription = "")
        {
            m_NameEntry = new TELRIRIXEntry { Text = defaultname };
            m_DescriptionEntry = new TELRIRIXEntry { Text = defaultdescription };

            m_SaveButton = new TELRIRIXButton();
            m_SaveButton.SetButtonColor(Stylesheet.ActionNormalColor, Xamarin.Forms.Color.White);
            m_SaveButton.SetButtonText(TranslationManager.GetTranslation(TranslationType.SAVE_STRING));
            m_SaveButton.Clicked += OnSaveButtonClicked;

            // This helper supplies only the close button and the popup base wrapper; the page
            // itself derives from TELRIRIXPopupPage, not from PopupProvider.
            PopupProvider popupProvider = new PopupProvider(false);
            var stackLayout = new Xamarin.Forms.StackLayout
            {
                Spacing = 10,
                Padding = new Xamarin.Forms.Thickness(10),
                Children = {
                        m_NameEntry,
                        m_DescriptionEntry,
                        new Xamarin.Forms.BoxView(){ HeightRequest = 16},
                        m_SaveButton,
                        popupProvider.CloseButton
                    }
            };

            TELRIRIXTitleFrame frame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.INPUT_PHOTO_META), string.Empty);
            frame.AddLayout(stackLayout);

            this.Content = new Xamarin.Forms.ContentView
            {
                Content = popupProvider.GetPopupBase(frame)
            };
        }

        private void OnSaveButtonClicked(object sender, EventArgs e)
        {
            // The pop is not awaited, so the callback below runs while the close is still in
            // progress; the entries are still readable at that point.
            Navigation.PopPopupAsync();
            DoGetPhotoMeta?.Invoke(m_NameEntry.Text, m_DescriptionEntry.Text);
        }

    }
}
