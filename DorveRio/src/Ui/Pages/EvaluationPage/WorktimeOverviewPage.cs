/*
 * Shows a table of time-flow positions for a date range, optionally narrowed to one employee and
 * one time type, under a summary frame with three time totals. The constructor stores the filter,
 * builds the grid and its styles, and then calls RenderTitle, RenderToolbar and RenderPage in that
 * order. RenderPage loads the positions and walks them once. It adds a row for each position
 * through AddGridRow and adds three running sums. When the local date changes, and once more after
 * the loop, it inserts a subtotal row through AddGridRowDayWorkSum. Tapping a row reads the
 * time_flow stored on a label and opens a booking or employee page for it.
 */
namespace DorveRio.Ui.Pages.EvaluationPage
{
    using BaseObjects.Translation;
    using Common;
    using Repositories;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Ui.Extensions;
    using Ui.Pages.Tile;
    using Xamarin.Forms;
    using Calnotor.Common;
    using Calnotor.ERP.Shared;
    using Component = DorveRio.Ui.Component;
    using Utilities = Ui.Utilities;

    /// <summary>
    /// Page that is built once per instance: RenderPage appends to m_GridView without clearing it,
    /// so a second call adds the header labels again at row 0 and repeats every data row.
    /// </summary>
    public class WorkTimeOverviewPage : TELRIRIXContentPage
    {
        /// <summary>
        /// Table with six columns: date, time, then difference and time header columns that item
        /// rows leave empty, then type and booking; row 0 is the header and every later row is
        /// appended.
        /// </summary>
        private Grid m_GridView;
        /// <summary>
        /// Height for one position row; subtotal rows use a fixed 26 and the header row a fixed 34.
        /// </summary>
        private double m_RowHeight = Fontsheet.DefaultComponentHeight - 5;
        private Style m_DisplayStyle;
        /// <summary>
        /// Grey background shared by every cell of a day subtotal row, so these rows stand apart
        /// from the lighter position cells.
        /// </summary>
        private Style m_DayRowDisplayStyle = new Style(typeof(Component.TELRIRIXLabel))
        {
            Setters =
            {
                new Setter
                {
                    Property = BackgroundColorProperty,
                    Value = Color.FromHex( "#cccccc" )
                }
            }
        };

        /// <summary>
        /// Bounds passed unchanged to the repository query and shown as the summary's period line.
        /// </summary>
        private DateTimeOffset m_StartDate;
        private DateTimeOffset m_EndDate;

        /// <summary>
        /// May be null; the summary then shows a translated placeholder instead of the employee's
        /// name, and null is passed on to the repository as given.
        /// </summary>
        private Do.employee m_EmployeeObj;

        /// <summary>
        /// May be null; the summary then shows the translated "all working times" text, and the
        /// value also narrows each day subtotal query.
        /// </summary>
        private Do.time_type m_TimeTypeObj;

        /// <summary>
        /// The parameters named as ids carry whole objects, which are stored directly as the
        /// filter.
        /// </summary>
        public WorkTimeOverviewPage(DateTimeOffset start_date, DateTimeOffset end_date, Do.employee employeeId, Do.time_type timetypeId)
        {
            this.m_StartDate = start_date;
            this.m_EndDate = end_date;
            m_EmployeeObj = employeeId;
            m_TimeTypeObj = timetypeId;

            // The first column is a fixed 150 wide. The rest share the leftover width 1:1:1:2:2,
            // so the type and booking columns are twice as wide as the time columns. The dark
            // background behind 1-pixel spacing draws the grid lines.
            m_GridView = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#404040"),
                ColumnSpacing = 1,
                RowSpacing = 1,
                ColumnDefinitions =
                {
                    new ColumnDefinition(){ Width = new GridLength( 150 )},
                    new ColumnDefinition(){ Width = new GridLength( 1, GridUnitType.Star)},
                    new ColumnDefinition(){ Width = new GridLength( 1, GridUnitType.Star)},
                    new ColumnDefinition(){ Width = new GridLength( 1, GridUnitType.Star)},
                    new ColumnDefinition(){ Width = new GridLength( 2, GridUnitType.Star)},
                    new ColumnDefinition(){ Width = new GridLength( 2, GridUnitType.Star)}
                }
            };

