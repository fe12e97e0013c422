/*
 * Entry in the app's label font. Its helpers trim the text, read null as empty, and parse it as a
 * double or int, passing 0 or defaultValue to the parser.
 */
using DorveRio.Common;
using Xamarin.Forms;

namespace DorveRio.Ui.Component {

    public class TELRIRIXEntry : Entry {

        public TELRIRIXEntry() {

          FontFamily = Fontsheet.GetFontFamily();
          FontSize = Fontsheet.GetFontSize(FontSizeType.Label);
        }

        public double GetDoubleValue() {
          return Utils.ParseDoubleString((Text ?? string.Empty).Trim(),0);
        }

        public int GetIntValue(int defaultValue = 0) {
          return Utils.ParseIntString((Text ?? string.Empty).Trim(), defaultValue);
        }
    }
}
