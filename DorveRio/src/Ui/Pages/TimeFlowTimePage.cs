/*
 * Edits one employee time entry (time_flow_pos) or prepares a new one, and hands the result back
 * through callbacks instead of saving it. The constructor builds the input rows, wires their
 * change handlers, and renders once. RenderPage either loads an existing entry or picks defaults
 * for a new one. The time type, all-day flag, times and duration depend on each other:
 * OnTimeTypeChanged sets what is allowed, OnAllDayChkClicked switches between a day-cost duration
 * and time fields, and OnTimeChanged derives the duration. Save validates, builds a new object,
 * pops the page and calls DoGetUpdateStatus; delete asks first, then calls DoDeleteStatus.
 */
using System;
using System.Globalization;
using DorveRio.BaseObjects.Translation;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout.Template;
using Xamarin.Forms;
using DorveRio.Do;
using DorveRio.Repositories;
using System.Linq;
using Calnotor.Common;
using Calnotor.ERP.Shared;

namespace DorveRio.Ui.Pages
{
    public class TimeFlowTimePage : TELRIRIXContentPage
    {
        #region --Ui Elements

        /// <summary>
        /// Parent time flow of a loaded entry, taken from time_flow_id in RenderPage; it stays null
        /// for new entries.
        /// </summary>
        time_flow m_TimeFlowObject;

        /// <summary>
        /// Entry being edited. Null means a new entry: no Delete toolbar item is added, and
        /// RenderPage fills in defaults instead of stored values.
        /// </summary>
        time_flow_pos m_TimeFlowPosObject;

        /// <summary>
        /// Start and end defaults for the date pickers of a new entry; when m_EndDate is null, the
        /// end picker also shows the start date.
        /// </summary>
        DateTime m_StartDate;

        DateTime? m_EndDate;

        TELRIRIXSelectListObjectLayout<time_type> m_TType;
        TELRIRIXSelectListObjectLayout<overtime_type> m_EmployeeOverTType;

        TELRIRIXDatePickerLayout m_StartDatePicker;
        TELRIRIXDatePickerLayout m_EndDatePicker;

        TELRIRIXTimePickerLayout m_StartTime;
        TELRIRIXTimePickerLayout m_EndTime;
        /// <summary>
        /// Shows the duration as formatted text; tapping it opens the manual duration entry, and
        /// Save parses this text back into a number.
        /// </summary>
        TELRIRIXRightButtonLayout m_Duration;

        TELRIRIXCheckBoxLayout m_IsAllDay;

        TELRIRIXEditorLayout m_WorkDescription;

        /// <summary>
        /// Employee whose regular working time for a date (GetEmployeeDayCost) fills all-day
        /// durations; the employee's full name appears in the missing-working-time alert.
        /// </summary>
        employee m_EmployeeObject;

        #endregion

        #region --Events

        /// <summary>
        /// Receives the newly built entry and the end date, or DateTime.MinValue when the range is
        /// a single day; the caller does the saving.
        /// </summary>
        public Action<time_flow_pos, DateTime> DoGetUpdateStatus;
        /// <summary>
        /// Invoked only after the user confirms the delete prompt.
        /// </summary>
        public Action DoDeleteStatus;

        #endregion

        #region --Construct/Destruct

