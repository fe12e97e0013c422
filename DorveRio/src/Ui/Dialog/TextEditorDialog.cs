/*
 * Shows a note popup with a multi-line editor prefilled from the constructor's text, an info line
 * that starts hidden, an OK button and a close button. Pressing OK passes the trimmed editor text
 * to the DoGetText callback and then pops the popup. Callers assign DoGetText after construction
 * and may call SetInfoText to reveal and fill the info label above the editor.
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
    public class TextEditorDialog : TELRIRIXPopupPage
    {
        private readonly TELRIRIXButton       m_SaveButton;
        private readonly TELRIRIXEditorLayout m_Editor;
        private readonly TELRIRIXLabel        m_InfoText;

        /// <summary>
        /// Receives the trimmed editor text when OK is pressed; when it is null the popup still
        /// closes, just without reporting anything.
        /// </summary>
        public Action<string> DoGetText;

        public TextEditorDialog(string text, int editorHeight = 0)
        {
            m_SaveButton = new TELRIRIXButton
            {
                Text = TranslationManager.GetTranslation(TranslationType.General_OK),
            };
            m_SaveButton.SetButtonColor(Stylesheet.ActionNormalColor);
            m_SaveButton.Clicked += (o, a) =>
            {
                OnSaveText();
            };

            m_Editor   = new TELRIRIXEditorLayout(string.Empty, editorHeight);
            m_InfoText = new TELRIRIXLabel("") { IsVisible = false };
            // Existing text is trimmed and followed by two line breaks; null or empty input gives
            // just the two line breaks. The Trim in OnSaveText strips them again, so " Call back "
            // left unchanged is reported as "Call back".
            if (!string.IsNullOrEmpty(text))
            {
                m_Editor.SetEditorText(text.Trim() + "\n\n");
            }
            else
            {
                m_Editor.SetEditorText("\n\n");
            }

            PopupProvider popUp = new PopupProvider();

            StackLayout dialogLayout = new StackLayout
            {
                Spacing = 10,
                Padding = 10,
                Children =
                {
                    m_InfoText,
                    m_Editor,
                    m_SaveButton,
                    popUp.CloseButton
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

        /// <summary>
        /// The info label is created hidden with empty text, so nothing shows above the editor
        /// until this is called.
        /// </summary>
        public void SetInfoText(string text)
        {
            m_InfoText.IsVisible = true;
            m_InfoText.Text      = text;
        }

        private void OnSaveText()
        {
            // Trim removes the trailing line breaks added in the constructor as well as any
            // whitespace the user typed at either end.
            DoGetText?.Invoke(m_Editor.GetEditorText().Trim());
            // Go back
            Navigation.PopPopupAsync(true);
        }
    }
}
