using DorveRio.Common;
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
    public class TELRIRIXLabel : Label
    {
        #region constructor
        /// <summary>
        /// Empty or null text leaves Text unset. Title labels use the caption font size.
        /// </summary>
        public TELRIRIXLabel(string text = "", bool isBold = false, bool isTitel = false)
        {
            FontFamily = Fontsheet.GetFontFamily();

            if (isTitel)
                FontSize = Fontsheet.GetFontSize(FontSizeType.Caption);
            else
                FontSize = Fontsheet.GetFontSize(FontSizeType.Label);

            if (isBold)
                FontAttributes = FontAttributes.Bold;

            if (!string.IsNullOrEmpty(text))
                Text = text;
        }
        #endregion
    }
}
