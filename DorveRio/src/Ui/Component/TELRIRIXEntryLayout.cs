/*
 * A horizontal row made of a fixed-width caption, a bold text entry that fills the rest, and an
 * optional narrow trailing label. Edits to the entry are forwarded through OnRightEntryChanged,
 * and the keyboard's completion through OnEntryActionComplet. The remaining methods adjust widths,
 * padding, keyboard, length limit and visibility, or read the entry's text and numeric values.
 */
using DorveRio.Common;
using Xamarin.Forms;
using System.ComponentModel;
using System;

namespace DorveRio.Ui.Component {
    public class TELRIRIXEntryLayout : StackLayout {
        protected TELRIRIXLabel m_LeftLabel;
        protected TELRIRIXEntry m_RightEntry;
        public Action<string> OnRightEntryChanged;
        public Action OnEntryActionComplet;

        private double Quantity { get; set; }

        public TELRIRIXEntryLayout(string leftText, Keyboard keyBoard, string rightText = "", string extraLabelText = "") {
            m_LeftLabel = new TELRIRIXLabel("") {
                Text = leftText,
                VerticalOptions = LayoutOptions.Center,
                FontSize = Fontsheet.GetFontSize(FontSizeType.Label),
                FontFamily = Fontsheet.GetFontFamily(),
                WidthRequest = Fontsheet.DefaultLeftWidth
            };

            m_RightEntry = new TELRIRIXEntry() {
                Text = rightText,
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontFamily = Fontsheet.GetFontFamily(),
                FontSize = Fontsheet.GetFontSize(FontSizeType.Label),
            };

            m_RightEntry.Keyboard = keyBoard;
            // PropertyChanged fires for every bindable property, so the handler below filters it
            // down to Text.
            m_RightEntry.PropertyChanged += RightEntryHasChanged;
            m_RightEntry.Completed += RightEntryComplet;

            this.Padding = new Thickness(15, 0, 12, 0);
            this.Orientation = StackOrientation.Horizontal;
            this.HeightRequest = Fontsheet.DefaultComponentHeight;
            this.Children.Add(m_LeftLabel);
            this.Children.Add(m_RightEntry);

            // The trailing label is added only when extraLabelText is non-empty, and it takes 20
            // units after the entry.
            if (!string.IsNullOrEmpty(extraLabelText)) {
                var extraLabel = new TELRIRIXLabel("") {
                    Text = extraLabelText,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 20
                };
                this.Children.Add(extraLabel);
            }

            // Only Android gets an explicit white background.
            if (CommonSettings.IsAndroid) {
                BackgroundColor = Color.White;
            }
        }

        private void RightEntryComplet(Object sender, EventArgs e) {
            if (OnEntryActionComplet != null) {
                OnEntryActionComplet();
            }
        }

        /// <summary>
        /// Fires on every text change, including ones made through SetTextValue, and passes the
        /// entry's current text rather than a value taken from the event.
        /// </summary>
        private void RightEntryHasChanged(object sender, PropertyChangedEventArgs pe) {
            if (OnRightEntryChanged != null && pe.PropertyName == "Text") {
                OnRightEntryChanged(m_RightEntry.Text);
            }
        }

        public void SetKeyBorad(Keyboard keyBoard) {
            m_RightEntry.Keyboard = keyBoard;
        }

        public void SetLayoutInVisible() {
            this.IsVisible = false;
        }

        /// <summary>
        /// The default argument disables the entry; only the entry is affected, while the caption
        /// and row stay enabled.
        /// </summary>
        public void SetEntryEnable(bool isEnabled = false) {
            m_RightEntry.IsEnabled = isEnabled;
        }

        public void SetTextValue(string text) {
            m_RightEntry.Text = text;
        }

        public void SetTextMaxLength(int maxLen) {
            m_RightEntry.MaxLength = maxLen;
        }

        public double GetDoubleValue() {
            return m_RightEntry.GetDoubleValue();
        }

        /// <summary>
        /// defaultValue is handed on to the entry's own conversion.
        /// </summary>
        public int GetIntValue(int defaultValue = 0) {
            return m_RightEntry.GetIntValue(defaultValue);
        }

        public string GetTextValue() {
            return m_RightEntry.Text;
        }

        public string GetLeftLabelCaption() {
            return m_LeftLabel.Text;
        }

        public void SetFocus() {
            m_RightEntry.Focus();
        }

        public void SetRightWidthRequest(int width) {
            m_RightEntry.WidthRequest = width;
        }

        public void SetLeftWidthRequest(int width) {
            m_LeftLabel.WidthRequest = width;
        }

        public void SetPaddingValue(double left, double top = 0, double right = 0, double bottom = 0) {
            this.Padding = new Thickness(left, top, right, bottom);
        }

        /// <summary>
        /// Hides the caption and sets the padding to 1 on the left and 0 elsewhere, so the entry
        /// can take the row; on iOS the entry also gets a 60-unit width request while still
        /// filling.
        /// </summary>
        public void HideLeftText() {
            SetPaddingValue(1);
            m_LeftLabel.IsVisible = false;

            if (CommonSettings.IsIOS) {
                m_RightEntry.WidthRequest = 60;
                m_RightEntry.HorizontalOptions = LayoutOptions.FillAndExpand;
            }
        }

        /// <summary>
        /// Sets a narrow entry width per platform: 40 on Android and 60 on iOS, and leaves it
        /// unchanged on any other platform.
        /// </summary>
        public void SetZipCodeWith() {
            if (CommonSettings.IsAndroid)
                m_RightEntry.WidthRequest = 40;
            else if (CommonSettings.IsIOS)
                m_RightEntry.WidthRequest = 60;
        }
    }
}
