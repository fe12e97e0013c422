/*
 * Provides the base row used by the picker, list and time rows: a fixed-width caption on the left,
 * a bold black value label, and a trailing horizontal layout that holds an arrow image. Subclasses
 * read m_IsEnabled in their tap handlers to ignore taps, and SetToUnEnabled sets that flag and
 * hides the trailing layout together. The other methods adjust the text, visibility and size of
 * the parts.
 */
using DorveRio.Common;
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
    public class TELRIRIXRightButtonLayout : StackLayout
    {
        public StackLayout RightLayout;
        protected TELRIRIXLabel m_LeftLabel;
        protected TELRIRIXLabel m_RightLabel;

        /// <summary>
        /// Starts as true and changes only through SetToUnEnabled.
        /// </summary>
        protected bool m_IsEnabled = true;

        public TELRIRIXRightButtonLayout(string leftText, string rightText = "", bool withRightLayout = true)
        {
            m_LeftLabel = new TELRIRIXLabel { Text = leftText, VerticalOptions = LayoutOptions.Center, WidthRequest = Fontsheet.DefaultLeftWidth };
            m_RightLabel = new TELRIRIXLabel { Text = rightText, TextColor = Color.Black, FontAttributes = FontAttributes.Bold, VerticalOptions = LayoutOptions.Center };

            // EndAndExpand pushes the image layout to the far end of the horizontal row.
            RightLayout = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Spacing = 10,
                Children = {
                    new Image()
                    {
                        Source = ImageSource.FromFile("control_next_color.png"),
                        HeightRequest = Fontsheet.DefaultImgWidth,
                        WidthRequest = Fontsheet.DefaultImgWidth
                    },
                }
            };

            // With withRightLayout false, the image is hidden but the row and both labels still
            // show.
            RightLayout.IsVisible = withRightLayout;

            // Sets padding of 15 on the left and 12 on the right, with none at the top or bottom.
            Padding = new Thickness(15, 0, 12, 0);
            Orientation = StackOrientation.Horizontal;
            HeightRequest = Fontsheet.DefaultComponentHeight;

            Children.Add(m_LeftLabel);
            Children.Add(m_RightLabel);
            Children.Add(RightLayout);

            BackgroundColor = Color.White;
        }

        public void SetRightLabelText(string txt)
        {
            m_RightLabel.Text = txt;
        }

        public string GetRightLabelText()
        {
            return m_RightLabel.Text;
        }

        public string GetLeftLabelText()
        {
            return m_LeftLabel.Text;
        }

        public void SetRightLayoutInVisible()
        {
            RightLayout.IsVisible = false;
        }

        public void SetLayoutInVisible()
        {
            IsVisible = false;
        }

        public void HideRightLabel()
        {
            m_RightLabel.IsVisible = false;
        }

        /// <summary>
        /// The default arguments disable the row, and passing true enables it and shows the
        /// trailing layout again. The label color does not depend on isEnable, and each call resets
        /// it to gray or black. For example, SetToUnEnabled() disables the row, hides the image and
        /// leaves the caption black.
        /// </summary>
        public void SetToUnEnabled(bool isEnable = false, bool withGrayLabelColor = false)
        {
            m_IsEnabled = isEnable;
            RightLayout.IsVisible = isEnable;

            if (withGrayLabelColor)
            {
                m_LeftLabel.TextColor = Color.Gray;
            }
            else
            {
                m_LeftLabel.TextColor = Color.Black;
            }
        }

        /// <summary>
        /// Each call starts from the default height, so repeated calls do not add up, and a
        /// negative value shrinks the row.
        /// </summary>
        public void SetLayoutHeightAdd(int height)
        {
            HeightRequest = Fontsheet.DefaultComponentHeight + height;
            m_LeftLabel.HeightRequest = Fontsheet.DefaultComponentHeight + height;
            m_RightLabel.HeightRequest = Fontsheet.DefaultComponentHeight + height;
            m_LeftLabel.VerticalOptions = LayoutOptions.Center;
        }

        public void SetLeftLabelInvisible()
        {
            m_LeftLabel.IsVisible = false;
        }

        public void SetLeftWidthRequest(int width)
        {
            m_LeftLabel.WidthRequest = width;
        }

        public void SetRightLabelTextItalic()
        {
            // This replaces Bold, so the right label is no longer bold.
            m_RightLabel.FontAttributes = FontAttributes.Italic;
        }
    }
}
