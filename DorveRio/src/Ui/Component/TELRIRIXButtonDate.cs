/*
 * Lets a button pick a date through a hidden DatePicker. On the first click the picker is added to
 * the nearest ancestor container, and every click refocuses it to open the native dialog. A Date
 * change only sets a flag; when the picker loses focus with that flag set, the button text becomes
 * the date as dd.MM.yyyy and HasSelected fires. Closing the dialog without changing the date
 * leaves the text as it was.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
    public class TELRIRIXButtonDate : TELRIRIXButton
    {
        protected DatePicker m_DatePicker;
        IViewContainer<View> m_ParentLayout;
        string m_DefaultText;

        public Action HasSelected;

        public TELRIRIXButtonDate() : base()
        {
            m_DatePicker = new DatePicker()
            {
                IsVisible = false,
                Date = DateTime.Now,
                Format = CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern
            };

            m_DefaultText = string.Empty;

            m_DatePicker.Unfocused += this.m_Button_Unfocused;
            m_DatePicker.PropertyChanged += this.m_DatePickerChange;

            this.Clicked += this.ShowDate;
        }

        /// <summary>
        /// Walks up the Parent chain until it reaches an element that can hold child views, and
        /// returns null once the chain ends.
        /// </summary>
        private IViewContainer<View> GetParentLayout(VisualElement vParentView)
        {
            var tempView = vParentView as IViewContainer<View>;

            if (vParentView == null) return null;

            if (tempView != null)
                return tempView;

            return GetParentLayout((VisualElement)vParentView.Parent);
        }

        void ShowDate(object sender, EventArgs args)
        {
            // The picker is added only once; if no container ancestor exists, the click throws
            // InvalidOperationException.
            if (m_ParentLayout == null)
            {
                m_ParentLayout = GetParentLayout((VisualElement)Parent);
                if (m_ParentLayout != null)
                    m_ParentLayout.Children.Add(m_DatePicker);
                else
                    throw new InvalidOperationException("DatePickerButton - Fehler");
            }

            //erzwingt, dass das DatePickerinput auch beim zweiten mal ausgelöst wird
            Device.BeginInvokeOnMainThread(() =>
            {
                // Unfocusing before Focus lets a second click open the dialog again even if the
                // picker still counts as focused.
                if (m_DatePicker.IsFocused)
                    m_DatePicker.Unfocus();
                m_DatePicker.Focus();
            });
        }

        public void ResetButtonText()
        {
            m_DatePicker.Date = DateTime.Now;
            // Clears a pending change so the next close without a new date does not overwrite the
            // default text.
            m_Unfocused_Called = false;
            this.Text = m_DefaultText;
        }

        public void SetButtonDefaultText(string text)
        {
            Text = text;
            m_DefaultText = text;
        }

        /// <summary>
        /// True between a Date change and the next loss of focus; it is what separates a real
        /// selection from a cancelled dialog.
        /// </summary>
        bool m_Unfocused_Called;
        protected void m_Button_Unfocused(object sender, FocusEventArgs pe)
        {
            if (!pe.IsFocused)
            {
                if (m_Unfocused_Called)
                {
                    UpdateRightLabelText();
                    m_Unfocused_Called = false;
                }
            }
        }

        protected void m_DatePickerChange(object sender, System.ComponentModel.PropertyChangedEventArgs pe)
        {
            if (pe.PropertyName == nameof(DatePicker.Date))
                m_Unfocused_Called = true;
        }

        protected void UpdateRightLabelText()
        {
            // Uses a fixed dd.MM.yyyy format, not the culture's ShortDatePattern that the picker
            // itself shows.
            SetButtonText(m_DatePicker.Date.ToString("dd'.'MM'.'yyyy"));

            if (HasSelected != null) HasSelected();
        }

        public DateTime GetSelectedDate()
        {
            return m_DatePicker.Date;
        }
    }
}
