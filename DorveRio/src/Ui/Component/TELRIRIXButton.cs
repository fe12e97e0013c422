using Xamarin.Forms;
using DorveRio.Common;

namespace DorveRio.Ui.Component
{
    /// <summary>
    /// Button with the app's default font, size and colours; callers can override these afterwards.
    /// </summary>
    public class TELRIRIXButton : Button
    {
        public TELRIRIXButton()
        {
            BackgroundColor = Color.LightGray;
            TextColor = Color.Black;
            FontFamily = Fontsheet.GetFontFamily();
            FontSize = Fontsheet.GetFontSize(FontSizeType.Label);
        }

        public void SetButtonText(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Without a text colour the text turns white, as on every action-coloured button.
        /// </summary>
        public void SetButtonColor(Color backcolor, Color? textcolor = null)
        {
            BackgroundColor = backcolor;
            TextColor = textcolor ?? Color.White;
        }
    }
}
