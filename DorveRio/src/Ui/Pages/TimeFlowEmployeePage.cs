/*
 * Edits one employee's time-flow record and its dated time entries. The constructor builds a fixed
 * user field, start and end date pickers and a transactions frame. RenderPage fills them from the
 * record, and RenderTimeFlowPosList draws the entries as a grid. Adding or editing an entry opens
 * TimeFlowTimePage, whose callbacks change the in-memory list m_TimeFlowPosList, redraw it and
 * pull the pickers to the entries' date range through SetMaxEndDate; for additions they also store
 * everything through SaveData. A new record is created only on its first save, so m_TimeFlowObject
 * stays null until then, and stored objects change only inside write transactions on
 * CommonSettings.DbRepository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Realms;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using Xamarin.Forms;

namespace DorveRio.Ui.Pages
{
    public class TimeFlowEmployeePage : TELRIRIXContentPage
    {
        /// <summary>
        /// Employee whose entries are edited; its address full name labels the user field.
        /// </summary>
        private employee m_EmployeeObject;
        /// <summary>
        /// The record being edited. It is null for a new page until SaveData creates it through
        /// SaveIfNew, and the read-only state, the toolbar items and the reload of entries all
        /// depend on it.
        /// </summary>
        private time_flow m_TimeFlowObject;
        /// <summary>
        /// Disabled selector holding the employee. SaveData takes the employee from here rather
        /// than from m_EmployeeObject, and stops with an alert if nothing is selected.
        /// </summary>
        private TELRIRIXSelectListObjectLayout<employee> m_UserName;
        private TELRIRIXDatePickerLayout m_StartDate;
        private TELRIRIXDatePickerLayout m_EndDate;
        /// <summary>
        /// Frame showing the entry grid and the add button. Its GetItemCount decides whether
        /// SaveData writes the entries and whether the add dialog is offered an end date.
        /// </summary>
        private TELRIRIXHeaderControlFrame m_TimeAbsentList;

        /// <summary>
        /// Entries shown in the grid, in list order. Stored entries loaded from the repository sit
        /// beside new ones from the add dialog, which stay unsaved until SaveData writes them.
        /// </summary>
        private List<time_flow_pos> m_TimeFlowPosList;

        /// <summary>
        /// Set by the opening page and called without arguments when this page disappears and after
        /// a delete, so the opener has to re-read any state it needs.
        /// </summary>
        public Action DoGetUpdateStatus;


        /// <summary>
        /// Builds every control before the three render calls at the end, because RenderPage and
        /// RenderToolbar read all the fields. The add image in the frame header opens the entry
        /// dialog.
        /// </summary>
        public TimeFlowEmployeePage(employee employeeObject, time_flow timeFlowObject = null)
        {
            m_EmployeeObject = employeeObject;
            m_TimeFlowObject = timeFlowObject;

            m_UserName = new TELRIRIXSelectListObjectLayout<employee>(BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.TimeFlow_User), BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_Select), BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.TimeFlow_User));
            // The employee is fixed by the caller and can't be changed on this page.
            m_UserName.SetToUnEnabled();

            m_StartDate = new TELRIRIXDatePickerLayout(BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_StartDate), "");
            m_EndDate = new TELRIRIXDatePickerLayout(BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_EndDate), "");

            m_TimeAbsentList = new TELRIRIXHeaderControlFrame(BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_Transactions));

            var addControl = m_TimeAbsentList.AddHeaderImage("control_add.png", BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_Add));
            var addVacationGestureRecognizer = new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    ShowAddTimeFlowTime();
                })
            };
            addControl.GestureRecognizers.Add(addVacationGestureRecognizer);

            // Must exist before RenderPage, which fills or reads it.
            m_TimeFlowPosList = new List<time_flow_pos>();

            RenderTitle(BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.TimeFlow_AddArticleTime));
            RenderToolbar();
            RenderPage();
        }

        /// <summary>
        /// Nulls every field, so the rendering, entry and save methods, which dereference them,
        /// cannot run after this.
        /// </summary>
        public override void DisposePage()
        {
            m_EmployeeObject = null;
            m_TimeFlowObject = null;
            m_UserName = null;
            m_StartDate = null;
            m_EndDate = null;
            m_TimeAbsentList = null;
            m_TimeFlowPosList = null;

        }

        /// <summary>
        /// Fills the controls from the record, then builds the scrolling layout. A closed record
        /// gets locked pickers and no add button; a new page only shows the employee.
        /// </summary>
        public override void RenderPage()
        {
            if (m_TimeFlowObject != null)
            {
                m_UserName.SetSelectedObject(m_EmployeeObject, m_EmployeeObject.address_id.full_name);
                // Stored dates are converted to local time for display.
                m_StartDate.SetDatePickerText(m_TimeFlowObject.start_date.DateTime.ToLocalTime());

                if (m_TimeFlowObject.end_date != null)
                {
                    m_EndDate.SetDatePickerText(m_TimeFlowObject.end_date.Value.DateTime.ToLocalTime());

                }
                else if (m_TimeFlowObject.IsManaged)
                {
                    // A stored record without an end date shows its start as the end, matching
                    // SaveData, which clears the end date when both fall on the same day.
                    m_EndDate.SetDatePickerText(m_TimeFlowObject.start_date.DateTime.ToLocalTime());

                }

                if (m_TimeFlowObject.closed_state == Calnotor.ERP.Shared.ClosedStateType.Closed)
                {
                    m_StartDate.SetToUnEnabled();
                    m_EndDate.SetToUnEnabled();

                    m_TimeAbsentList.ShowHideAddButton(false);
                }
            }
            else
            {
                m_UserName.SetSelectedObject(m_EmployeeObject, m_EmployeeObject.address_id.full_name);
            }
            // Passing the record reloads its entries from the repository; on a new page it is null
            // and the empty in-memory list is drawn.
            RenderTimeFlowPosList(m_TimeFlowObject);

            var stack = new StackLayout
            {
                Padding = new Thickness(0, 5, 0, 0),
                Spacing = 1,
                Children =
                {
                    m_UserName,

                    m_StartDate,
                    m_EndDate,

                    m_TimeAbsentList,

                    Ui.Extensions.PageFooter.GetHomePageFooter()
                }
            };

            Content = new ScrollView() { Content = stack };
        }

        /// <summary>
        /// A closed record only gets a Correction item, and only when its id is zero or less. An
        /// open or new record gets Close, plus Delete once a record exists. CorrectionTimeFlow
        /// clears and rebuilds these items after reopening.
        /// </summary>
        public override void RenderToolbar()
        {
            if (m_TimeFlowObject != null && m_TimeFlowObject.closed_state == Calnotor.ERP.Shared.ClosedStateType.Closed)
            {
                if (m_TimeFlowObject.id <= 0)
                    ToolbarItems.Add(new ToolbarItem(BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_Correction), "control_correct.png", CorrectionTimeFlow, ToolbarItemOrder.Secondary));
            }
            else
            {
                if (m_TimeFlowObject != null)
                {
                    ToolbarItems.Add(new ToolbarItem(BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_Delete), "control_deletebasket.png", DeleteButton_Click, ToolbarItemOrder.Secondary));
                }
                ToolbarItems.Add(new ToolbarItem(BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_Close), "control_book.png", OnSaveCloseClicked, ToolbarItemOrder.Secondary, 2));
            }
        }

        public override void RenderTitle(string title)
        {

            Title = title;

        }

        /// <summary>
        /// Creates the record for the selected employee on first use, then copies the picker dates
        /// into it. Nothing is written here if the record is not managed.
        /// </summary>
        private void SaveIfNew()
        {
            if (m_TimeFlowObject == null)
                m_TimeFlowObject = Repositories.TimeFlowRepository.CreateUserTimeFlow(m_UserName.GetSelectedObject());

            if (m_TimeFlowObject.IsManaged)
            {

                using (var transaction = CommonSettings.DbRepository.BeginWrite())
                {

                    m_TimeFlowObject.start_date = m_StartDate.GetSelectedDate();
                    m_TimeFlowObject.end_date = m_EndDate.GetSelectedDate();
                    CommonSettings.DbRepository.SaveObj(m_TimeFlowObject);

                    transaction.Commit();
                }

            }
        }

        /// <summary>
        /// Pulls the pickers to the date range of the entries and stores that range on a managed
        /// record.
        /// </summary>
        private void SetMaxEndDate()
        {
            // The pickers follow the entries even before the record exists, so a new record is first
            // saved with the range of its entries.
            {
                if (m_TimeFlowPosList.Count > 0)
                {
                    // Ordered latest first, so First gives the end and Last the start. Example:
                    // entries on the 3rd, 7th and 5th set the start to the 3rd and the end to the
                    // 7th, both reduced to local dates.
                    var listOrdered = m_TimeFlowPosList.OrderByDescending(t => t.work_date);

                    var endDate = listOrdered.First().work_date;
                    m_EndDate.SetDatePickerText(endDate.ToLocalTime().Date);

                    var startDate = listOrdered.Last().work_date;
                    m_StartDate.SetDatePickerText(startDate.ToLocalTime().Date);

                }

                else
                {
                    // With no entries the range collapses to one day: the end equals the start.
                    m_EndDate.SetDatePickerText(m_StartDate.GetSelectedDate());


                }

                // A new or unmanaged record only keeps the dates in the pickers; SaveIfNew copies
                // them into the record later.
                if (m_TimeFlowObject != null && m_TimeFlowObject.IsManaged)
                {

                    using (var transaction = CommonSettings.DbRepository.BeginWrite())
                    {

                        m_TimeFlowObject.start_date = m_StartDate.GetSelectedDate();
                        m_TimeFlowObject.end_date = m_EndDate.GetSelectedDate();
                        CommonSettings.DbRepository.SaveObj(m_TimeFlowObject);

                        transaction.Commit();
                    }

                }

            }
        }

        /// <summary>
        /// Draws the entries. Pass the record to reload them from the repository first, or null to
        /// redraw the in-memory list after a change from the entry dialog.
        /// </summary>
        private void RenderTimeFlowPosList(time_flow timeFlowObject = null)
        {
            if (timeFlowObject != null)
            {
                // Cleared first so a reload never duplicates entries.
                m_TimeFlowPosList.Clear();
                var tfpList = Repositories.TimeFlowPosRepository.GetTimeFlowPos(m_TimeFlowObject);
                if (tfpList.Any())
                {
                    foreach (var item in tfpList)
                    {
                        m_TimeFlowPosList.Add(item);
                    }
                }
            }

            m_TimeAbsentList.ClearContent();

            // Editing is allowed on a new page or an open record; only then are the edit column
            // and the tap handlers added.
            var isEnabled = (timeFlowObject == null || (timeFlowObject != null && timeFlowObject.closed_state == Calnotor.ERP.Shared.ClosedStateType.Open));

            if (m_TimeFlowPosList.Count > 0)
            {
                // The date column is twice this width (150), the two time columns take 75 each,
                // and the text column takes the rest.
                double width = 75;

                TELRIRIXGrid grid = new TELRIRIXGrid();
                grid.AddRow(60);
                grid.AddHeaderColValue(0, BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.TimeFlow_Date), width * 2);
                grid.AddHeaderColValue(1, BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_From), width);
                grid.AddHeaderColValue(2, BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_To), width);
                grid.AddHeaderColValue(3, BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_Article) + "/" + BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_User), 2, Xamarin.Forms.GridUnitType.Star);

                if (isEnabled)
                {
                    grid.AddHeaderColValue(4, "", Fontsheet.DefaultImgWidth + 2);
                }


                var listOrdered = m_TimeFlowPosList.OrderByDescending(t => t.work_date);

                // Rows follow list order, so entries added later appear at the end.
                for (int i = 0; i < m_TimeFlowPosList.Count; i++)
                {
                    var tfp = m_TimeFlowPosList[i];
                    grid.AddRow(60);

                    //Datumsspaltenwert(n)
                    var date_format_label = grid.AddRowColValue(0, tfp.work_date.ToDateFormat(), "control_articletime.png", TextAlignment.Center);
                    // The edit handler finds the entry through this binding context.
                    date_format_label.BindingContext = tfp;

                    // A time of zero or none shows as blank; a null time compares false against 0.
                    var day_label = grid.AddRowColValue(1, tfp.work_start_time > 0 ? Utils.FormatSeconds(tfp.work_start_time.Value) : "");

                    //Endspaltenwert(n)
                    var end_time_label = grid.AddRowColValue(2, tfp.work_end_time > 0 ? Utils.FormatSeconds(tfp.work_end_time.Value) : "");

                    // A missing duration is shown as zero.
                    var durationString = BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.TimeFlow_Duration) + ": " + Utils.FormatSeconds(tfp.duration ?? 0);

                    // A missing employee or time type leaves that part blank through the
                    // null-conditional operators.
                    var infotext = tfp.employee_id?.address_id.forename + " " + tfp.employee_id?.address_id.name + " (" + durationString + ")\n" + tfp.time_type_id?.name;
                    var infoLabel = grid.AddRowColValue(3, infotext, "", TextAlignment.Start);

                    if (isEnabled)
                    {
                        // Each view gets its own recognizer from this local function, and all of
                        // them route to the date label, which carries the entry.
                        TapGestureRecognizer CreateEditGesture() => new TapGestureRecognizer
                        {
                            Command = new Command(() =>
                            {
                                OnTimeFlowPosTapped(date_format_label, null);
                            })
                        };

                        date_format_label.GestureRecognizers.Add(CreateEditGesture());
                        day_label.GestureRecognizers.Add(CreateEditGesture());
                        end_time_label.GestureRecognizers.Add(CreateEditGesture());
                        infoLabel.GestureRecognizers.Add(CreateEditGesture());

                        var img_view = grid.AddImageRowColValue(4, "control_edit_color.png");
                        img_view.GestureRecognizers.Add(CreateEditGesture());
                    }

                }

                // The row count minus the header row is the number of entries handed to the frame.
                m_TimeAbsentList.AddView(grid, grid.RowDefinitions.Count - 1);
                m_TimeAbsentList.ShowFrameContent();

                // With entries present the pickers are locked, since SetMaxEndDate derives them
                // from the entries.
                m_StartDate.SetToUnEnabled();
                m_EndDate.SetToUnEnabled();
            }
            else
            {
                // Without entries the pickers are unlocked again, but only while editing is
                // allowed.
                if (isEnabled)
                {
                    m_StartDate.SetToUnEnabled(true);
                    m_EndDate.SetToUnEnabled(true);
                }
            }

        }

        /// <summary>
        /// Opens the entry dialog starting at the picker start date. An end date is offered only
        /// while the list is empty, so only the first addition can cover a range of days.
        /// </summary>
        private void ShowAddTimeFlowTime()
        {
            DateTime? endDate = m_EndDate.GetSelectedDate();
            if (m_TimeAbsentList.GetItemCount() > 0)
                endDate = null;

            var timeFlowTimePage = new TimeFlowTimePage(m_EmployeeObject, m_StartDate.GetSelectedDate(), null, endDate);
            PushPage(timeFlowTimePage);

            // Receives the new entry and an end date. DateTime.MinValue means a single entry. Any
            // other value expands the entry into copies, one per day in the range where the
            // employee's day cost is above zero, and the returned entry itself is not added.
            // Entries take the current record, which is still null on a new page until SaveData
            // links them.
            timeFlowTimePage.DoGetUpdateStatus = delegate (time_flow_pos pos, DateTime endDateObj)
            {
                pos.time_flow_id = m_TimeFlowObject;
                pos.employee_id = m_UserName.GetSelectedObject();

                if (endDateObj == DateTime.MinValue)
                {
                    m_TimeFlowPosList.Add(pos);
                }
                else
                {
                    var startDate = pos.work_date.Date;
                    var loopDate = pos.work_date.Date;

                    // Example: work date the 1st and end the 3rd. i runs from 0 to 3, giving the
                    // 1st, 2nd, 3rd and 4th. The 4th fails the inner check and then ends the loop,
                    // so that inner check keeps the range inclusive without going past the end.
                    for (int i = 0; loopDate >= startDate && loopDate <= endDateObj; i++)
                    {
                        loopDate = startDate.AddDays(i);

                        if (loopDate <= endDateObj && Repositories.EmployeeCostRepository.GetEmployeeDayCost(pos.employee_id, loopDate) > 0)
                        {
                            var newTimeFlowPosp = new time_flow_pos()
                            {
                                time_flow_id = pos.time_flow_id,
                                employee_id = pos.employee_id,
                                time_type_id = pos.time_type_id,
                                work_description_text = pos.work_description_text,

                                work_date = loopDate,
                                is_all_day = pos.is_all_day,
                                duration = pos.duration,
                                work_start_time = pos.work_start_time,
                                work_end_time = pos.work_end_time,
                                employee_overtime_type_id = pos.employee_overtime_type_id
                            };

                            m_TimeFlowPosList.Add(newTimeFlowPosp);
                        }
                    }
                }


                // Order matters: redraw from memory, move the pickers to the new range, then save,
                // so that SaveIfNew creates the record with that range.
                RenderTimeFlowPosList(null);
                SetMaxEndDate();

                SaveData();
            };
        }

        /// <summary>
        /// Edits an existing entry through the same dialog. The sender must be a label whose
        /// binding context is the entry.
        /// </summary>
        private void OnTimeFlowPosTapped(object sender, EventArgs args)
        {
            TELRIRIXLabel label = (TELRIRIXLabel)sender;
            if (label != null)
            {
                var currentTimeFlowPos = (time_flow_pos)label.BindingContext;

                if (currentTimeFlowPos != null)
                {
                    var absenceTimePage = new TimeFlowTimePage(m_EmployeeObject, m_StartDate.GetSelectedDate(), currentTimeFlowPos);
                    PushPage(absenceTimePage);

                    // Copies the dialog's values into the entry inside a write transaction, since
                    // a stored Realm object can change only inside one. The end date is ignored,
                    // so editing never spreads an entry over several days.
                    absenceTimePage.DoGetUpdateStatus = delegate (time_flow_pos timeFlowPos, DateTime endDateObj)
                    {
                        using (var transaction = CommonSettings.DbRepository.BeginWrite())
                        {
                            currentTimeFlowPos.time_type_id = timeFlowPos.time_type_id;
    
                            currentTimeFlowPos.work_date = timeFlowPos.work_date;
                            currentTimeFlowPos.work_start_time = timeFlowPos.work_start_time;
                            currentTimeFlowPos.work_end_time = timeFlowPos.work_end_time;

                            currentTimeFlowPos.is_all_day = timeFlowPos.is_all_day;
                            currentTimeFlowPos.duration = timeFlowPos.duration;
                            currentTimeFlowPos.employee_overtime_type_id = timeFlowPos.employee_overtime_type_id;

                            currentTimeFlowPos.work_description_text = timeFlowPos.work_description_text;

                            CommonSettings.DbRepository.SaveObj(currentTimeFlowPos);
                            transaction.Commit();
                        }

                        RenderTimeFlowPosList(null);
                        SetMaxEndDate();
                    };

                    // Removes the entry from the list and, if it is stored, from the database. An
                    // unsaved entry only leaves the list.
                    absenceTimePage.DoDeleteStatus = delegate
                    {
                        m_TimeFlowPosList.Remove(currentTimeFlowPos);
                        if (currentTimeFlowPos.IsManaged)
                        {
                            using (var transaction = CommonSettings.DbRepository.BeginWrite())
                            {
                                CommonSettings.DbRepository.Remove(currentTimeFlowPos);
                                transaction.Commit();
                            }
                        }

                        RenderTimeFlowPosList(null);
                        SetMaxEndDate();
                    };
                }
            }
        }

        /// <summary>
        /// Reopens a closed record after confirmation. It stores Open, shows the add button and
        /// reloads the entries, which relocks the pickers if any exist. It then rebuilds the
        /// toolbar, which now offers Delete and Close.
        /// </summary>
        private async void CorrectionTimeFlow()
        {
            bool answer = await DisplayAlert(BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_Hint), BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Question_Correction), BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_Ok), BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_Cancel));
            if (answer == true)
            {
                using (var transaction = CommonSettings.DbRepository.BeginWrite())
                {
                    m_TimeFlowObject.closed_state = Calnotor.ERP.Shared.ClosedStateType.Open;
                    CommonSettings.DbRepository.SaveObj(m_TimeFlowObject);
                    transaction.Commit();
                }

                ToolbarItems.Clear();

                m_TimeAbsentList.ShowHideAddButton(true);

                RenderTimeFlowPosList(m_TimeFlowObject);
                // With no entries, the reload has already unlocked both pickers; the end picker is
                // unlocked again here.
                if (m_TimeAbsentList.GetItemCount() <= 0)
                {
                    m_EndDate.SetToUnEnabled(true);
                }

                RenderToolbar();
            }
        }

        /// <summary>
        /// Stores the record and every listed entry. It stops with an alert if no employee is
        /// selected, or if there are neither entries nor a record. With isClose the record is also
        /// marked Closed, and the page is popped after the commit.
        /// </summary>
        private void SaveData(bool isClose = false)
        {
            var employeeObject = m_UserName.GetSelectedObject();
            if (employeeObject == null)
            {
                DisplayAlert(BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_Error),
                             BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.TimeFlow_User) + "\n" + BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_IsMissing),
                             BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_No));
                return;
            }

            if (m_TimeAbsentList.GetItemCount() <= 0 && m_TimeFlowObject == null)
            {
                DisplayAlert(BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_Error),
                             BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Question_TimeFlowIsMissing),
                             BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_No));
                return;
            }

            SaveIfNew();

            var transactionRepository = CommonSettings.DbRepository;
            using (var transaction = transactionRepository.BeginWrite())
            {
                if (isClose)
                {
                    m_TimeFlowObject.closed_state = Calnotor.ERP.Shared.ClosedStateType.Closed;

                    // Example: a start and an end both on the 4th in local time clear end_date,
                    // leaving a one-day record; RenderPage shows the end of such a record as its
                    // start.
                    DateTime startDate = m_TimeFlowObject.start_date.ToLocalTime().Date;
                    DateTime? endDate = (m_TimeFlowObject.end_date != null) ? m_TimeFlowObject.end_date.Value.ToLocalTime().Date : (DateTime?)null;
                    if (startDate == endDate)
                        m_TimeFlowObject.end_date = null;

                    transactionRepository.SaveObj(m_TimeFlowObject);
                }

                // Each entry gets the record, the employee and the employee's company, so entries
                // added before the record existed are linked to it now.
                if (m_TimeAbsentList.GetItemCount() > 0)
                {
                    for (int i = 0; i < m_TimeFlowPosList.Count; i++)
                    {
                        var tfp = m_TimeFlowPosList[i];
                        tfp.time_flow_id = m_TimeFlowObject;
                        tfp.company_id = employeeObject.company_id;
                        tfp.employee_id = employeeObject;

                        transactionRepository.SaveObj(tfp);
                    }
                }

                transaction.Commit();
            }

            if (isClose)
                PopPage();
        }

        /// <summary>
        /// Asks before closing; Cancel leaves everything unchanged.
        /// </summary>
        private async void OnSaveCloseClicked()
        {
            bool answer = await DisplayAlert(BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_Hint), BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Question_CloseTimeFlow), BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_Ok), BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_Cancel));
            if (answer == true)
            {
                SaveData(true);
            }
        }

        /// <summary>
        /// Saves without closing the record or the page.
        /// </summary>
        private void OnSaveButtonClicked()
        {
            SaveData();
        }

        /// <summary>
        /// After confirmation, deletes the record's entries through the repository and then the
        /// record itself. With no record, only the page is closed. The opener is notified before
        /// the page is popped.
        /// </summary>
        private async void DeleteButton_Click()
        {
            bool answer = await DisplayAlert(BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_Delete), BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Question_DeleteTimeFlow), BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_Ok), BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Common_Abort));
            if (answer == true)
            {
                if (m_TimeFlowObject != null)
                {
                    Repositories.TimeFlowPosRepository.DeleteTimeFlowItems(m_TimeFlowObject);
 
                    using (var transaction = CommonSettings.DbRepository.BeginWrite())
                    {
                        CommonSettings.DbRepository.Remove(m_TimeFlowObject);

                        transaction.Commit();
                    }
                }

                DoGetUpdateStatus?.Invoke();

                PopPage();

            }
        }

        /// <summary>
        /// Notifies the opener every time the page disappears, not only when it closes.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            DoGetUpdateStatus?.Invoke();
        }
    }
}
