/*
 * Check box made of an image and a label laid out in a row, with the image left of the label by
 * default. A tap anywhere on the row flips IsChecked and swaps between the checked and unchecked
 * image. The label can also carry an object in its BindingContext for callers to read back.
 */
using DorveRio.Common;
using Xamarin.Forms;

namespace DorveRio.Ui.Component {

    public class TELRIRIXCheckBox : StackLayout {
        private Image m_Image;
        private TELRIRIXLabel m_Label;

        /// <summary>
        /// Public field: writing it directly does not change the image; only SetImageSource does
        /// that.
        /// </summary>
        public bool IsChecked;

        public TELRIRIXCheckBox(string text, bool isChecked = false,
          bool isTextRight = true, System.Nullable<Color> textColor = null) {

          m_Image = new Image() {
            VerticalOptions = LayoutOptions.Center,
            HeightRequest = Fontsheet.DefaultImgWidth,
            WidthRequest = Fontsheet.DefaultImgWidth
          };

          m_Label = new TELRIRIXLabel(text){
            VerticalOptions = LayoutOptions.Center,
          };

          if (textColor != null) {
            m_Label.TextColor = (Color)textColor;
          }

          IsChecked = isChecked;
          if (!IsChecked) {
              m_Image.Source = ImageSource.FromFile("control_uncheck.png");
          }
          else {
              m_Image.Source = ImageSource.FromFile("control_check.png");
          }

          TapGestureRecognizer tapImage = new TapGestureRecognizer();
          tapImage.Tapped += this.SetImageSource;

          GestureRecognizers.Add(tapImage);
          Orientation = StackOrientation.Horizontal;
          HeightRequest = Fontsheet.DefaultComponentHeight;

          if (isTextRight) {
            Children.Add(m_Image);
            Children.Add(m_Label);
          }
          else {
            Children.Add(m_Label);
            Children.Add(m_Image);
          }
        }

        private void SetImageSource(object sender, System.EventArgs args) {

          if (IsChecked) {
              IsChecked = false;
              m_Image.Source = ImageSource.FromFile("control_uncheck.png");
          }
          else {
              IsChecked = true;
              m_Image.Source = ImageSource.FromFile("control_check.png");
          }
        }

        /// <summary>
        /// Toggles rather than sets: calling it on a checked box unchecks it, so callers test
        /// IsChecked first.
        /// </summary>
        public void SetChecked() {
            SetImageSource(null, null);
        }

        public void SetTextColor(Color color) {
          m_Label.TextColor = color;
        }

        public void SetTextToBold() {
          m_Label.FontAttributes = FontAttributes.Bold;
        }

        /// <summary>
        /// textObj goes into the label's BindingContext, which GetCheckBoxObject returns; the
        /// default null clears it.
        /// </summary>
        public void ChangeLabelText(string text, object textObj = null) {
          if (m_Label != null) {
            m_Label.Text = text;
            m_Label.BindingContext = textObj;
          }
        }

        public string GetCheckBoxText() {
          return m_Label.Text;
        }

        public object GetCheckBoxObject() {
          return m_Label.BindingContext;
        }

        /// <summary>
        /// A left value of 0 is replaced by 10, so zero horizontal padding cannot be requested.
        /// Left applies to both sides, and top applies to top and bottom.
        /// </summary>
        public void SetPadding(double left = 0, double top = 0) {
          if (left==0) {
            left = 10;
          }
          Padding = new Thickness(left, top);
        }
    }
}
