/*
 * Presents a calendar popup and reports a result through DoGetDate before closing itself: a tapped
 * day, today's date from the now button, or null from the optional delete button so the caller can
 * clear a date.
 */
using System;
using Xamarin.Forms;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using Rg.Plugins.Popup.Extensions;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Utilities;
using Calnotor.BO;
using DorveRio.Repositories;
using DorveRio.Objects;
using XamForms.Controls;
using DorveRio.Ui.Component;

namespace DorveRio.Ui.Dialog
{
    public class CalendarDialog : TELRIRIXPopupPage
    {
        readonly TELRIRIXCalendar m_Calendar;
        TELRIRIXButton m_NowButton;
        public Action<DateTime?> DoGetDate;

        public CalendarDialog(DateTime date, bool withDeleteBtn = false)
        {
            // The calendar opens on the passed date with no special dates set.
            m_Calendar = new TELRIRIXCalendar(date, false)
            {
                SpecialDates = null
            };
            m_Calendar.DateClicked += CalendarDateClicked;

            m_NowButton = new TELRIRIXButton
            {
                Text = TranslationManager.GetTranslation(TranslationType.Now_Cap)
            };
            m_NowButton.SetButtonColor(Stylesheet.ActionNormalColor, Color.White);
            m_NowButton.Clicked += OnNowClic;

            // The delete button is created in every instance but is only visible when the caller
            // passes withDeleteBtn as true.
            TELRIRIXButton deleteButton = new TELRIRIXButton
            {
                Text = TranslationManager.GetTranslation(TranslationType.Delete),
                BackgroundColor = Stylesheet.ActionWarningColor,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = withDeleteBtn
            };
            deleteButton.Clicked += DeleteButtonClick;

            // A separate PopupProvider supplies the close button and the popup frame, since this
            // page derives from TELRIRIXPopupPage instead.
            var popupProvider = new PopupProvider(false);
            var closeButtonLayout = new StackLayout
            {
                Padding = new Thickness(0, 10, 0, 10),
                Spacing = 15, Orientation = StackOrientation.Horizontal,
                Children = {
                    deleteButton,
                    popupProvider.CloseButton,
                }
            };

            StackLayout calendarLayout = new StackLayout
            {
                Children = {
                    m_Calendar,
                    new BoxView { HeightRequest = 15 },
                    m_NowButton,
                    closeButtonLayout,
                },
                Spacing = 10,
                Padding = 10
            };
            TELRIRIXTitleFrame titleFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Vorgang_Datum), String.Empty, "");
            titleFrame.AddLayout(new StackLayout[] { calendarLayout });
            Content = new ContentView
            {
                Content = popupProvider.GetPopupBase(titleFrame)
            };
        }
        /// <summary>
        /// Every handler invokes DoGetDate null-conditionally, so an unassigned callback just
        /// closes the popup without reporting; none of the pops is awaited.
        /// </summary>
        protected void CalendarDateClicked(object sender, EventArgs args)
        {
            DoGetDate?.Invoke(m_Calendar.SelectedDate);
            Navigation.PopPopupAsync();
        }

        void OnNowClic(object sender, EventArgs args)
        {
            // DateTime.Today has its time part at midnight, so the now button yields today's date
            // without the current time.
            DoGetDate?.Invoke(DateTime.Today);
            Navigation.PopPopupAsync();
        }
        void DeleteButtonClick(object sender, EventArgs args)
        {
            // Null is the signal for deleting, which is why the callback takes a nullable date.
            DoGetDate?.Invoke(null);
            Navigation.PopPopupAsync();
        }
    }
}
