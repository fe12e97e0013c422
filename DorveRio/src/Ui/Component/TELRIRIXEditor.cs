/*
 * Multi-line editor with a white background, a keyboard with all flags enabled, and the app's
 * label font family and size.
 */
using DorveRio.Common;
using Xamarin.Forms;
using HtmlAgilityPack;

namespace DorveRio.Ui.Component {


    class TELRIRIXEditor : Editor {

        public TELRIRIXEditor() {
            BackgroundColor = Color.White;
            Keyboard = Keyboard.Create(KeyboardFlags.All);
            FontFamily = Fontsheet.GetFontFamily();
            FontSize = Fontsheet.GetFontSize(FontSizeType.Label);
        }
    }
}
