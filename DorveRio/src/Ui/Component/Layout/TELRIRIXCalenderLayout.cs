/*
 * Base layout row that shows a date as its right-hand text and lets the user change it through a
 * calendar popup. The selected date lives in m_SelectedDate. The constructor, the popup callback
 * and SetDateTimeText each write it and then call UpdateRightLabelText, so the label follows the
 * field. A tap on the row opens CalendarDialog unless the base's m_IsEnabled is false.
 */
namespace DorveRio.Ui.Component.Layout
{
    using global::DorveRio.BaseObjects.Translation;
    using global::DorveRio.Common;
    using global::DorveRio.Ui.Dialog;
    using Rg.Plugins.Popup.Extensions;
    using System;
    using System.Threading.Tasks;
    using Xamarin.Forms;

    public class TELRIRIXCalenderLayout : TELRIRIXRightButtonLayout
    {
        private DateTime m_SelectedDate;

        public TELRIRIXCalenderLayout(string leftText, string rightText, bool withRightLayout = true)
            : base(leftText, rightText, withRightLayout)
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += ShowCalendarDialog;
            GestureRecognizers.Add(tap);
            // Starts from the current local time, so the label shows today's date before any
            // choice is made.
            this.m_SelectedDate = DateTime.Now;
            this.UpdateRightLabelText();
        }

        protected async void ShowCalendarDialog(object sender, EventArgs e)
        {
            if (!m_IsEnabled)
                return;
            // The object returned by UserDialogs.Loading is disposed when the using block ends,
            // which is after the popup has been pushed.
            using (UserDialogs.Loading(TranslationType.Loading))
            {
                await Task.Delay(100);
                var dialog = new CalendarDialog(m_SelectedDate.ToLocalTime());
                await this.Navigation.PushPopupAsync(dialog);
                // The callback is attached only after the push completes; the dialog calls it
                // later with the picked date.
                dialog.DoGetDate = delegate (DateTime? date)
                                {
                                    this.m_SelectedDate = date.Value;
                                    this.UpdateRightLabelText();
                                };
            }
        }

        public void SetDateTimeText(DateTime date)
        {
            this.m_SelectedDate = date;
            this.UpdateRightLabelText();
        }

        protected void UpdateRightLabelText()
        {
            SetRightLabelText(this.m_SelectedDate.ToDateFormat());
        }
    }
}
