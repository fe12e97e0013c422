using DorveRio.Common;
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
    public class TELRIRIXLabel : Label
    {
        #region constructor
        /// <summary>
        /// Empty or null text leaves Text unset. Title labels use the caption font size, small
        /// labels the little label size.
        /// </summary>
        public TELRIRIXLabel(string text = "", bool isBold = false, bool isTitel = false, bool isItalic = false, bool isSmall = false)
        {
            FontFamily = Fontsheet.GetFontFamily();

            if (isTitel)
                FontSize = Fontsheet.GetFontSize(FontSizeType.Caption);
            else if (isSmall)
                FontSize = Fontsheet.GetFontSize(FontSizeType.LittleLabel);
            else
                FontSize = Fontsheet.GetFontSize(FontSizeType.Label);

            if (isBold)
                FontAttributes = FontAttributes.Bold;

            if (isItalic)
                FontAttributes |= FontAttributes.Italic;

            if (!string.IsNullOrEmpty(text))
                Text = text;
        }
        #endregion
    }
}
