/*
 * Shows a note popup with a single-line entry prefilled with the given text, an OK button, and a
 * row with a delete button and a close button. OK, and the keyboard's completion key once
 * SetKeyBorad has been called, pass the trimmed entry text to DoGetText and pop the popup; the
 * delete button calls DoDeleteText and pops it. The delete button is hidden unless requested
 * through the constructor or SetShowDeleteButton, and the info label stays hidden until an info
 * setter runs. The entry takes focus whenever the page appears.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Utilities;
using Xamarin.Forms;

namespace DorveRio.Ui.Dialog
{
    public class TextInputDialog : TELRIRIXPopupPage
    {
        private readonly TELRIRIXEntry  m_InputEntry;
        private readonly TELRIRIXButton m_SaveButton;
        private readonly TELRIRIXLabel  m_InfoText;
        private readonly TELRIRIXButton m_DeleteButton;

        /// <summary>
        /// Both callbacks are optional; each is invoked with a null check, so the popup closes even
        /// when neither is assigned.
        /// </summary>
        public Action<string> DoGetText;
        public Action         DoDeleteText;

        /// <summary>
        /// Uses the default keyboard and leaves the delete button hidden.
        /// </summary>
        public TextInputDialog(string text) : this(text, Keyboard.Default)
        {
        }

        public TextInputDialog(string text, Keyboard keyboard, bool withDeleteBtn = false)
        {
            m_SaveButton = new TELRIRIXButton
            {
                Text            = TranslationManager.GetTranslation(TranslationType.General_OK),
            };
            m_SaveButton.SetButtonColor(Stylesheet.ActionNormalColor);
            m_SaveButton.Clicked += (o, a) =>
            {
                PushText();
            };
            // Null text is accepted here; PushText turns a null entry text into an empty string
            // before trimming.
            m_InputEntry = new TELRIRIXEntry
                               {
                                   Text     = text,
                                   Keyboard = keyboard
                               };

            m_InfoText = new TELRIRIXLabel("")
            {
                IsVisible = false
            };

            PopupProvider popUp = new PopupProvider();

            // Its visibility comes from withDeleteBtn; SetShowDeleteButton can still turn it on
            // after construction.
            m_DeleteButton = new TELRIRIXButton
            {
                Text = TranslationManager.GetTranslation(TranslationType.General_Delete),
                BackgroundColor = Stylesheet.ActionWarningColor,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = withDeleteBtn
            };
            m_DeleteButton.Clicked += DeleteButtonClick;
            // Puts the delete and close buttons side by side in one horizontal row under the OK
            // button.
            StackLayout btnLayout = new StackLayout
            {
                Padding = new Thickness(0, 10, 0, 10),
                Spacing = 15,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    m_DeleteButton,
                    popUp.CloseButton
                }
            };
            StackLayout dialogLayout = new StackLayout
            {
                Spacing = 10,
                Padding = 10,
                Children =
                {
                    m_InfoText,
                    m_InputEntry,
                    m_SaveButton,
                    new BoxView { HeightRequest = 5 },
                    btnLayout
                }
            };

            // Create content frame
            TELRIRIXTitleFrame contentFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Dialog_Notiz));
            contentFrame.AddLayout(dialogLayout);

            // Setup page content
            Content = new ContentView
            {
                Content = popUp.GetPopupBase(contentFrame)
            };
        }

        public void SetInfoText(string text)
        {
            m_InfoText.IsVisible = true;
            m_InfoText.Text      = text;
        }

        /// <summary>
        /// The red colour stays on the label, so a later SetInfoText call also shows its text in
        /// red.
        /// </summary>
        public void SetRedInfoText(string text)
        {
            m_InfoText.TextColor = Color.Red;
            m_InfoText.IsVisible = true;
            m_InfoText.Text      = text;
        }

        /// <summary>
        /// Besides switching the keyboard, this wires the entry's Completed event to PushText; each
        /// call adds one more handler, and until it is called the completion key does not submit.
        /// </summary>
        public void SetKeyBorad(Keyboard keyboard)
        {
            m_InputEntry.Keyboard = keyboard;
            m_InputEntry.Completed += (s, e) =>
            {
                this.PushText();
            };
        }

        public void SetShowDeleteButton()
        {
            m_DeleteButton.IsVisible = true;
        }

        public void SetTextMaxLength(int maxLen)
        {
            m_InputEntry.MaxLength = maxLen;
        }

        private void PushText()
        {
            // An entry of "  42 " is reported as "42"; a null entry text is reported as an empty
            // string.
            DoGetText?.Invoke((m_InputEntry.Text ?? string.Empty).Trim());
            // Go back
            Navigation.PopPopupAsync(true);
        }

        private void DeleteButtonClick(object sender, EventArgs args)
        {
            DoDeleteText?.Invoke();
            Navigation.PopPopupAsync();
        }

        protected override void OnAppearing()
        {
            // Focusing the entry as the page appears lets the user type without tapping the field
            // first.
            m_InputEntry.Focus();
            base.OnAppearing();
        }
    }
}