        public TimeFlowTimePage(employee employeeObj, DateTime startDate, time_flow_pos timeFlowPosObject = null, DateTime? endDate = null)
        {
            m_TimeFlowPosObject = timeFlowPosObject;
            m_StartDate = startDate;
            m_EndDate = endDate;
            m_EmployeeObject = employeeObj;

            m_TType = new TELRIRIXSelectListObjectLayout<time_type>(TranslationManager.GetTranslation(TranslationType.Timeflow_Type), TranslationManager.GetTranslation(TranslationType.Select_Title), TranslationManager.GetTranslation(TranslationType.Timeflow_Type), true);

            m_TType.SetSelectListPageInfo(RepositoryItem.TimeType, TimeTypeTemplate.GetTemplate(false, false), IncidentTimeType.Employee, null);

            // Picking another time type re-evaluates which rows are allowed: overtime, all day,
            // and the time fields.
            m_TType.OnRightLabelChanged = OnTimeTypeChanged;

            m_EmployeeOverTType = new TELRIRIXSelectListObjectLayout<overtime_type>(TranslationManager.GetTranslation(TranslationType.Overtime), string.Empty, TranslationManager.GetTranslation(TranslationType.Overtime), true);
            m_EmployeeOverTType.SetSelectListPageInfo(RepositoryItem.OvertimeType, OvertimeTypeTemplate.GetTemplate(), null, new OvertimeTypeFilterContext { IsEmployee = true });

            m_StartDatePicker = new TELRIRIXDatePickerLayout(TranslationManager.GetTranslation(TranslationType.Date), string.Empty, true);
            // Only the start date is wired, because the all-day duration is looked up for the
            // start date.
            m_StartDatePicker.OnDateChange = OnDatePickerChanged;
            m_EndDatePicker = new TELRIRIXDatePickerLayout(TranslationManager.GetTranslation(TranslationType.Date_To), string.Empty, true);

            m_StartTime = new TELRIRIXTimePickerLayout(TranslationManager.GetTranslation(TranslationType.Start_Time), string.Empty, true);
            m_StartTime.OnRightLabelChanged = OnTimeChanged;
            m_EndTime = new TELRIRIXTimePickerLayout(TranslationManager.GetTranslation(TranslationType.End_Time), string.Empty, true);
            m_EndTime.OnRightLabelChanged = OnTimeChanged;
            m_Duration = new TELRIRIXRightButtonLayout(TranslationManager.GetTranslation(TranslationType.Duration), "0:00", true);
            m_Duration.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Xamarin.Forms.Command(() => ShowDurationEntry()) });

            m_IsAllDay = new TELRIRIXCheckBoxLayout(TranslationManager.GetTranslation(TranslationType.All_Day), null);
            m_IsAllDay.OnBoxClicked = OnAllDayChkClicked;

            m_WorkDescription = new TELRIRIXEditorLayout(TranslationManager.GetTranslation(TranslationType.Description), 120);

