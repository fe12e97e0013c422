/*
 * Shows a caption and a time of day on the right. Tapping opens a TimeDialog popup under a loading
 * indicator, and the chosen hour and minute are stored, shown in the label and reported through
 * OnRightLabelChanged. The time is kept in m_Time and passed through TrimSeconds before it is
 * shown or returned.
 */
using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Ui.Dialog;
using Calnotor.Common;
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
	public class TELRIRIXTimePickerLayout : TELRIRIXRightButtonLayout
	{
		TimeSpan m_Time;
		public Action<object, TimeSpan> OnRightLabelChanged;
		public TELRIRIXTimePickerLayout(string leftText, string rightText, bool withRightLayout = true)
			: base(leftText, rightText, withRightLayout)
		{
			// Starts at the current time, so the label shows it at first.
			m_Time = DateTime.Now.TimeOfDay;

			TapGestureRecognizer showPickerGesture = new TapGestureRecognizer();
			showPickerGesture.Tapped += ShowTimePicker;
			GestureRecognizers.Add(showPickerGesture);

			UpdateRightLabelText();
		}

        public void SetTimePickerText(TimeSpan tTime)
		{
			m_Time = tTime.TrimSeconds();
			UpdateRightLabelText();
		}

		/// <summary>
		/// The label becomes empty, but the stored time is reset to now, so the getters still
		/// return the current time.
		/// </summary>
		public void SetEmptyText()
		{
			m_Time = DateTime.Now.TimeOfDay.TrimSeconds();
			SetRightLabelText(string.Empty);
		}

		protected async void ShowTimePicker(object sender, EventArgs e)
		{
			if (!m_IsEnabled)
			{
				return;
			}
            using (UserDialogs.Loading(TranslationType.MsgPleaseWait))
			{
				// Waits 100 ms inside the loading scope before building the dialog.
				await Task.Delay(100);

				// The dialog is given the current label text.
				var dialog = new TimeDialog(GetRightLabelText(), "");

				await Navigation.PushPopupAsync(dialog);

				// The callback is assigned after the popup is pushed, and it builds the time with
				// zero seconds; for example, hour 9 and minute 5 give 09:05:00.
				dialog.DoGetTime = ((int hour, int min) =>
								{
									m_Time = new TimeSpan(hour, min, 0);
									UpdateRightLabelText();
									if (OnRightLabelChanged != null)
									{
										OnRightLabelChanged(this, m_Time);
									}
								});
			}
		}

		protected void UpdateRightLabelText()
		{
			m_Time = m_Time.TrimSeconds();
            SetRightLabelText(Utils.FormatSeconds((int)m_Time.FullSeconds()));
		}

		/// <summary>
		/// The trimmed time is stored back before it is converted, so later reads see the same
		/// value.
		/// </summary>
		public int GetSelectedTime()
		{
			m_Time = m_Time.TrimSeconds();
            return (int)m_Time.FullSeconds();
		}

		public TimeSpan GetSelectedTimeSpan()
		{
			m_Time = m_Time.TrimSeconds();
			return m_Time;
		}
	}
}
