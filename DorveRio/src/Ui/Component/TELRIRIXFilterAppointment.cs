/*
 * Header filter for appointment lists with a date label and three check boxes, all checked from
 * the start. Callers add the parts they want through AddImage and AddCheckBox, which place them in
 * the base frame's m_Layout. GetAppointmentFilter then reads the three box states and the date
 * stored on the label into an AppointmentFilterContext.
 */
using DorveRio.Repositories;
using DorveRio.Common;
using DorveRio.Do;
using Xamarin.Forms;
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Ui.Component {
    public class TELRIRIXFilterAppointment : TELRIRIXFilterFrame {
        /// <summary>
        /// Date label shared between AddImage and ChangeLabelText; its BindingContext holds the
        /// filter date that GetLabelObject reads.
        /// </summary>
        private TELRIRIXLabel m_Label;
        private TELRIRIXCheckBox m_MineBox;
        private TELRIRIXCheckBox m_CIncidentBox;
        private TELRIRIXCheckBox m_UndoneBox;

        public TELRIRIXFilterAppointment(bool isVisible) : base(isVisible) {

            m_MineBox = new TELRIRIXCheckBox("", true);
            m_CIncidentBox = new TELRIRIXCheckBox("", true);
            m_UndoneBox = new TELRIRIXCheckBox("", true);

            // SetPadding turns a left value of 0 into 10, so these boxes get 10 on the left and
            // right and nothing above or below.
            m_MineBox.SetPadding(0,0);
            m_CIncidentBox.SetPadding(0,0);
            m_UndoneBox.SetPadding(0,0);

            m_MineBox.SetTextColor(Color.White);
            m_CIncidentBox.SetTextColor(Color.White);
            m_UndoneBox.SetTextColor(Color.White);

            m_Label = new TELRIRIXLabel(""){
              TextColor = Color.White,
              VerticalOptions = LayoutOptions.Center,
            };

            BackgroundColor = Stylesheet.HeaderBackColor;
        }

        public override StackLayout AddImage(FilterState state, string labelText = "") {
          // FilterState.All is built by the base frame. Every other state gets an image and a
          // label in a horizontal row that is added to m_Layout.
          if (state == FilterState.All) {
            return GetAllStackLayout(labelText);
          }
          else {
            var image = new Image() {
              HeightRequest = Fontsheet.DefaultImgHeight,
              WidthRequest = Fontsheet.DefaultImgWidth,
              HorizontalOptions = LayoutOptions.EndAndExpand
            };
            var label = new TELRIRIXLabel(labelText){
              TextColor = Color.White,
              VerticalOptions = LayoutOptions.Center,
            };

            // The date row uses the shared m_Label instead of the new label and starts on today's
            // date with the daily orders text. Other states keep an image with no source.
            if (state == FilterState.DateFilter) {
              image.Source = ImageSource.FromFile("calendar_day.png");
              ChangeLabelText(TranslationManager.GetTranslation(TranslationType.Daily_Orders), System.DateTime.Today);
              label = m_Label;
            }

            var stackLayout = new StackLayout() {
              Orientation = StackOrientation.Horizontal,
              HeightRequest = Fontsheet.DefaultComponentHeight,
              Spacing = 5,
              Children = {
          image, label
              }
            };

            m_Layout.Children.Add(stackLayout);
            return stackLayout;
          }
        }

        /// <summary>
        /// Only labels and appends the matching box; isChecked is ignored, so the boxes keep their
        /// checked starting state. Any other state adds nothing and returns null.
        /// </summary>
        public override StackLayout AddCheckBox(FilterState state, string labelText, bool isChecked = false) {

          if (state == FilterState.UserFilter) {
            m_MineBox.ChangeLabelText(labelText, null);
            m_Layout.Children.Add(m_MineBox);
            return m_MineBox;
          }
          else if (state == FilterState.CIncidentOnly) {
            m_CIncidentBox.ChangeLabelText(labelText, null);
            m_Layout.Children.Add(m_CIncidentBox);
            return m_CIncidentBox;
          }
          else if (state == FilterState.UndoneFilter) {
            m_UndoneBox.ChangeLabelText(labelText, null);
            m_Layout.Children.Add(m_UndoneBox);
            return m_UndoneBox;
          }
          return null;
        }

        /// <summary>
        /// A named state clears only that box, while null or any other state clears all three. Each
        /// box is toggled only when it is checked, because SetChecked flips it.
        /// </summary>
        public override void SetBoxUnChecked(FilterState? state) {
          if (state == FilterState.UserFilter) {
            if (m_MineBox.IsChecked) {
              m_MineBox.SetChecked();
            }
          }
          else if (state == FilterState.CIncidentOnly) {
            if (m_CIncidentBox.IsChecked) {
              m_CIncidentBox.SetChecked();
            }
          }
          else if (state == FilterState.UndoneFilter) {
            if (m_UndoneBox.IsChecked) {
              m_UndoneBox.SetChecked();
            }
          }
          else {
            if (m_MineBox.IsChecked) {
              m_MineBox.SetChecked();
            }
            if (m_CIncidentBox.IsChecked) {
              m_CIncidentBox.SetChecked();
            }
            if (m_UndoneBox.IsChecked) {
              m_UndoneBox.SetChecked();
            }
          }
        }

        public override bool GetChecked(FilterState state) {

          if (state == FilterState.UserFilter) {
            return m_MineBox.IsChecked;
          }
          else if (state == FilterState.CIncidentOnly) {
            return m_CIncidentBox.IsChecked;
          }
          else if (state == FilterState.UndoneFilter) {
            return m_UndoneBox.IsChecked;
          }
          return false;
        }

        /// <summary>
        /// Returns the date stored by ChangeLabelText, or null if none is stored. The base result
        /// is discarded, and a BindingContext that is not a DateTime makes the cast throw.
        /// </summary>
        public override System.DateTime? GetLabelObject() {
          base.GetLabelObject();
          if (m_Label.BindingContext != null) {
            System.DateTime temp = (System.DateTime)m_Label.BindingContext;
            return temp;
          }
          return null;
        }

        public override void ChangeLabelText(string text, object textObj) {
          m_Label.Text = text;
          m_Label.BindingContext = textObj;
        }

        /// <summary>
        /// Copies the current box states and date, so later taps do not change the returned
        /// context.
        /// </summary>
        public AppointmentFilterContext GetAppointmentFilter() {

          var filterObj = new AppointmentFilterContext();
          filterObj.WithLoggedUser = GetChecked(FilterState.UserFilter);
          filterObj.WithCIncidentOnly = GetChecked(FilterState.CIncidentOnly);
          filterObj.IsUndone = GetChecked(FilterState.UndoneFilter);
          filterObj.FilterDate = GetLabelObject();

          return filterObj;
        }
    }
}
