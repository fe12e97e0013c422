/*
 * A labelled row whose right-hand text shows a chosen date and opens a calendar popup when tapped.
 * The date lives in m_SelectedDate, which starts at the current time. Every change to it, whether
 * from the popup or from SetDatePickerText, is followed by UpdateRightLabelText so that the label
 * matches.
 */
using System;
using System.Threading.Tasks;
using DorveRio.BaseObjects;
using DorveRio.Common;
using DorveRio.BaseObjects.Translation;
using DorveRio.Ui.Dialog;
using Xamarin.Forms;
using Calnotor;
using Rg.Plugins.Popup.Extensions;

namespace DorveRio.Ui.Component {
    public class TELRIRIXDatePickerLayout : TELRIRIXRightButtonLayout {        
        private DateTime m_SelectedDate;
        public Action<DateTime> OnDateChange;

        public TELRIRIXDatePickerLayout(string leftText, string rightText = "", bool withRightLayout = true) : base(leftText, rightText, withRightLayout) {
            m_SelectedDate = DateTime.Now;

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += ShowDatePicker;
            this.GestureRecognizers.Add(tapGestureRecognizer);
            this.UpdateRightLabelText();
        }

        void m_Picker_DateSelected(object sender, DateChangedEventArgs de) {
            UpdateRightLabelText();
        }

        public void SetDatePickerText(DateTime dDate) {
            m_SelectedDate = dDate;
            UpdateRightLabelText();
        }

        protected async void ShowDatePicker(object sender, EventArgs e) {
            // m_IsEnabled comes from the base layout; while it is false, taps do nothing.
            if (!m_IsEnabled) {
                return;
            }

            // The loading indicator covers only the short delay and the pushing of the popup; it
            // is disposed once PushPopupAsync returns, not when the user picks a date.
            using (UserDialogs.Loading(TranslationType.MSG_PLEASE_WAIT)) {
                await Task.Delay(100);

                var dialog = new CalendarDialog(m_SelectedDate.ToLocalTime(), false);
                await Navigation.PushPopupAsync(dialog);

                // Only a date picked in the dialog raises OnDateChange; SetDatePickerText updates
                // the label silently.
                dialog.DoGetDate = (date) => {
                    m_SelectedDate = date.Value;
                    UpdateRightLabelText();

                    if (OnDateChange != null) {
                        OnDateChange(m_SelectedDate);
                    }
                };
            }
        }

        protected void UpdateRightLabelText() {
            SetRightLabelText(m_SelectedDate.ToDateFormat());
        }

        public DateTime GetSelectedDate() {
            return m_SelectedDate;
        }

        /// <summary>
        /// Returns the stored date passed through TrimMinuteSeconds, whereas GetSelectedDate
        /// returns it untouched.
        /// </summary>
        public DateTime GetSelectedDateTim() {
            return m_SelectedDate.TrimMinuteSeconds();
        }
    }
}