            // This header row must exist before RenderPage runs, because the header labels go to
            // row 0 and each later row takes its index from RowDefinitions.Count - 1.
            m_GridView.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(34) });

            // Cell style for the header and position rows; it requests the full default component
            // height, while position rows are given m_RowHeight.
            this.m_DisplayStyle = new Style(typeof(Component.TELRIRIXLabel))
            {
                Setters =
                {
                    new Setter
                    {
                        Property = BackgroundColorProperty,
                        Value = Color.FromHex( "#eeeeee" )
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = Device.GetNamedSize( NamedSize.Medium, typeof(Label) )
                    },
                    new Setter
                    {
                        Property = HeightRequestProperty,
                        Value = Fontsheet.DefaultComponentHeight
                    }
                }
            };

            // RenderPage is async void and the constructor does not wait for it, so the page's
            // Content is only set once the whole list has been processed.
            this.RenderTitle(TranslationManager.GetTranslation(TranslationType.CalendarTitle));
            this.RenderToolbar();
            this.RenderPage();
        }

        /// <summary>
        /// Drops references to the grid, style and filter objects; RenderPage and the tap handlers
        /// read these fields, so they must not run after this.
        /// </summary>
        public override void DisposePage()
        {
            m_GridView = null;
            m_DisplayStyle = null;
            m_EmployeeObj = null;
            m_TimeTypeObj = null;
        }

        /// <summary>
        /// Runs every query and builds every row inside the loading dialog. Content is replaced
        /// only at the end, so a half-built grid is never shown.
        /// </summary>
        public override async void RenderPage()
        {
            using (UserDialogs.Loading(TranslationType.PleaseWait))
            {
                // Yields once before the synchronous work so the loading dialog gets a chance to
                // display.
                await Task.Delay(50);

                // Header labels for all six columns, placed in row 0 defined by the constructor.
                m_GridView.Children.Add(new Component.TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Date), true)
                {
                    Style = this.m_DisplayStyle,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center
                }, 0, 0);
                m_GridView.Children.Add(new Component.TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.TimerecordInExcelExportRow3), true)
                {
                    Style = this.m_DisplayStyle,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center
                }, 1, 0);
                m_GridView.Children.Add(new Component.TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.DiffTime), true)
                {
                    Style = this.m_DisplayStyle,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center
                }, 2, 0);
                m_GridView.Children.Add(new Component.TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Time), true)
                {
                    Style = this.m_DisplayStyle,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center
                }, 3, 0);
                m_GridView.Children.Add(new Component.TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.TimerecordType), true)
                {
                    Style = this.m_DisplayStyle,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center
                }, 4, 0);
                m_GridView.Children.Add(new Component.TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Booking), true)
                {
                    Style = this.m_DisplayStyle,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center
                }, 5, 0);

                var list = TimeFlowPosRepository.AllOrderDescByWorkDate(m_EmployeeObj, m_StartDate, m_EndDate, m_TimeTypeObj);

                // sum1 collects positions that are neither absences nor of an all-day-capable
                // type, sum2 collects absences, and sum3 collects all-day-capable types; they feed
                // the summary lines for effective, presence and target time respectively.
                int sum1 = 0;
                int sum2 = 0;
                int sum3 = 0;
                // currentDate is the local date of the last position drawn. previousPosObj is that
                // position, which the subtotal row needs to know the employee and day.
                DateTime? currentDate = null;
                Do.time_flow_pos previousPosObj = null;

                foreach (Do.time_flow_pos item in list)
                {
                    // A position without a time type is skipped entirely: it gets no row, adds to
                    // no sum and does not move the day boundary.
                    if (item.time_type_id != null)
                    {
                        if (currentDate != null)
                        {
                            // A subtotal row is written whenever the local date differs from the
                            // previous drawn position's date. Days are therefore grouped only as
                            // far as the list keeps same-date positions next to each other. The
                            // check ignores employee_id, so without an employee filter several
                            // employees on one date share one subtotal row, computed for the last
                            // of them.
                            if (currentDate != item.work_date.LocalDateTime.Date)
                            {
                                AddGridRowDayWorkSum(previousPosObj);
                                currentDate = null;
                            }
                        }

                        // Looked up by the date in the value's own offset, whereas the day
                        // grouping uses the local date.
                        int employeeCost = EmployeeCostRepository.GetEmployeeDayCost(item.employee_id, item.work_date.Date);
                        // Start and end win over duration. A position with only a duration uses it
                        // as stored, even if zero or negative, whereas AddGridRow shows such a
                        // duration as 0.
                        int workTime = (item.work_end_time != null && item.work_start_time != null) ? (item.work_end_time - item.work_start_time).GetValueOrDefault() : item.duration.GetValueOrDefault();

                        if (item.time_type_id.handled_as == HandledAsTimeType.Absence)
                        {
                            sum2 += workTime;
                        }
                        else if (item.time_type_id.can_all_day)
                        {
                            // For all-day-capable types, an all-day position counts the employee's
                            // day cost instead of its own times; e.g. a cost of 28800 adds 28800
                            // to sum3 whatever the stored times are.
                            if (item.is_all_day)
                            {
                                sum3 += employeeCost;
                            }
                            else
                            {
                                sum3 += workTime;
                            }
                        }
                        else
                        {
                            sum1 += workTime;
                        }

                        // The row is drawn after the sums are updated, but AddGridRow works out
                        // its displayed time again and may differ for non-positive durations.
                        AddGridRow(item, employeeCost);

                        currentDate = item.work_date.LocalDateTime.Date;
                        previousPosObj = item;
                    }
                }

                // Closes the last day, which the loop itself never reaches a date change for; with
                // no drawn positions no subtotal row is written.
                if (previousPosObj != null)
                {
                    AddGridRowDayWorkSum(previousPosObj);
                }

                string empName = TranslationManager.GetTranslation(TranslationType.EmployeeDelicrated);

                if (m_EmployeeObj != null)
                {
                    empName = m_EmployeeObj.address_id.full_name;
                }

                string timeTypeName = TranslationManager.GetTranslation(TranslationType.AllWorkingTimes);

                if (m_TimeTypeObj != null)
                {
                    timeTypeName = m_TimeTypeObj.name;
                }

                // Info
                var title = new Component.TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.WorkTimeSummary), string.Empty);

                // The three totals are shown in the order effective (sum1), target (sum3),
                // presence (sum2), each formatted with hours.
                title.AddLabelLine(TranslationManager.GetTranslation(TranslationType.Period), m_StartDate.ToDateFormat() + " - " + m_EndDate.ToDateFormat());
                title.AddLabelLine(TranslationManager.GetTranslation(TranslationType.EffectiveWorkingTime), TimeFormatInfo.FormatSeconds(sum1, true));
                title.AddLabelLine(TranslationManager.GetTranslation(TranslationType.TargetTime), TimeFormatInfo.FormatSeconds(sum3, true));

                title.AddLabelLine(TranslationManager.GetTranslation(TranslationType.PresenceTime), TimeFormatInfo.FormatSeconds(sum2, true));
                title.AddLabelLine(TranslationManager.GetTranslation(TranslationType.TimeTypeFilter), timeTypeName);

                title.AddLabelLine(TranslationManager.GetTranslation(TranslationType.Employee), empName);

                var scroll = new ScrollView
                {
                };

                // Summary frame first, a 16-high spacer, then the table, all inside one scroll
                // view.
                scroll.Content = new StackLayout
                {
                    Padding = 0,
                    Spacing = 0,
                    Children =
                    {
                        title,
                        new BoxView
                        {
                            HeightRequest = 16
                        },
                        m_GridView
                    }
                };

                this.Content = scroll;
            }
        }

        public override void RenderTitle(string title)
        {
            this.Title = title;
        }

        public override void RenderToolbar()
        {
        }

        /// <summary>
        /// Appends one row for a position. Every label in the row routes its tap through
        /// date_format_label, since only that label carries the time_flow in its BindingContext.
        /// </summary>
        private void AddGridRow(Do.time_flow_pos obj, int employeeCost)
        {
            // All-day wins first, then start/end, then a positive duration; anything else shows 0.
            // E.g. start 3600 and end 18000 gives 14400.
            int workingTime = 0;

            if (obj.is_all_day)
            {
                workingTime = employeeCost;
            }
            else if (obj.work_end_time != null && obj.work_start_time != null)
            {
                workingTime = (obj.work_end_time - obj.work_start_time).GetValueOrDefault();
            }
            else if (obj.duration != null && obj.duration > 0)
            {
                workingTime = (int)obj.duration;
            }

            string countText = Utils.FullFormatSeconds(workingTime);

            var date_format_label = new Component.TELRIRIXLabel(Ui.Utilities.HelpClass.HelperClass.GetDayOfDate(obj.work_date) + obj.work_date.ToDateFormat())
            {
                Style = this.m_DisplayStyle,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
            };
            // The tap handler reads this value when the tap happens, so it can be set after the
            // label is created.
            date_format_label.BindingContext = obj.time_flow_id;
            date_format_label.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => { TapGridRowLabel(date_format_label, null); })
            });

            var time_count_label = new Component.TELRIRIXLabel(countText)
            {
                Style = this.m_DisplayStyle,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.Green
            };
            time_count_label.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => { TapGridRowLabel(date_format_label, null); })
            });

            var time_type_label = new Component.TELRIRIXLabel(obj.time_type_id.name)
            {
                Style = this.m_DisplayStyle,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            time_type_label.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => { TapGridRowLabel(date_format_label, null); })
            });

            Component.TELRIRIXLabel incidentName = new Component.TELRIRIXLabel("")
            {
                Style = this.m_DisplayStyle,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };

            // The booking cell gets text and a tap only when the position's time_flow has an
            // incident; otherwise it stays an empty, untappable cell.
            if (obj.time_flow_id?.c_incident_id != null)
            {
                incidentName.Text = obj.time_flow_id.c_incident_id.number_name;
                incidentName.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(() => { TapGridRowLabel(date_format_label, null); })
                });
            }

            // Absence rows are drawn in light grey; the booking cell keeps its default colour.
            if (obj.time_type_id.handled_as == HandledAsTimeType.Absence)
            {
                date_format_label.TextColor = Color.LightGray;
                time_count_label.TextColor = Color.LightGray;
                time_type_label.TextColor = Color.LightGray;
            }

            // Adding the definition first and then taking Count - 1 places every child on the row
            // just created.
            m_GridView.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(m_RowHeight) });

            int rowIndex = m_GridView.RowDefinitions.Count - 1;

            m_GridView.Children.Add(date_format_label, 0, rowIndex);
            m_GridView.Children.Add(time_count_label, 1, rowIndex);
            // Filler cells keep the styled background in the two columns that position rows leave
            // empty.
            m_GridView.Children.Add(new Component.TELRIRIXLabel("")
            {
                Style = this.m_DisplayStyle
            }, 2, rowIndex);
            m_GridView.Children.Add(new Component.TELRIRIXLabel("")
            {
                Style = this.m_DisplayStyle
            }, 3, rowIndex);
            m_GridView.Children.Add(time_type_label, 4, rowIndex);
            m_GridView.Children.Add(incidentName, 5, rowIndex);
        }

        /// <summary>
        /// Returns the target time for a date's weekday from the first cost record found for the
        /// employee, or 0 when there is none. The date is converted to local time first, so a value
        /// just before midnight in another offset can land on a different weekday.
        /// </summary>
        private int GetEmployeeCost(Do.employee employeeId, DateTimeOffset date)
        {
            Do.employee_cost first = EmployeeCostRepository.FindCostbyEmployee(employeeId).FirstOrDefault();

            if (first != null)
            {
                // Monday maps to day1 through Sunday to day7; the default branch catches only a
                // value outside these seven days.
                switch (date.ToLocalTime().DayOfWeek)
                {
                    case DayOfWeek.Monday: return first.working_time_day1;
                    case DayOfWeek.Tuesday: return first.working_time_day2;
                    case DayOfWeek.Wednesday: return first.working_time_day3;
                    case DayOfWeek.Thursday: return first.working_time_day4;
                    case DayOfWeek.Friday: return first.working_time_day5;
                    case DayOfWeek.Saturday: return first.working_time_day6;
                    case DayOfWeek.Sunday: return first.working_time_day7;
                    default: return 0;
                }
            }

            return 0;
        }

        /// <summary>
        /// Writes the subtotal row for one employee and day. The day's positions are loaded again
        /// from the repository rather than taken from RenderPage's loop. The total therefore covers
        /// every position the query returns for that day and time type, not only the rows drawn
        /// above it.
        /// </summary>
        private void AddGridRowDayWorkSum(Do.time_flow_pos posObj)
        {
            // Target time for the day; it is both subtracted from the total and shown in its own
            // column.
            int employeeCost = EmployeeCostRepository.GetEmployeeDayCost(posObj.employee_id, posObj.work_date.LocalDateTime.Date);

            IQueryable<Do.time_flow_pos> list = TimeFlowPosRepository.GetEmployeeDayTimeFlowPos(posObj.employee_id, posObj.work_date, m_TimeTypeObj);

            // If the query finds nothing for the day, no subtotal row is added at all.
            if (list.Any())
            {
                int countgesamt = 0;

                foreach (Do.time_flow_pos item in list)
                {
                    // Absences are left out of the day total but not out of the target, so a day
                    // with only an absence has a total of 0 and a difference of minus the target.
                    if (item.time_type_id.handled_as != HandledAsTimeType.Absence)
                    {
                        int countMinutes = 0;

                        if (item.is_all_day)
                        {
                            countMinutes = employeeCost;
                        }
                        else if (item.work_end_time != null && item.work_start_time != null)
                        {
                            countMinutes = (item.work_end_time - item.work_start_time).GetValueOrDefault();
                        }
                        else if (item.duration != null && item.duration > 0)
                        {
                            countMinutes = (int)item.duration;
                        }

                        countgesamt += countMinutes;
                    }
                }

                // Subtotal rows are fixed at 26 high, lower than position rows.
                m_GridView.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(26) });

                int rowIndex = m_GridView.RowDefinitions.Count - 1;

                var sum_label = new Component.TELRIRIXLabel(Utils.FormatSeconds(countgesamt), true)
                {
                    Style = this.m_DayRowDisplayStyle,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.End
                };
                sum_label.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(() => { TapGridRowLabel(sum_label, null); })
                });

                // The last drawn position of the day decides which time_flow a tap on any cell of
                // this row opens.
                sum_label.BindingContext = posObj.time_flow_id;

                var soll_time_label = new Component.TELRIRIXLabel(Utils.FormatSeconds(employeeCost), true)
                {
                    Style = this.m_DayRowDisplayStyle,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                };
                soll_time_label.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(() => { TapGridRowLabel(sum_label, null); })
                });

                // Worked example: a position from 3600 to 18000 (14400) plus an all-day position
                // with a target of 28800 gives a total of 43200 and a diff of 14400, shown green.
                // The 14400 position alone gives -14400, so total and diff turn red.
                int diff = countgesamt - employeeCost;

                var diff_label = new Component.TELRIRIXLabel(Utils.FormatSeconds(diff), true)
                {
                    Style = this.m_DayRowDisplayStyle,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                diff_label.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(() => { TapGridRowLabel(sum_label, null); })
                });

                // Grey wins over the sign colours only when the last position is an absence and
                // the query returned a single position for that day.
                if (posObj.time_type_id.handled_as == HandledAsTimeType.Absence && list.Count() < 2)
                {
                    sum_label.TextColor = Color.LightGray;
                    soll_time_label.TextColor = Color.LightGray;
                    diff_label.TextColor = Color.LightGray;
                }
                else if (diff < 0)
                {
                    sum_label.TextColor = Color.Red;
                    diff_label.TextColor = Color.Red;
                }
                else if (diff > 0)
                {
                    diff_label.TextColor = Color.Green;
                }
                else if (diff == 0)
                {
                    sum_label.TextColor = Color.Black;
                    diff_label.TextColor = Color.Black;
                }
                
                m_GridView.Children.Add(sum_label, 0, rowIndex);
                // The total spans the date and time columns, so the target and diff land in
                // columns 2 and 3.
                Grid.SetColumnSpan(sum_label, 2);
                m_GridView.Children.Add(soll_time_label, 2, rowIndex);
                m_GridView.Children.Add(diff_label, 3, rowIndex);
                m_GridView.Children.Add(new Component.TELRIRIXLabel("")
                {
                    Style = this.m_DayRowDisplayStyle
                }, 4, rowIndex);
                m_GridView.Children.Add(new Component.TELRIRIXLabel("")
                {
                    Style = this.m_DayRowDisplayStyle
                }, 5, rowIndex);
            }
        }

        /// <summary>
        /// Opens a detail page for the time_flow held in the tapped label's BindingContext; a null
        /// context does nothing. The args parameter is never read.
        /// </summary>
        private void TapGridRowLabel(object sender, EventArgs args)
        {
            if (sender is Component.TELRIRIXLabel label)
            {
                // This direct cast expects the BindingContext to be a time_flow or null.
                Do.time_flow timeflowObj = (Do.time_flow)label.BindingContext;

                if (timeflowObj == null)
                {
                    return;
                }

                // Positions booked on an incident open the incident booking page, and all others
                // open the employee's time-flow page; both also receive the time_flow itself.
                if (timeflowObj.c_incident_id != null)
                {
                    PushPage(new CIncidentBookingDetailPage(timeflowObj.c_incident_id, timeflowObj));
                }
                else
                {
                    PushPage(new TimeFlowEmployeePage(timeflowObj.employee_id, timeflowObj));
                }
            }
        }
    }

    /// <summary>
    /// Holds display strings for one work-time entry plus an int total, a header colour and a link
    /// to its group.
    /// </summary>
    public class WorktTmeModel
    {
        public string WorkDate {get;set;}

        public string EmployeeName {get;set;}

        public string WorkTime {get;set;}

        public string EmployeeCost {get;set;}

        public string WorkTimeTypeName {get;set;}

        public string HeadingText { get; set; }
        public string WorkTimeDiff { get; set; }
        public string DayText { get; set; }
        public string SumText { get; set; }
        public string WorkTimeText { get; set; }
        public int WorkTimeSum { get; set; }
        /// <summary>
        /// The group entry this entry belongs to, whose fields mirror the shared heading, day,
        /// difference and sum texts.
        /// </summary>
        public WorktGroupTmeModel GroupObject { get; set; }
        public Color HeaderColor { get; set; }
    }

    /// <summary>
    /// Group-level counterpart of WorktTmeModel; here the sum is kept as text rather than as an
    /// int.
    /// </summary>
    public class WorktGroupTmeModel 
    {
        public string WorkDate { get; set; }
        public string HeadingText { get; set; }
        public string WorkTimeDiff { get; set; }
        public string DayText { get; set; }
        public string SumText { get; set; }
        public string WorkTimeText { get; set; }
        public string WorkTimeSum { get; set; }

    }
}
