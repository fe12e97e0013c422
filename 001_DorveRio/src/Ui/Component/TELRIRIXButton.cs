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

        public void SetButtonColor(Color backcolor, Color textcolor)
        {
            BackgroundColor = backcolor;
            TextColor = textcolor;
        }
    }
}
