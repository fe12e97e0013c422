/*
 * Calendar control with the app's colours and fonts, single-date selection and Monday as the first
 * weekday. The constructor selects and shows the start date, which is today when none is given,
 * and allows dates back to three years before it. The setter methods then move the selectable
 * bounds relative to a given date.
 */
using System;
using System.Linq;
using DorveRio.Common;
using Xamarin.Forms;
using XamForms.Controls;

namespace DorveRio.Ui.Component {

    public class TELRIRIXCalendar : Calendar {

        public TELRIRIXCalendar(DateTime? startDate = null, bool withEndRenderCalendar = false) {

          string customFontFamily = Fontsheet.GetFontFamily();
          double fontSizeCaption = Fontsheet.GetFontSize(FontSizeType.Caption);
          DateTime startDateActual = startDate ?? DateTime.Now;

          BorderColor = Stylesheet.BackgroundColor;
          BorderWidth = 3;
          BackgroundColor = Stylesheet.BackgroundColor;
          MinDate = startDateActual.AddYears(-3);
          MultiSelectDates = false;
          DisableAllDates = false;
          WeekdaysShow = true;
          EnableTitleMonthYearView = true;
          WeekdaysTextColor = Color.Black;
          StartDay = DayOfWeek.Monday;
          TitleLabelFontSize = Fontsheet.GetFontSize(FontSizeType.Caption);
          SelectedTextColor = Color.White;
          SelectedFontAttributes = FontAttributes.Bold;
          WeekdaysFontSize = fontSizeCaption;
          DatesFontSize = fontSizeCaption;
          TitleLabelFontFamily = customFontFamily;
          WeekdaysFontFamily = customFontFamily;
          DatesFontFamily = customFontFamily;
          SelectedBackgroundColor = Stylesheet.HeaderBackColor;
          SelectedBorderColor = Stylesheet.HeaderBackColor;
          TitleLeftArrowTextColor = Stylesheet.HeaderBackColor;
          TitleRightArrowTextColor = Stylesheet.HeaderBackColor;
          StartDate = startDateActual;
          SelectedDate=startDateActual;

          // When requested, every finished render sets the last child of the calendar's content
          // stack to 350 units high. This assumes Content is a StackLayout whose last child is a
          // Layout<View>.
          if (withEndRenderCalendar) {
            OnEndRenderCalendar += (sender, e) => {
              // ENDE ANZEIGE KALENDER
              ((Content as StackLayout).Children.Last() as Layout<View>).HeightRequest = 350;
            };
          }

          // VOR- UND ZURUECK PFEIL-BUTTON
          TitleLeftArrow.WidthRequest = 80;
          TitleRightArrow.WidthRequest = 80;

          // TITEL HOEHE SETZEN
          MonthNavigationLayout.HeightRequest = Fontsheet.DefaultComponentHeight - 5;
        }

        /// <summary>
        /// Without a maxDate only MinDate changes, and any earlier MaxDate stays. With one, the
        /// range runs from three years before minDate to one year after maxDate; for example, a
        /// minDate in March of year N gives March of year N-3.
        /// </summary>
        public void SetTELRIRIXMinMaxDate(DateTime minDate, DateTime? maxDate) {

          if (maxDate!=null) {
            MaxDate = ((DateTime)maxDate).AddYears(1);
          }
          MinDate = minDate.AddYears(-3);
        }

        /// <summary>
        /// These helpers subtract from minDate or add to maxDate, so a negative count moves the
        /// bound the other way.
        /// </summary>
        public void SetMinYearDate(DateTime minDate, int yearValue) {
          MinDate = minDate.AddYears(-yearValue);
        }

        public void SetMinMonthDate(DateTime minDate, int monthValue) {
          MinDate = minDate.AddMonths(-monthValue);
        }

        public void SetMaxYearDate(DateTime maxDate, int yearValue) {
          MaxDate = maxDate.AddYears(yearValue);
        }

        public void SetMaxMonthDate(DateTime maxDate, int monthValue) {
          MaxDate = maxDate.AddMonths(monthValue);
        }

        /// <summary>
        /// Builds a date marker with red text centred in 80% of the cell; the caller has to attach
        /// it to a date.
        /// </summary>
        public Pattern GetDatePatternItem(string txt, float fontSize) {

          Pattern datePattern = new Pattern() {
            WidthPercent = 0.8f,
            HightPercent = 0.8f,
            Text = txt,
            TextColor = Color.Red,
            TextAlign = TextAlign.Middle,
            TextSize = fontSize
          };

          return datePattern;
        }
    }
}
