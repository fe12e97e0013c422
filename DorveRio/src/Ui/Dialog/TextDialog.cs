/*
 * Shows a popup with a title frame holding a body text label, a separator line and a close button
 * labelled with the General_Abrechen translation, all inside a scroll view. SetDialogText can
 * later replace the frame's content with new text.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Utilities;
using Xamarin.Forms;

namespace DorveRio.Ui.Dialog
{
    public class TextDialog : TELRIRIXPopupPage
    {
        private TELRIRIXTitleFrame m_TextFrame;

        public TextDialog(string title, string bodyText = "")
        {
            PopupProvider popUp = new PopupProvider();
            // The close button comes from the PopupProvider and is relabelled and recoloured here
            // before it goes into the layout, so the popup base and the layout use the same
            // button.
            popUp.CloseButton.SetButtonText(TranslationManager.GetTranslation(TranslationType.General_Abrechen));
            popUp.CloseButton.SetButtonColor(Stylesheet.ActionNormalColor);

            StackLayout dialogLayout = new StackLayout()
            {
                Spacing = 10,
                Padding = 10
            };
            dialogLayout.Children.Add(new TELRIRIXLabel(bodyText));
            dialogLayout.Children.Add(DataLayoutProvider.GetViewLineSeperator());
            dialogLayout.Children.Add(popUp.CloseButton);

            // The second argument is an empty string, so only the title is passed in and the body
            // text is added through the layout below.
            m_TextFrame = new TELRIRIXTitleFrame(title, "");
            m_TextFrame.AddLayout(dialogLayout);

            // Setup page content
            Content = new ScrollView()
            {
                Content = popUp.GetPopupBase(m_TextFrame)
            };
        }

        public void SetDialogText(string bodyText)
        {
            // Clearing first makes the new text replace the frame's earlier content instead of
            // being appended beneath it.
            m_TextFrame.ClearContent();
            m_TextFrame.AddLabelLine(bodyText);
        }
    }
}