            RenderTitle(TranslationManager.GetTranslation(TranslationType.Flow_Time));
            RenderToolbar();
            // RenderToolbar runs before RenderPage, so a closed time flow can clear the Save and
            // Delete items that were already added.
            RenderPage();
        }

        public override void DisposePage()
        {
            m_TimeFlowObject = null;
            m_TimeFlowPosObject = null;

            m_StartDatePicker = null;

            m_StartTime = null;
            m_EndTime = null;

            m_IsAllDay = null;
        }

        public override void RenderPage()
        {
            if (m_TimeFlowPosObject != null)
            {
                m_TType.SetSelectedObject(m_TimeFlowPosObject.time_type_id, m_TimeFlowPosObject.time_type_id?.name);

                // Both pickers show the stored work date; the end picker is hidden further down
                // for stored entries.
                m_StartDatePicker.SetDatePickerText(m_TimeFlowPosObject.work_date.DateTime.ToLocalTime());
                m_EndDatePicker.SetDatePickerText(m_TimeFlowPosObject.work_date.DateTime.ToLocalTime());

                if (m_TimeFlowPosObject.work_start_time.HasValue)
                {
                    // Stored times are seconds since midnight, so 30600 shows as 08:30.
                    m_StartTime.SetTimePickerText(TimeSpan.FromSeconds(m_TimeFlowPosObject.work_start_time.Value));
                }
                else
                {
                    m_StartTime.SetRightLabelText(string.Empty);
                }

                if (m_TimeFlowPosObject.work_end_time.HasValue)
                {
                    m_EndTime.SetTimePickerText(TimeSpan.FromSeconds(m_TimeFlowPosObject.work_end_time.Value));
                }
                else
                {
                    m_EndTime.SetRightLabelText(string.Empty);
                }

                if (m_TimeFlowPosObject.duration.HasValue)
                {
                    // A stored duration is shown even when no times exist, as with entries whose
                    // duration was typed in manually.
                    m_Duration.SetRightLabelText(Common.Utils.FormatSeconds(m_TimeFlowPosObject.duration.Value));
                }

                if (m_TimeFlowPosObject.employee_overtime_type_id != null)
                {
                    m_EmployeeOverTType.SetSelectedObject(m_TimeFlowPosObject.employee_overtime_type_id, m_TimeFlowPosObject.employee_overtime_type_id.name);
                }

                m_IsAllDay.SetCheckedValue(m_TimeFlowPosObject.is_all_day);

                m_WorkDescription.SetEditorText(m_TimeFlowPosObject.work_description_text);

                m_TimeFlowObject = m_TimeFlowPosObject.time_flow_id;

                // With an end time present, the duration label is recalculated from both time
                // labels and replaces the stored value shown above.
                if (m_TimeFlowPosObject.work_end_time.HasValue)
                {
                    OnTimeChanged(m_EndTime, TimeSpan.FromSeconds(m_TimeFlowPosObject.work_end_time.Value));
                }

                // The type's rules are applied last, so a type that does not allow all day
                // unchecks the flag loaded above; OnAllDayChkClicked then sets the time rows to
                // match.
                OnTimeTypeChanged(m_TimeFlowPosObject.time_type_id);

                //Ausblenden wenn TimeFlowPos aus der Datenbank
                m_EndDatePicker.SetToUnEnabled(false, false);
                m_EndDatePicker.IsVisible = false;

                // Entries of a closed time flow become read-only: every input is disabled and the
                // toolbar is cleared, which removes Save and Delete.
                if (m_TimeFlowPosObject.time_flow_id != null && m_TimeFlowPosObject.time_flow_id.closed_state == ClosedStateType.Closed)
                {
                    m_TType.SetToUnEnabled(false, false);
                    m_StartDatePicker.SetToUnEnabled(false, false);
                    m_StartTime.SetToUnEnabled(false, false);
                    m_EndTime.SetToUnEnabled(false, false);
                    m_Duration.SetToUnEnabled(false, false);
                    m_IsAllDay.SetToUnEnabled(false, false);
                    m_WorkDescription.SetToUnEnabled(false);

                    ToolbarItems.Clear();
                }
            }
            else
            {
                m_StartDatePicker.SetDatePickerText(m_StartDate.ToLocalTime());

                if (m_EndDate != null)
                {
                    m_EndDatePicker.SetDatePickerText(((DateTime)m_EndDate).ToLocalTime());
                }
                else
                {
                    m_EndDatePicker.SetDatePickerText(m_StartDate.ToLocalTime());
                }

                // The duration starts blank for a new entry until times or the all-day flag fill
                // it.
                m_Duration.SetRightLabelText(string.Empty);

                var timeTypesForEmployee = RepositoryItem.TimeType.TimeTypesForEmployee();

                // When the employee has no time types, nothing is preselected, and Save stops with
                // the empty-type alert.
                if (timeTypesForEmployee.Any())
                {
                    //für den Mitarbeiter sind hier eigene Arbeitszeittypen zulässig
                    //wenn es eine eigene Tätigkeit gibt, dann automatisch diese auswählen
                    //ansonsten den krankheits-Arbeitszeittyp auswählen
                    time_type timeType = timeTypesForEmployee.FirstOrDefault(t => t.builtin_type_helper == "OwnUsage");

                    if (timeType != null)
                    {
                        m_TType.SetSelectedObject(timeType, timeType.name);
                    }
                    else
                    {
                        time_type timeType2 = timeTypesForEmployee.FirstOrDefault(t => t.builtin_type_helper == "Sickness");

                        if (timeType2 != null)
                        {
                            m_TType.SetSelectedObject(timeType2, timeType2.name);
                        }
                        else
                        {
                            m_TType.SetSelectedObject(timeTypesForEmployee.First(), timeTypesForEmployee.First().name);
                        }
                    }

                    //wenn der Arbeitszeittyp ganztags sein kann, dann der Status Ganztags setzen
                    time_type type = m_TType.GetSelectedObject();

                    // The all-day state is preset here; OnTimeTypeChanged below then enables the
                    // checkbox, and its call to OnAllDayChkClicked computes the same day cost
                    // again.
                    if (type.can_all_day)
                    {
                        m_IsAllDay.SetCheckedValue(true);
                        m_StartTime.SetToUnEnabled(false, false);
                        m_StartTime.SetEmptyText();
                        m_EndTime.SetToUnEnabled(false, false);
                        m_EndTime.SetEmptyText();
                        m_Duration.SetRightLabelText(Common.Utils.FormatSeconds(EmployeeCostRepository.GetEmployeeDayCost(m_EmployeeObject, m_StartDatePicker.GetSelectedDate())));
                        m_Duration.SetToUnEnabled(false, false);
                    }

                    OnTimeTypeChanged(type);
                }
            }

            // A new StackLayout is built on each call, but the same row controls are reused, so
            // their current values carry over.
            var layout = new StackLayout { Padding = 5, Spacing = 0 };
            layout.Children.Add(m_TType);
            layout.Children.Add(m_StartDatePicker);
            layout.Children.Add(m_EndDatePicker);
            layout.Children.Add(m_StartTime);
            layout.Children.Add(m_EndTime);
            layout.Children.Add(m_Duration);
            layout.Children.Add(m_EmployeeOverTType);
            layout.Children.Add(m_IsAllDay);
            layout.Children.Add(m_WorkDescription);

            Content = new ScrollView { Content = layout };
        }

        public override void RenderToolbar()
        {
            // Delete is only offered when an existing entry was passed in.
            if (m_TimeFlowPosObject != null)
            {
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Delete), "control_deletebasket.png", OnDeleteButtonClicked, ToolbarItemOrder.Primary, 0));
            }

            ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Save), "control_save.png", OnSaveButtonClicked, ToolbarItemOrder.Primary, 1));
        }

        #endregion

        #region --Events

        void OnTimeChanged(object sender, TimeSpan newTime)
        {
            // Times are seconds since midnight. A duration is shown only when end is after start
            // and both labels have text: 08:00 to 16:30 gives 59400 − 28800 = 30600, while 16:30
            // to 08:00 blanks the label.
            int startTime = m_StartTime.GetSelectedTime();

            int endTime = m_EndTime.GetSelectedTime();

            if (endTime > startTime && m_StartTime.GetRightLabelText() != string.Empty && m_EndTime.GetRightLabelText() != string.Empty)
            {
                m_Duration.SetRightLabelText(Common.Utils.FormatSeconds(endTime - startTime));
            }
            else
            {
                m_Duration.SetRightLabelText(string.Empty);
            }
        }

        void OnTimeTypeChanged(time_type timeTypeObj)
        {
            // The overtime row is enabled only for types with overtime_available; otherwise it is
            // disabled and its selection cleared, so Save reads no overtime type for such types.
            if (timeTypeObj.overtime_available == true)
            {
                m_EmployeeOverTType.SetToUnEnabled(true, false);
            }
            else
            {
                m_EmployeeOverTType.SetToUnEnabled(false, true);
                m_EmployeeOverTType.SetSelectedObject(null, "");
            }

            // The all-day box is usable only for types with can_all_day; for any other type it is
            // disabled and unchecked.
            if (timeTypeObj.can_all_day == true)
            {
                m_IsAllDay.SetToUnEnabled(true, false);
            }
            else
            {
                m_IsAllDay.SetToUnEnabled(false, true);
                m_IsAllDay.SetCheckedValue(false);
            }

            // Always ends by syncing the time and duration rows with the checkbox state.
            OnAllDayChkClicked();
        }

        void ShowDurationEntry()
        {
            // All-day durations come from regular working time, so manual entry is blocked while
            // the box is checked.
            if (m_IsAllDay.IsChecked == true)
            {
                return;
            }

            TimeFlowPosInfo.ShowDurationEntry(this, m_StartTime.GetRightLabelText(), m_EndTime.GetRightLabelText(), m_Duration.GetRightLabelText());

            // ChangedDuration is a single shared callback on TimeFlowPosInfo; it is reassigned on
            // every tap so that it updates this page's rows.
            TimeFlowPosInfo.ChangedDuration = (DurationObj) =>
            {
                if (DurationObj.IsDeleted == true)
                {
                    // Deleting resets the duration to 0:00 and sets both times to the current time
                    // without seconds; equal times are rejected by Save until one of them is
                    // changed.
                    m_Duration.SetRightLabelText("0:00");
                    m_StartTime.SetTimePickerText(DateTime.Now.TimeOfDay.TrimSeconds());
                    m_EndTime.SetTimePickerText(DateTime.Now.TimeOfDay.TrimSeconds());
                }
                else
                {
                    if (DurationObj.HasChanged)
                    {
                        // A manual duration clears both times, which is what makes Save treat it
                        // as a long-term duration without start and end.
                        m_Duration.SetRightLabelText(DurationObj.Duration);
                        m_StartTime.SetEmptyText();
                        m_EndTime.SetEmptyText();
                    }
                }
            };
        }

        async void OnSaveButtonClicked()
        {
            time_type timeTypeObj = m_TType.GetSelectedObject();

            if (timeTypeObj == null)
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Information), TranslationManager.GetTranslation(TranslationType.TypeList_Empty), TranslationManager.GetTranslation(TranslationType.Ok));
                return;
            }

            string description = m_WorkDescription.GetEditorText();

            // A description is mandatory only for the built-in Sickness and BadWeather types; the
            // builtin_type_helper check lets types without a helper skip this.
            if (string.IsNullOrEmpty(description) && !string.IsNullOrEmpty(timeTypeObj.builtin_type_helper))
            {
                if (timeTypeObj.builtin_type == TimeTypeBuiltinType.Sickness || timeTypeObj.builtin_type == TimeTypeBuiltinType.BadWeather)
                {
                    await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Information), TranslationManager.GetTranslation(TranslationType.Mandatory_Field_Is_Empty) + TranslationManager.GetTranslation(TranslationType.Description), TranslationManager.GetTranslation(TranslationType.Ok));
                    return;
                }
            }

            int startTime = m_StartTime.GetSelectedTime();

            int endTime = m_EndTime.GetSelectedTime();

            // The duration is parsed back from the label text, so it reflects manual entries as
            // well as computed values.
            int duretion = TimeFlowPosInfo.GetDuration(m_Duration.GetRightLabelText());

            string startT = m_StartTime.GetRightLabelText();
            string endT = m_EndTime.GetRightLabelText();
            // An entry counts as long-term when it has no start or end time and a duration above
            // 60, such as a manual duration after ShowDurationEntry cleared the times. All-day
            // entries usually also land here, since their times are cleared and their day cost is
            // above 60.
            bool isLongtermDuration = string.IsNullOrEmpty(startT) && string.IsNullOrEmpty(endT) && duretion > 60;
            // Inside this branch, only an all-day entry with no regular working time (duration 0
            // or less) is rejected; the message names the employee and the German weekday of the
            // start date. Other entries fall through to building the object.
            if (isLongtermDuration || (m_IsAllDay.IsChecked && duretion <= 0))
            {
                if (m_IsAllDay.IsChecked && duretion <= 0)
                {
                    string weekDay = m_StartDatePicker.GetSelectedDate().ToString("dddd", new CultureInfo("de-DE"));
                    await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Information), $"Bei dem Mitarbeiter '{m_EmployeeObject.address_id.full_name}' ist für den Wochentag '{weekDay}' keine Regelarbeitszeit definiert.", TranslationManager.GetTranslation(TranslationType.Ok));
                    return;
                }
            }
            else if ((!m_IsAllDay.IsChecked && startTime >= endTime) || string.IsNullOrEmpty(startT) || string.IsNullOrEmpty(endT))
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Information), TranslationManager.GetTranslation(TranslationType.Time_Incorrect), TranslationManager.GetTranslation(TranslationType.Ok));
                return;
            }

            // A fresh object is built even when editing, so the caller gets the entered values
            // rather than m_TimeFlowPosObject.
            time_flow_pos timeObj = new time_flow_pos { time_type_id = timeTypeObj, work_description_text = description, employee_overtime_type_id = m_EmployeeOverTType.GetSelectedObject() };
            timeObj.work_date = m_StartDatePicker.GetSelectedDate();
            timeObj.is_all_day = m_IsAllDay.IsChecked;

            // The duration comes from one of three sources: the day cost for the start date when
            // all day is checked, the manual long-term duration with no times stored, or end minus
            // start with both times stored.
            if (m_IsAllDay.IsChecked == true)
            {
                timeObj.duration = EmployeeCostRepository.GetEmployeeDayCost(m_EmployeeObject, m_StartDatePicker.GetSelectedDate());
            }
            else if (isLongtermDuration)
            {
                timeObj.duration = duretion;
            }
            else
            {
                timeObj.work_start_time = startTime;
                timeObj.work_end_time = endTime;
                timeObj.duration = endTime - startTime;
            }

            // The overtime type is assigned again only when the overtime row shows text.
            if (m_EmployeeOverTType.GetRightLabelText() != string.Empty)
            {
                timeObj.employee_overtime_type_id = m_EmployeeOverTType.GetSelectedObject();
            }

            DateTime endDate = m_EndDatePicker.GetSelectedDate();

            // An end date on or before the work date collapses to DateTime.MinValue: a work date
            // of the 3rd with an end on the 3rd gives MinValue, while an end on the 5th is passed
            // on unchanged.
            if (endDate.Date <= timeObj.work_date.Date)
            {
                endDate = DateTime.MinValue;
            }
            // The page is popped before the callback runs, so the caller continues after this page
            // is gone.
            PopPage();

            DoGetUpdateStatus?.Invoke(timeObj, endDate);
        }

        async void OnDeleteButtonClicked()
        {
            // Yes is the accept choice, so true means the user picked Yes.
            bool action = await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Delete), TranslationManager.GetTranslation(TranslationType.Delete_Item_Really), TranslationManager.GetTranslation(TranslationType.Yes), TranslationManager.GetTranslation(TranslationType.No));

            if (action == true)
            {
                DoDeleteStatus?.Invoke();
            }

            // The page closes whether or not the delete was confirmed.
            PopPage();
        }

        void OnDatePickerChanged(DateTime date)
        {
            // Only all-day durations depend on the date; timed durations keep their label.
            if (m_IsAllDay.IsChecked == true)
            {
                m_Duration.SetRightLabelText(Common.Utils.FormatSeconds(EmployeeCostRepository.GetEmployeeDayCost(m_EmployeeObject, m_StartDatePicker.GetSelectedDate())));
            }
        }

        void OnAllDayChkClicked()
        {
            // When checked, both time rows are emptied and disabled, and the duration is locked to
            // the employee's day cost for the start date.
            if (m_IsAllDay.IsChecked == true)
            {
                m_StartTime.SetToUnEnabled(false, false);
                m_StartTime.SetEmptyText();
                m_EndTime.SetToUnEnabled(false, false);
                m_EndTime.SetEmptyText();
                m_Duration.SetRightLabelText(Common.Utils.FormatSeconds(EmployeeCostRepository.GetEmployeeDayCost(m_EmployeeObject, m_StartDatePicker.GetSelectedDate())));
                m_Duration.SetToUnEnabled(false, false);
            }
            else
            {
                m_StartTime.SetToUnEnabled(true, false);
                m_EndTime.SetToUnEnabled(true, false);
                m_Duration.SetToUnEnabled(true, false);

                // When unchecked, the rows are re-enabled, and the duration is recalculated only
                // if end is after start; otherwise the previous label stays.
                int startTime = m_StartTime.GetSelectedTime();

                int endTime = m_EndTime.GetSelectedTime();

                if (endTime > startTime)
                {
                    m_Duration.SetRightLabelText(Common.Utils.FormatSeconds(endTime - startTime));
                }
            }
        }

        #endregion
    }
}
