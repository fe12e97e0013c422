/*
 * A tappable row that pairs a fixed-width caption with a checkbox image and keeps a boolean in
 * step with that image. The row starts unchecked. A tap anywhere on it flips the state, swaps the
 * image and then raises OnBoxClicked. SetCheckedValue sets the state and image from code without
 * raising the callback.
 */
using System;
using DorveRio.BaseObjects;
using DorveRio.Common;
using Xamarin.Forms;

namespace DorveRio.Ui.Component {
    public class TELRIRIXCheckBoxLayout : StackLayout {
        protected TELRIRIXLabel m_LeftLabel;
        protected Image m_Image;
        /// <summary>
        /// Public field: writing it directly does not change the image, so code that must keep the
        /// picture in step should go through SetCheckedValue.
        /// </summary>
        public bool IsChecked;

        /// <summary>
        /// Field initializers run before the constructor body, so the caption built below picks up
        /// this default width; SetLeftLabelWidth can change it later.
        /// </summary>
        private int m_RequestLeftWidth = Fontsheet.DefaultLeftWidth;
        private int m_RequestHeight = Fontsheet.DefaultComponentHeight;

        public Action OnBoxClicked;

        public TELRIRIXCheckBoxLayout(string leftText, Color? bgColor = null) {
            m_LeftLabel = new TELRIRIXLabel("") {
                Text = leftText,
                VerticalOptions = LayoutOptions.Center,
                FontSize = Fontsheet.GetFontSize(FontSizeType.Label),
                FontFamily = Fontsheet.GetFontFamily(),
                WidthRequest = m_RequestLeftWidth
            };

            m_Image = new Image {
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = Fontsheet.DefaultImgWidth,
                WidthRequest = Fontsheet.DefaultImgWidth
            };

            m_Image.Source = ImageSource.FromFile("control_uncheck.png");
            IsChecked = false;

            // The recognizer sits on the whole row, not just the image, so tapping the caption
            // also toggles the box.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += SetImageSource;
            this.GestureRecognizers.Add(tapGestureRecognizer);

            this.Padding = new Thickness(15, 0, 12, 0);
            this.Orientation = StackOrientation.Horizontal;
            this.HeightRequest = m_RequestHeight;
            this.Children.Add(m_LeftLabel);
            this.Children.Add(m_Image);

            Color bg = Color.White;
            if (bgColor != null) {
                bg = (Color)bgColor;
            }

            BackgroundColor = bg;
        }

        /// <summary>
        /// Flips IsChecked and the image together, then notifies listeners, so the callback already
        /// sees the new state; for example, an unchecked box is checked before OnBoxClicked runs.
        /// </summary>
        void SetImageSource(object sender, EventArgs args) {
            if (IsChecked) {
                IsChecked = false;
                m_Image.Source = ImageSource.FromFile("control_uncheck.png");
            } else {
                IsChecked = true;
                m_Image.Source = ImageSource.FromFile("control_check.png");
            }

            if (OnBoxClicked != null) {
                OnBoxClicked?.Invoke();
            }
        }

        public void SetCheckedValue(bool isChecked) {
            IsChecked = isChecked;
            if (IsChecked) {
                m_Image.Source = ImageSource.FromFile("control_check.png");
            } else {
                m_Image.Source = ImageSource.FromFile("control_uncheck.png");
            }
        }

        /// <summary>
        /// Called with no arguments it disables both the image and the row, so taps stop toggling;
        /// passing true re-enables them. The caption turns gray only when withGrayLabelColor is
        /// true; otherwise it is reset to black.
        /// </summary>
        public void SetToUnEnabled(bool isEnable = false, bool withGrayLabelColor = false) {
            m_Image.IsEnabled = isEnable;
            this.IsEnabled = isEnable;

            if (withGrayLabelColor) {
                m_LeftLabel.TextColor = Color.Gray;
            } else {
                m_LeftLabel.TextColor = Color.Black;
            }
        }

        public void SetLeftLabelWidth(int width) {
            m_LeftLabel.WidthRequest = width;   
        }
        /// <summary>
        /// StartAndExpand pushes the row to the left edge, EndAndExpand to the right.
        /// </summary>
        public void SetHorizontalPosition(bool isLeft = true) {
            if(isLeft) {
                this.HorizontalOptions = LayoutOptions.StartAndExpand;
            } else {
                this.HorizontalOptions = LayoutOptions.EndAndExpand;
            }
        }
    }
}
