/*
 * Shows a read-only row with a fixed-width caption on the left and a bold value on the right, and
 * no tap handling. An explicit background color is used when one is given; otherwise the
 * background is white on Android and left unset elsewhere. Setters change the value, the widths,
 * the padding and the height.
 */
using DorveRio.Common;
using Xamarin.Forms;


namespace DorveRio.Ui.Component
{
    public class TELRIRIXTextLayout : StackLayout
    {
        /// <summary>
        /// Kept private, so callers reach it only through SetRightText and GetRightText.
        /// </summary>
        TELRIRIXLabel m_RightLabel;
        protected TELRIRIXLabel m_LeftLabel;

        public TELRIRIXTextLayout(string leftText, string rightText = "", Color? bgColor = null)
        {
            m_LeftLabel = new TELRIRIXLabel { Text = leftText, VerticalOptions = LayoutOptions.Center, WidthRequest = Fontsheet.DefaultLeftWidth };
            m_RightLabel = new TELRIRIXLabel { Text = rightText, TextColor = Color.Black, FontAttributes = FontAttributes.Bold, VerticalOptions = LayoutOptions.Center };

            // Sets left padding only, unlike the base right-button row, which also pads the right
            // side.
            Padding = new Thickness(15, 0, 0, 0);
            Orientation = StackOrientation.Horizontal;
            HeightRequest = Fontsheet.DefaultComponentHeight;

            Children.Add(m_LeftLabel);
            Children.Add(m_RightLabel);

            if (bgColor != null)
            {
                BackgroundColor = bgColor.Value;
            }
            else
            {
                // With no bgColor given on other platforms, BackgroundColor is not set here.
                if (CommonSettings.IsAndroid)
                {
                    BackgroundColor = Color.White;
                }
            }
        }

        public void SetRightText(string txtValue)
        {
            m_RightLabel.Text = txtValue;
        }

        /// <summary>
        /// On UWP, 20 is added to the width; for example, 100 gives 120 on UWP and 100 elsewhere.
        /// </summary>
        public void SetRightWidthRequest(int width)
        {
            if (CommonSettings.IsUWP)
            {
                m_RightLabel.WidthRequest = width + 20;
            }
            else
            {
                m_RightLabel.WidthRequest = width;
            }
        }

        public void SetLeftWidthRequest(int width)
        {
            m_LeftLabel.WidthRequest = width;
        }

        public void SetPaddingValue(double left, double top = 0, double right = 0, double bottom = 0)
        {
            Padding = new Thickness(left, top, right, bottom);
        }

        public string GetRightText()
        {
            return m_RightLabel.Text;
        }

        public void HideLeftText()
        {
            // Sets the left padding to 1 and the other sides to 0, replacing any padding set
            // earlier.
            SetPaddingValue(1, 0, 0, 0);
            m_LeftLabel.IsVisible = false;
        }

        /// <summary>
        /// Each call starts from the default height; unlike the base row's version, it does not set
        /// the caption's VerticalOptions.
        /// </summary>
        public void SetLayoutHeightAdd(int height)
        {
            HeightRequest = Fontsheet.DefaultComponentHeight + height;
            m_LeftLabel.HeightRequest = Fontsheet.DefaultComponentHeight + height;
            m_RightLabel.HeightRequest = Fontsheet.DefaultComponentHeight + height;
        }
    }
}
