// Stand-in for the NuGet package XamForms.Controls.Calendar (not served here).
// A calendar view built from Xamarin.Forms controls: a title row (left arrow, month-year button,
// right arrow), a weekday row and a 6x7 grid of CalendarButtons, one per day, each holding its
// Date. Special dates add their pattern texts to their day's button. The month-year button
// switches to a month view of the year (12 CalendarButtons); picking a month goes back to the days.
// Only single selection is kept (the app sets MultiSelectDates to false).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace XamForms.Controls
{
    public enum DateTypeEnum
    {
        Normal,
        Month
    }

    public enum TextAlign
    {
        Middle
    }

    public class DateTimeEventArgs : EventArgs
    {
        public DateTime DateTime { get; set; }
    }

    public struct Pattern
    {
        public float WidthPercent { get; set; }
        public float HightPercent { get; set; }
        public string Text { get; set; }
        public Color TextColor { get; set; }
        public TextAlign TextAlign { get; set; }
        public float TextSize { get; set; }
    }

    public class BackgroundPattern
    {
        public BackgroundPattern(int columns)
        {
            Columns = columns;
        }

        public int Columns { get; }
        public List<Pattern> Pattern { get; set; }
    }

    public class SpecialDate
    {
        public SpecialDate(DateTime date)
        {
            Date = date;
        }

        public DateTime Date { get; set; }
        public BackgroundPattern BackgroundPattern { get; set; }
        public bool Selectable { get; set; }
    }

    public class CalendarButton : Button
    {
        public DateTime? Date { get; set; }
    }

    public class Calendar : ContentView
    {
        const int Weeks = 6;
        const int Days = 7;

        readonly Button m_TitleButton;
        readonly Grid m_WeekdaysGrid;
        readonly Grid m_DatesGrid;
        readonly Grid m_MonthsGrid;
        readonly Label[] m_Weekdays = new Label[Days];
        readonly CalendarButton[] m_DateButtons = new CalendarButton[Weeks * Days];
        readonly CalendarButton[] m_MonthButtons = new CalendarButton[12];
        readonly StackLayout m_Root;

        DateTime m_StartDate = DateTime.Today;
        DateTime? m_SelectedDate;
        DateTime? m_MinDate;
        DateTime? m_MaxDate;
        DayOfWeek m_StartDay = DayOfWeek.Sunday;
        bool m_DisableAllDates;
        bool m_WeekdaysShow = true;
        bool m_EnableTitleMonthYearView;
        Color m_BorderColor = Color.Default;
        int m_BorderWidth;
        Color m_WeekdaysTextColor = Color.Default;
        Color m_SelectedTextColor = Color.Default;
        Color m_SelectedBackgroundColor = Color.Default;
        Color m_SelectedBorderColor = Color.Default;
        Color m_TitleLeftArrowTextColor = Color.Default;
        Color m_TitleRightArrowTextColor = Color.Default;
        double m_TitleLabelFontSize;
        double m_WeekdaysFontSize;
        double m_DatesFontSize;
        FontAttributes m_SelectedFontAttributes;
        string m_TitleLabelFontFamily;
        string m_WeekdaysFontFamily;
        string m_DatesFontFamily;

        public Calendar()
        {
            TitleLeftArrow = new CalendarButton { Text = "<" };
            TitleLeftArrow.Clicked += (s, e) => MoveBy(-1);
            TitleRightArrow = new CalendarButton { Text = ">" };
            TitleRightArrow.Clicked += (s, e) => MoveBy(1);
            m_TitleButton = new Button { HorizontalOptions = LayoutOptions.FillAndExpand };
            m_TitleButton.Clicked += OnTitleClicked;

            MonthNavigationLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { TitleLeftArrow, m_TitleButton, TitleRightArrow }
            };

            m_WeekdaysGrid = NewGrid(1, Days);
            for (int i = 0; i < Days; i++)
            {
                m_Weekdays[i] = new Label { HorizontalTextAlignment = TextAlignment.Center };
                m_WeekdaysGrid.Children.Add(m_Weekdays[i], i, 0);
            }

            m_DatesGrid = NewGrid(Weeks, Days);
            for (int i = 0; i < m_DateButtons.Length; i++)
            {
                var button = new CalendarButton();
                button.Clicked += OnDateClicked;
                m_DateButtons[i] = button;
                m_DatesGrid.Children.Add(button, i % Days, i / Days);
            }

            m_MonthsGrid = NewGrid(4, 3);
            for (int i = 0; i < m_MonthButtons.Length; i++)
            {
                var button = new CalendarButton();
                button.Clicked += OnMonthClicked;
                m_MonthButtons[i] = button;
                m_MonthsGrid.Children.Add(button, i % 3, i / 3);
            }

            m_Root = new StackLayout { Children = { MonthNavigationLayout, m_WeekdaysGrid, m_DatesGrid } };
            Content = m_Root;
            Render();
        }

        public event EventHandler<DateTimeEventArgs> DateClicked;
        public event EventHandler<DateTimeEventArgs> LeftArrowClicked;
        public event EventHandler<DateTimeEventArgs> RightArrowClicked;
        public event EventHandler<DateTimeEventArgs> MonthYearButtonClicked;
        public event EventHandler OnEndRenderCalendar;

        public CalendarButton TitleLeftArrow { get; }
        public CalendarButton TitleRightArrow { get; }
        public StackLayout MonthNavigationLayout { get; }
        public DateTypeEnum CalendarViewType { get; private set; } = DateTypeEnum.Normal;

        /// <summary>
        /// Special dates are drawn at the next render; RaiseSpecialDatesChanged renders now.
        /// </summary>
        public ICollection<SpecialDate> SpecialDates { get; set; }

        /// <summary>
        /// Kept for the app's setting; the calendar selects one date at a time.
        /// </summary>
        public bool MultiSelectDates { get; set; }

        public DateTime StartDate { get => m_StartDate; set => Set(ref m_StartDate, value); }
        public DateTime? SelectedDate { get => m_SelectedDate; set => Set(ref m_SelectedDate, value?.Date); }
        public DateTime? MinDate { get => m_MinDate; set => Set(ref m_MinDate, value); }
        public DateTime? MaxDate { get => m_MaxDate; set => Set(ref m_MaxDate, value); }
        public DayOfWeek StartDay { get => m_StartDay; set => Set(ref m_StartDay, value); }
        public bool DisableAllDates { get => m_DisableAllDates; set => Set(ref m_DisableAllDates, value); }
        public bool WeekdaysShow { get => m_WeekdaysShow; set => Set(ref m_WeekdaysShow, value); }
        public bool EnableTitleMonthYearView { get => m_EnableTitleMonthYearView; set => Set(ref m_EnableTitleMonthYearView, value); }
        public Color BorderColor { get => m_BorderColor; set => Set(ref m_BorderColor, value); }
        public int BorderWidth { get => m_BorderWidth; set => Set(ref m_BorderWidth, value); }
        public Color WeekdaysTextColor { get => m_WeekdaysTextColor; set => Set(ref m_WeekdaysTextColor, value); }
        public Color SelectedTextColor { get => m_SelectedTextColor; set => Set(ref m_SelectedTextColor, value); }
        public Color SelectedBackgroundColor { get => m_SelectedBackgroundColor; set => Set(ref m_SelectedBackgroundColor, value); }
        public Color SelectedBorderColor { get => m_SelectedBorderColor; set => Set(ref m_SelectedBorderColor, value); }
        public Color TitleLeftArrowTextColor { get => m_TitleLeftArrowTextColor; set => Set(ref m_TitleLeftArrowTextColor, value); }
        public Color TitleRightArrowTextColor { get => m_TitleRightArrowTextColor; set => Set(ref m_TitleRightArrowTextColor, value); }
        public double TitleLabelFontSize { get => m_TitleLabelFontSize; set => Set(ref m_TitleLabelFontSize, value); }
        public double WeekdaysFontSize { get => m_WeekdaysFontSize; set => Set(ref m_WeekdaysFontSize, value); }
        public double DatesFontSize { get => m_DatesFontSize; set => Set(ref m_DatesFontSize, value); }
        public FontAttributes SelectedFontAttributes { get => m_SelectedFontAttributes; set => Set(ref m_SelectedFontAttributes, value); }
        public string TitleLabelFontFamily { get => m_TitleLabelFontFamily; set => Set(ref m_TitleLabelFontFamily, value); }
        public string WeekdaysFontFamily { get => m_WeekdaysFontFamily; set => Set(ref m_WeekdaysFontFamily, value); }
        public string DatesFontFamily { get => m_DatesFontFamily; set => Set(ref m_DatesFontFamily, value); }

        /// <summary>
        /// The first day shown in the grid for the month of date: the last StartDay on or before
        /// the first of that month.
        /// </summary>
        public DateTime CalendarStartDate(DateTime date)
        {
            var first = new DateTime(date.Year, date.Month, 1);
            return first.AddDays(-(((int)first.DayOfWeek - (int)StartDay + Days) % Days));
        }

        public void RaiseSpecialDatesChanged()
        {
            Render();
        }

        void Set<T>(ref T field, T value)
        {
            field = value;
            Render();
        }

        static Grid NewGrid(int rows, int columns)
        {
            var grid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            for (int r = 0; r < rows; r++)
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            for (int c = 0; c < columns; c++)
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            return grid;
        }

        bool InRange(DateTime date)
        {
            return (!MinDate.HasValue || date >= MinDate.Value.Date) && (!MaxDate.HasValue || date <= MaxDate.Value.Date);
        }

        /// <summary>
        /// Whether any day from first to last lies between MinDate and MaxDate.
        /// </summary>
        bool AnyInRange(DateTime first, DateTime last)
        {
            return (!MinDate.HasValue || last >= MinDate.Value.Date) && (!MaxDate.HasValue || first <= MaxDate.Value.Date);
        }

        void Render()
        {
            var culture = CultureInfo.CurrentCulture;
            bool months = CalendarViewType == DateTypeEnum.Month;
            var first = new DateTime(StartDate.Year, StartDate.Month, 1);

            m_TitleButton.Text = months ? first.Year.ToString(culture) : first.ToString("MMMM yyyy", culture);
            m_TitleButton.IsEnabled = EnableTitleMonthYearView;
            SetFont(m_TitleButton, TitleLabelFontSize, TitleLabelFontFamily);
            TitleLeftArrow.TextColor = TitleLeftArrowTextColor;
            TitleRightArrow.TextColor = TitleRightArrowTextColor;
            // An arrow is enabled while the month (or year) it leads to has a day in range.
            var january = new DateTime(first.Year, 1, 1);
            TitleLeftArrow.IsEnabled = months
                ? AnyInRange(january.AddYears(-1), january.AddDays(-1))
                : AnyInRange(first.AddMonths(-1), first.AddDays(-1));
            TitleRightArrow.IsEnabled = months
                ? AnyInRange(january.AddYears(1), january.AddYears(2).AddDays(-1))
                : AnyInRange(first.AddMonths(1), first.AddMonths(2).AddDays(-1));

            var wanted = months ? new View[] { MonthNavigationLayout, m_MonthsGrid } : new View[] { MonthNavigationLayout, m_WeekdaysGrid, m_DatesGrid };
            if (!m_Root.Children.SequenceEqual(wanted))
            {
                m_Root.Children.Clear();
                foreach (var view in wanted)
                    m_Root.Children.Add(view);
            }

            if (months)
                RenderMonths(first, culture);
            else
                RenderDays(first, culture);

            OnEndRenderCalendar?.Invoke(this, EventArgs.Empty);
        }

        void RenderDays(DateTime first, CultureInfo culture)
        {
            m_WeekdaysGrid.IsVisible = WeekdaysShow;
            for (int i = 0; i < Days; i++)
            {
                var day = (DayOfWeek)(((int)StartDay + i) % Days);
                m_Weekdays[i].Text = culture.DateTimeFormat.GetAbbreviatedDayName(day);
                m_Weekdays[i].TextColor = WeekdaysTextColor;
                if (WeekdaysFontSize > 0)
                    m_Weekdays[i].FontSize = WeekdaysFontSize;
                m_Weekdays[i].FontFamily = WeekdaysFontFamily;
            }

            var start = CalendarStartDate(first);
            for (int i = 0; i < m_DateButtons.Length; i++)
            {
                var date = start.AddDays(i);
                var special = SpecialDates?.FirstOrDefault(d => d != null && d.Date.Date == date);
                var marks = special?.BackgroundPattern?.Pattern?.Where(p => !string.IsNullOrEmpty(p.Text)).Select(p => p.Text).ToList();
                var button = m_DateButtons[i];
                button.Date = date;
                button.Text = date.Day.ToString(culture) + (marks != null && marks.Count > 0 ? " (" + string.Join(", ", marks) + ")" : "");
                button.IsEnabled = InRange(date) && (!DisableAllDates || (special != null && special.Selectable));
                button.Opacity = date.Month == first.Month ? 1 : 0.5;
                StyleButton(button, date == SelectedDate);
            }
        }

        void RenderMonths(DateTime first, CultureInfo culture)
        {
            for (int i = 0; i < m_MonthButtons.Length; i++)
            {
                var month = new DateTime(first.Year, i + 1, 1);
                var button = m_MonthButtons[i];
                button.Date = month;
                button.Text = culture.DateTimeFormat.GetAbbreviatedMonthName(i + 1);
                button.IsEnabled = AnyInRange(month, month.AddMonths(1).AddDays(-1));
                StyleButton(button, month.Year == StartDate.Year && month.Month == StartDate.Month);
            }
        }

        void StyleButton(Button button, bool selected)
        {
            button.TextColor = selected ? SelectedTextColor : Color.Default;
            button.BackgroundColor = selected ? SelectedBackgroundColor : Color.Default;
            button.BorderColor = selected ? SelectedBorderColor : BorderColor;
            button.BorderWidth = BorderWidth;
            button.FontAttributes = selected ? SelectedFontAttributes : FontAttributes.None;
            SetFont(button, DatesFontSize, DatesFontFamily);
        }

        static void SetFont(Button button, double size, string family)
        {
            if (size > 0)
                button.FontSize = size;
            button.FontFamily = family;
        }

        /// <summary>
        /// An arrow moves the day view by a month (and raises its event with the first of the new
        /// month) or the month view by a year.
        /// </summary>
        void MoveBy(int step)
        {
            var first = new DateTime(StartDate.Year, StartDate.Month, 1);
            if (CalendarViewType == DateTypeEnum.Month)
            {
                StartDate = first.AddYears(step);
                return;
            }

            StartDate = first.AddMonths(step);
            var args = new DateTimeEventArgs { DateTime = StartDate };
            if (step < 0)
                LeftArrowClicked?.Invoke(this, args);
            else
                RightArrowClicked?.Invoke(this, args);
        }

        void OnTitleClicked(object sender, EventArgs e)
        {
            CalendarViewType = CalendarViewType == DateTypeEnum.Month ? DateTypeEnum.Normal : DateTypeEnum.Month;
            Render();
        }

        void OnDateClicked(object sender, EventArgs e)
        {
            var date = ((CalendarButton)sender).Date.Value;
            SelectedDate = date;
            DateClicked?.Invoke(this, new DateTimeEventArgs { DateTime = date });
        }

        /// <summary>
        /// The month is shown and the event raised while the month view is still up; then the
        /// days of that month come back.
        /// </summary>
        void OnMonthClicked(object sender, EventArgs e)
        {
            var button = (CalendarButton)sender;
            StartDate = button.Date.Value;
            MonthYearButtonClicked?.Invoke(button, new DateTimeEventArgs { DateTime = button.Date.Value });
            CalendarViewType = DateTypeEnum.Normal;
            Render();
        }
    }
}

namespace XamForms.Controls.Droid
{
    public static class Calendar
    {
        /// <summary>
        /// The calendar is made of plain Forms controls and needs no Android renderer.
        /// </summary>
        public static void Init()
        {
        }
    }
}
