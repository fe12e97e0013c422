/*
 * Books worked time for one employee on an incident, either as a new time_flow_pos or by editing
 * an existing one, and can copy the same booking to more employees. The constructor builds every
 * input control and then calls RenderToolbar and RenderPage. RenderPage fills the controls from
 * the edited position or from defaults, and the rendered frames show two in-memory lists: service
 * tags with optional durations and pending copies for additional employees. Nothing is written
 * until save. OnSaveButtonClicked validates times, warns about overlaps and day-hour overruns,
 * finds or creates the time_flow, and writes the main position and each copy through
 * SaveDataObject. Delete and save both call DoGetUpdateStatus.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Calnotor.ERP.Shared;
using Xamarin.Forms;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Utilities;
using DorveRio.Ui.Component;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Dialog;
using Calnotor.TableObjects;
using DorveRio.Repository;
using DorveRio.Ui.Layout.Template;
using Calnotor.Common;
using Rg.Plugins.Popup.Extensions;

namespace DorveRio.Ui.Pages
{
    public class TimeFlowIncidentPage : TELRIRIXContentPage
    {
        /// <summary>
        /// Incident the booking belongs to. It comes from the constructor argument, or else from
        /// the time flow. The constructor and RenderPage read its company and settlement fields, so
        /// it has to be non-null by then.
        /// </summary>
        public c_incident m_CIncidentObj;
        time_flow m_TimeFlow;
        /// <summary>
        /// Position being edited. Null means the page creates a new booking, and this choice drives
        /// the toolbar, the save path and whether rows can be tapped.
        /// </summary>
        time_flow_pos m_TimeFlowPosObj;

        TELRIRIXSelectListObjectLayout<employee> m_UserName;
        TELRIRIXSelectListObjectLayout<time_type> m_TType;
        TELRIRIXSelectListObjectLayout<overtime_type> m_EmployeeOverTType;
        TELRIRIXSelectListObjectLayout<overtime_type> m_CustomerOverTType;

        TELRIRIXDatePickerLayout m_StartDate;
        TELRIRIXTimePickerLayout m_StartTime;
        TELRIRIXTimePickerLayout m_EndTime;
        TELRIRIXRightButtonLayout m_Duration;
        TELRIRIXCheckBoxLayout m_UseWorkValue;

        TELRIRIXHeaderControlFrame m_AWorkTagFrame;
        TELRIRIXHeaderControlFrame m_TFPosWorkTagFrame;
        TELRIRIXHeaderControlFrame m_AdditionalUserFrame;

        /// <summary>
        /// Service tags for the booking, kept as detached objects. Save writes one stored row per
        /// entry for each saved position.
        /// </summary>
        List<time_flow_pos_work_tag> m_TimeFlowPosWorkTagList;
        /// <summary>
        /// Unsaved copies of the booking for additional employees. Save gives them the time flow,
        /// the incident and the overtime types.
        /// </summary>
        List<time_flow_pos> m_EmployeeTimeList;

        /// <summary>
        /// Invoked after a successful save or a confirmed delete so the calling page can refresh.
        /// </summary>
        public Action DoGetUpdateStatus;

        /// <summary>
        /// The incident falls back to the time flow's incident when none is passed. The controls
        /// are created before RenderToolbar and RenderPage because both read them.
        /// </summary>
        public TimeFlowIncidentPage(time_flow timeFlowObject, time_flow_pos timeFlowPosObject, c_incident newCincident = null)
        {
            m_TimeFlow = timeFlowObject;
            m_TimeFlowPosObj = timeFlowPosObject;

            m_CIncidentObj = newCincident;
            if (m_CIncidentObj == null)
            {
                if (m_TimeFlow != null)
                {
                    m_CIncidentObj = m_TimeFlow.c_incident_id;
                }
            }

            m_EmployeeTimeList = new List<time_flow_pos>();
            m_TimeFlowPosWorkTagList = new List<time_flow_pos_work_tag>();

            m_UserName = new TELRIRIXSelectListObjectLayout<employee>(TranslationManager.GetTranslation(TranslationType.Employee), TranslationManager.GetTranslation(TranslationType.Click_To_Select), TranslationManager.GetTranslation(TranslationType.Employee), true);
            // Employee selection is limited to the incident's company.
            m_UserName.SetSelectListPageInfo(RepositoryItem.Employee, EmployeeTemplate.GetTemplate(false), null,
                new ListFilter { FilterCompanyObj = m_CIncidentObj.company_id });

            m_TType = new TELRIRIXSelectListObjectLayout<time_type>(TranslationManager.GetTranslation(TranslationType.Time_Type), TranslationManager.GetTranslation(TranslationType.Click_To_Select), TranslationManager.GetTranslation(TranslationType.Time_Type), true);
            // Time types are filtered by the incident. A change of type goes to OnTimeTypeChanged
            // so the overtime selectors follow the type's rules.
            m_TType.SetSelectListPageInfo(RepositoryItem.TimeType, TimeTypeTemplate.GetTemplate(false), IncidentTimeType.IncidentOnSite,
                new TimeTypeFilterContext { IncidentObject = m_CIncidentObj });
            m_TType.OnRightLabelChanged = OnTimeTypeChanged;

            m_StartDate = new TELRIRIXDatePickerLayout(TranslationManager.GetTranslation(TranslationType.Date), string.Empty, true);
            m_StartTime = new TELRIRIXTimePickerLayout(TranslationManager.GetTranslation(TranslationType.StartTime), string.Empty, true);
            m_EndTime = new TELRIRIXTimePickerLayout(TranslationManager.GetTranslation(TranslationType.EndTime), string.Empty, true);
            // Both time pickers share one handler, which recomputes the shown duration whenever
            // either changes.
            m_StartTime.OnRightLabelChanged = OnTimeChanged;
            m_EndTime.OnRightLabelChanged = OnTimeChanged;

       

            // The duration starts at "0:00". Tapping it opens a manual duration entry, which can
            // replace start and end times.
            m_Duration = new TELRIRIXRightButtonLayout(TranslationManager.GetTranslation(TranslationType.Duration), "0:00", true);
            m_Duration.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    ShowDurationEntry();
                }),
            });

            m_UseWorkValue = new TELRIRIXCheckBoxLayout(TranslationManager.GetTranslation(TranslationType.TimeFlowPosPageHasPreis));
            m_EmployeeOverTType = new TELRIRIXSelectListObjectLayout<overtime_type>(TranslationManager.GetTranslation(TranslationType.EmployeeOvertimeType), string.Empty, TranslationManager.GetTranslation(TranslationType.EmployeeOvertimeType), true);
            m_EmployeeOverTType.SetSelectListPageInfo(RepositoryItem.OvertimeType, OvertimeTypeTemplate.GetTemplate(), null,
                new OvertimeTypeFilterContext { IsEmployee = true });
            // Overtime selections can be cleared by the user, so either overtime type may be null
            // at save.
            m_EmployeeOverTType.WithDeleteSelectedObject = true;

            m_CustomerOverTType = new TELRIRIXSelectListObjectLayout<overtime_type>(TranslationManager.GetTranslation(TranslationType.CustomerOvertimeType), string.Empty, TranslationManager.GetTranslation(TranslationType.CustomerOvertimeType), true);
            m_CustomerOverTType.SetSelectListPageInfo(RepositoryItem.OvertimeType, OvertimeTypeTemplate.GetTemplate(), null,
                new OvertimeTypeFilterContext { IsEmployee = false });
            m_CustomerOverTType.WithDeleteSelectedObject = true;

            m_TFPosWorkTagFrame = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.Service_Tag), settingsConfig: true);
            m_TFPosWorkTagFrame.SetShowHideButton();

            m_AWorkTagFrame = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.Service_Tag), settingsConfig: true);
            m_AWorkTagFrame.SetShowHideButton();
            // The service-tag frame is only visible for the feature levels this check accepts.
            m_AWorkTagFrame.IsVisible = CommonSettings.FeatureManagerInstance.IsProfiOrEnterprise();

            m_AdditionalUserFrame = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.Additional_Users), settingsConfig: true);
            m_AdditionalUserFrame.SetShowHideButton();

            RenderTitle(TranslationManager.GetTranslation(TranslationType.Time_Booking));
            RenderToolbar();
            RenderPage();
        }


        /// <summary>
        /// Releases references held by the page. Fields not listed here stay set.
        /// </summary>
        public override void DisposePage()
        {
            m_TimeFlow = null;
            m_TimeFlowPosObj = null;
            m_UserName = null;
            m_TType = null;
            m_EmployeeOverTType = null;
            m_CustomerOverTType = null;
            m_StartDate = null;
            m_StartTime = null;
            m_EndTime = null;
            m_AWorkTagFrame = null;
            m_AdditionalUserFrame = null;

            m_TimeFlowPosWorkTagList = null;
            m_EmployeeTimeList = null;
        }

        /// <summary>
        /// Fills the controls. In edit mode it loads the position's values and its stored service
        /// tags and locks everything if the time flow is closed. In create mode it presets the
        /// logged-in employee, a time type and the current time. Then it adds the tag and copy
        /// buttons for editable bookings, renders both lists and lays out the page.
        /// </summary>
        public override void RenderPage()
        {
            bool isClosed = false;

            if (m_TimeFlowPosObj != null)
            {
                m_UserName.SetSelectedObject(m_TimeFlowPosObj.employee_id, m_TimeFlowPosObj.employee_id.address_id.full_name);
                m_TType.SetSelectedObject(m_TimeFlowPosObj.time_type_id, m_TimeFlowPosObj.time_type_id.name);
                m_StartDate.SetDatePickerText(m_TimeFlowPosObj.work_date.DateTime.ToLocalTime());
                if (m_TimeFlowPosObj.work_start_time.HasValue)
                {
                    // Start and end times are stored as seconds since midnight, so 30600 is shown
                    // as 08:30.
                    m_StartTime.SetTimePickerText(TimeSpan.FromSeconds(m_TimeFlowPosObj.work_start_time.Value));
                }
                else
                {
                    m_StartTime.SetEmptyText();
                }

                if (m_TimeFlowPosObj.work_end_time.HasValue)
                {
                    m_EndTime.SetTimePickerText(TimeSpan.FromSeconds(m_TimeFlowPosObj.work_end_time.Value));
                }
                else
                {
                    m_EndTime.SetEmptyText();
                }

                m_Duration.SetRightLabelText(Utils.FormatSeconds(m_TimeFlowPosObj.duration.GetValueOrDefault()));

                m_UseWorkValue.SetCheckedValue(m_TimeFlowPosObj.use_work_value);

                if (m_TimeFlowPosObj.employee_overtime_type_id != null)
                {
                    m_EmployeeOverTType.SetSelectedObject(m_TimeFlowPosObj.employee_overtime_type_id, m_TimeFlowPosObj.employee_overtime_type_id.name);
                }

                if (m_TimeFlowPosObj.customer_overtime_type_id != null)
                {
                    m_CustomerOverTType.SetSelectedObject(m_TimeFlowPosObj.customer_overtime_type_id, m_TimeFlowPosObj.customer_overtime_type_id.name);
                }

                // Applied directly because setting the time type programmatically here is followed
                // by the overtime enable/disable rules for the loaded type.
                OnTimeTypeChanged(m_TimeFlowPosObj.time_type_id);

                // A closed time flow makes the booking read-only. Every control is disabled, the
                // copy frame is hidden, and clearing the toolbar leaves neither delete nor save.
                if (m_TimeFlowPosObj.time_flow_id.closed_state == ClosedStateType.Closed)
                {
                    isClosed = true;
                    m_AdditionalUserFrame.IsVisible = false;

                    m_UserName.SetToUnEnabled(false);
                    m_TType.SetToUnEnabled(false);
                    m_StartDate.SetToUnEnabled(false);
                    m_StartTime.SetToUnEnabled(false);
                    m_EndTime.SetToUnEnabled(false);
                    m_Duration.SetToUnEnabled(false);
                    m_UseWorkValue.SetToUnEnabled(false, true);
                    m_EmployeeOverTType.SetToUnEnabled(false);
                    m_CustomerOverTType.SetToUnEnabled(false);

                    ToolbarItems.Clear();
                }

                // Stored tags are copied into new detached objects. Later duration edits and
                // removals then only change this list, while the stored rows stay as they are
                // until save deletes and rewrites them.
                IQueryable<time_flow_pos_work_tag> pwt_list = TimeFlowPosWorkTagRepository.ObjectsToPushSync(m_TimeFlowPosObj);;
                if (pwt_list.Any())
                {
                    foreach (var pwt_obj in pwt_list)
                    {
                        m_TimeFlowPosWorkTagList.Add(new time_flow_pos_work_tag
                        {
                            time_flow_pos_id = pwt_obj.time_flow_pos_id,
                            article_work_tag_id = pwt_obj.article_work_tag_id,
                            duration = pwt_obj.duration
                        });
                    }
                }
            }
            else
            {
                // current logged UserName
                if (DeviceConfig.LastLoggedUser.address_id != null)
                {
                    // Preselects the employee linked to the logged-in user for the incident's
                    // company, if there is one.
                    employee emp_obj = RepositoryItem.Employee.CurrentLoggedEmployee(m_CIncidentObj.company_id);
                    if (emp_obj != null)
                        m_UserName.SetSelectedObject(emp_obj, emp_obj.address_id.full_name);
                }

                IQueryable<time_type> timeList = RepositoryItem.TimeType.TimeTypesForIncident(m_CIncidentObj);
                // For a stored incident with a settlement helper value and Helper settlement, only
                // time types settled by expense are offered for preselection.
                if (m_CIncidentObj.IsManaged && !string.IsNullOrEmpty(m_CIncidentObj.settlement_helper))
                {
                    if (m_CIncidentObj.settlement == CIncidentSettlementType.Helper)
                    {
                        timeList = timeList.Where(t => t.settlement_by_expense == true);
                    }
                }
                time_type preSelectedTimeObj = GetPreSelectedTimeType(timeList);
                if (preSelectedTimeObj != null)
                {
                    m_TType.SetSelectedObject(preSelectedTimeObj, preSelectedTimeObj.name);
                }

                // preset start and end time
                m_StartTime.SetTimePickerText(DateTime.Now.TimeOfDay.TrimSeconds());
                // Start and end both start at the current time to the minute, so the shown
                // duration is 0:00 until the user changes one of them.
                m_EndTime.SetTimePickerText(DateTime.Now.TimeOfDay.TrimSeconds());
            }
         

            // Tapping to add tags or copy to more users is only wired for editable bookings. A
            // closed booking shows its lists without these actions.
            if (!isClosed)
            {
                // add TimeFlowPosWorkTag Button
                m_AWorkTagFrame.AddHeaderImage("control_add.png", TranslationManager.GetTranslation(TranslationType.Add)).GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(() =>
                    {
                        OnArticleWorkTagAddClicked();
                    }),
                });

                // Additional Users
                m_AdditionalUserFrame.AddHeaderImage("control_copy.png", TranslationManager.GetTranslation(TranslationType.Copy)).GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(() =>
                    {
                        OnUserListButtonClicked();
                    }),
                });
            }

            RenderArticleWorkTag();
            RenderUserList();

            TELRIRIXHeaderStateInfo acceptance_state_info = new TELRIRIXHeaderStateInfo(TranslationManager.GetTranslation(TranslationType.Note_Time_Booking_Is_Later_Not_Active));
            // The note about later inactive bookings is shown only while the incident's acceptance
            // state is Unknown.
            if (m_CIncidentObj.accept_state != AcceptanceType.Unknown)
            {
                acceptance_state_info.IsVisible = false;
            }

            StackLayout mainLayout = new StackLayout()
            {
                Spacing = 1,
                Children =
                {
                    acceptance_state_info,
                    new TELRIRIXFrame
                    {
                        Content = new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Today) + DorveRio.Ui.Utilities.HelpClass.HelperClass.GetFullDayOfDate(DateTime.Today)) { HorizontalOptions = LayoutOptions.CenterAndExpand }
                    },
                    m_UserName,
                    m_TType,
                    m_StartDate,
                    m_StartTime,
                    m_EndTime,
                    m_Duration,
                    m_UseWorkValue,
                    m_EmployeeOverTType,
                    m_CustomerOverTType,
                    m_AWorkTagFrame,
                    m_AdditionalUserFrame,
                }
            };

            Content = new ScrollView
            {
                Content = mainLayout
            };
        }

        /// <summary>
        /// An open existing booking gets delete and save. A new booking only gets save. A closed
        /// one gets no toolbar items.
        /// </summary>
        public override void RenderToolbar()
        {
            if (m_TimeFlowPosObj != null && m_TimeFlowPosObj.time_flow_id.closed_state == ClosedStateType.Open)
            {
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Remove), "control_deletebasket.png", OnDeleteButtonClicked, ToolbarItemOrder.Primary, 1));
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Save), "control_save.png", OnSaveButtonClicked, ToolbarItemOrder.Primary, 1));
            }
            else if (m_TimeFlowPosObj == null)
            {
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Save), "control_save.png", OnSaveButtonClicked, ToolbarItemOrder.Primary, 1));
            }
        }

        /// <summary>
        /// Picks the default time type from the given list by settlement. Unknown and Member take
        /// the first type whose handled_as_helper is "OSM". Helper takes the first whose
        /// builtin_type_helper is "ScheduledWork". Any other settlement, or an empty
        /// settlement_helper, gives null, and then no type is preselected.
        /// </summary>
        time_type GetPreSelectedTimeType(IQueryable<time_type> typeList)
        {
            time_type timeTypeObj = null;
            if (!string.IsNullOrEmpty(m_CIncidentObj.settlement_helper))
            {
                switch (m_CIncidentObj.settlement)
                {
                    case CIncidentSettlementType.Unknown:
                    case CIncidentSettlementType.Member:
                        timeTypeObj = typeList.FirstOrDefault(t => t.handled_as_helper == "OSM");
                        break;
                    case CIncidentSettlementType.Helper:
                        timeTypeObj = typeList.FirstOrDefault(t => t.builtin_type_helper == "ScheduledWork");
                        break;
                    default:
                        break;
                }
            }

            return timeTypeObj;
        }

        /// <summary>
        /// Warns when the tag durations would exceed the start-to-end span. The tag being edited is
        /// left out of the sum and its new value added. With a span of 7200 s, another tag at 5400
        /// s and a new value of 3600 s, the total is 9000 s, which is more than 7200 s, so the
        /// alert shows. It only warns: the caller still stores the value.
        /// </summary>
        void CheckDurationSum(time_flow_pos_work_tag wtPos, int newDuration)
        {
            if (m_TimeFlowPosWorkTagList.Where(t => t != wtPos).Sum(t => t.duration.GetValueOrDefault()) + newDuration > GetStartEndTimeDifference())
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), TranslationManager.GetTranslation(TranslationType.Error_Article_Work_Tag_Duration), TranslationManager.GetTranslation(TranslationType.Message_OK));
            }
        }

        /// <summary>
        /// Span between end and start in seconds with seconds trimmed. If end is before start, the
        /// result is negative.
        /// </summary>
        int GetStartEndTimeDifference()
        {
            return (int)(m_EndTime.GetSelectedTimeSpan().TrimSeconds() - m_StartTime.GetSelectedTimeSpan().TrimSeconds()).TotalSeconds;
        }

        /// <summary>
        /// The duration label shows end minus start only when end is later and both pickers have
        /// text. For 08:00 and 09:30 that is 5400 s. In every other case it shows 0:00.
        /// </summary>
        void OnTimeChanged(object sender, TimeSpan newTime)
        {
            var startTime = m_StartTime.GetSelectedTime();
            var endTime = m_EndTime.GetSelectedTime();
            if (endTime > startTime && m_StartTime.GetRightLabelText() != string.Empty && m_EndTime.GetRightLabelText() != string.Empty)
            {
                m_Duration.SetRightLabelText(Utils.FormatSeconds(endTime - startTime));
            }
            else
            {
                m_Duration.SetRightLabelText("0:00");
            }
        }

        /// <summary>
        /// If the time type has no overtime, both overtime selectors are disabled and cleared. If
        /// the type is not invoicable, only the employee overtime stays usable and the customer one
        /// is cleared. Otherwise both are enabled.
        /// </summary>
        void OnTimeTypeChanged(time_type timeTypeObj)
        {
            if (!timeTypeObj.overtime_available)
            {
                m_EmployeeOverTType.SetToUnEnabled(false);
                m_CustomerOverTType.SetToUnEnabled(false);
                m_EmployeeOverTType.SetSelectedObject(null, "");
                m_CustomerOverTType.SetSelectedObject(null, "");
            }
            else if (timeTypeObj.invoicable == InvoicableTimeType.No)
            {
                m_EmployeeOverTType.SetToUnEnabled(true);
                m_CustomerOverTType.SetToUnEnabled(false);
                m_CustomerOverTType.SetSelectedObject(null, "");
            }
            else
            {
                m_EmployeeOverTType.SetToUnEnabled(true);
                m_CustomerOverTType.SetToUnEnabled(true);
            }
        }

        /// <summary>
        /// Opens the manual duration entry with the current start, end and duration. The callback
        /// is assigned on each call, so it replaces any earlier handler.
        /// </summary>
        void ShowDurationEntry()
        {
            TimeFlowPosInfo.ShowDurationEntry(this, m_StartTime.GetRightLabelText(), m_EndTime.GetRightLabelText(), m_Duration.GetRightLabelText());
            TimeFlowPosInfo.ChangedDuration = new Action<DurationObject>(obj =>
            {
                // Deleting the duration resets it to 0:00 and puts both times back to the current
                // time.
                if (obj.IsDeleted)
                {
                    m_Duration.SetRightLabelText("0:00");
                    m_StartTime.SetTimePickerText(DateTime.Now.TimeOfDay.TrimSeconds());
                    m_EndTime.SetTimePickerText(DateTime.Now.TimeOfDay.TrimSeconds());
                }
                else
                {
                    if (obj.HasChanged)
                    {
                        // A changed duration clears both times, leaving the duration as the only
                        // time figure for the booking.
                        m_Duration.SetRightLabelText(obj.Duration);
                        m_StartTime.SetEmptyText();
                        m_EndTime.SetEmptyText();
                    }
                }
            });
        }

        /// <summary>
        /// Lets the user pick several service tags. When the picker closes, each tag not already in
        /// the list is added without a duration, and the frame is rebuilt.
        /// </summary>
        void OnArticleWorkTagAddClicked()
        {
            
            SelectListPage<article_work_tag> select_page = new SelectListPage<article_work_tag>(TranslationManager.GetTranslation(TranslationType.Service_Tag), RepositoryItem.ArticleWorkTag,
                ArticleWorkTagTemplate.GetTemplate(true), true, false, false);
            this.PushPage(select_page);
            select_page.PageClose = new Action(() =>
            {
                foreach (var tag in select_page.SelectedObjects)
                {
                    // Duplicates are detected by Equals on the tag object, so picking a tag that
                    // is already listed adds nothing.
                    if (m_TimeFlowPosWorkTagList.FirstOrDefault(x => x.article_work_tag_id.Equals(tag.Item)) == null)
                        m_TimeFlowPosWorkTagList.Add(new time_flow_pos_work_tag { article_work_tag_id = tag.Item });
                }
                RenderArticleWorkTag();
            });
        }

        /// <summary>
        /// Edits the duration of the tapped tag. The list index comes from the ClassId set in
        /// RenderArticleWorkTag.
        /// </summary>
        async void OnArticleWorkTagTapped(object sender, EventArgs args)
        {
            int index = int.Parse(((StackLayout)sender).ClassId);
            time_flow_pos_work_tag wt_pos = m_TimeFlowPosWorkTagList[index];
            if (wt_pos != null)
            {
                int? time = wt_pos.duration;
                // A single tag with no duration defaults to the whole start-to-end span. With
                // several tags the dialog starts at 0.
                if (time == null && m_TimeFlowPosWorkTagList.Count == 1)
                {
                    time = GetStartEndTimeDifference();
                }

                using (UserDialogs.Loading(TranslationType.Load_Data))
                {
                    TimeDialog dialog = new TimeDialog(Utils.FormatSeconds(time.GetValueOrDefault()), TranslationManager.GetTranslation(TranslationType.Time));
                    dialog.HideOkButton();
                    await Navigation.PushPopupAsync(dialog);
                    // The dialog reports hours and minutes. For example, 1 and 15 becomes 4500 s,
                    // which is checked against the span, stored on the tag and shown after
                    // re-rendering.
                    dialog.DoGetTime = new Action<int, int>((hour, min) =>
                    {
                        time = (int)new System.TimeSpan(hour, min, 0).TotalSeconds;
                        CheckDurationSum(wt_pos, time.GetValueOrDefault());
                        wt_pos.duration = time;
                        RenderArticleWorkTag();
                    });

                    // Deleting removes the tag from the list only. Stored rows go when save
                    // rewrites the tags.
                    dialog.DoDelete = new Action(() =>
                    {
                        m_TimeFlowPosWorkTagList.Remove(wt_pos);
                        RenderArticleWorkTag();
                    });
                }
            }
        }

        /// <summary>
        /// Rebuilds the tag frame from the list each time. The ClassId indexes are therefore always
        /// positions in the current list, which the tap handler relies on.
        /// </summary>
        void RenderArticleWorkTag()
        {
            m_AWorkTagFrame.ClearContent();

            if (m_TimeFlowPosWorkTagList.Count > 0)
            {
                // Rows can be tapped for a new booking or for an open time flow. A closed one
                // shows them read-only.
                bool hasEditTap = m_TimeFlowPosObj == null || (m_TimeFlowPosObj != null && m_TimeFlowPosObj.time_flow_id.closed_state == ClosedStateType.Open);
                for (int i = 0; i < m_TimeFlowPosWorkTagList.Count; i++)
                {
                    var pwt_obj = m_TimeFlowPosWorkTagList[i];
                    string text = string.Format("{0} {1}", pwt_obj.article_work_tag_id.number, pwt_obj.article_work_tag_id.name);

                    // Only a positive duration is appended to the row text. A null or zero
                    // duration shows just number and name.
                    if (pwt_obj.duration > 0)
                        text += " (" + TranslationManager.GetTranslation(TranslationType.Time) + " " + Utils.FormatSeconds(pwt_obj.duration.Value) + ")";

                    StackLayout layout = m_AWorkTagFrame.AddLine("control_worktag.png", text, hasEditTap);
                    if (hasEditTap)
                    {
                        layout.ClassId = i.ToString();
                        layout.GestureRecognizers.Add(new TapGestureRecognizer()
                        {
                            Command = new Command(() =>
                            {
                                OnArticleWorkTagTapped(layout, null);
                            }),
                        });
                    }
                }
                m_AWorkTagFrame.ShowFrameContent();
            }
        }

        /// <summary>
        /// Copies the current booking to other employees. A main employee must be selected first. A
        /// template position is built from the current inputs, the user picks employees, and then
        /// the copy dialog opens.
        /// </summary>
        async void OnUserListButtonClicked()
        {
            if (m_UserName.GetSelectedObject() == null)
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Hint), TranslationManager.GetTranslation(TranslationType.Missing_Employee), TranslationManager.GetTranslation(TranslationType.Message_OK));
                return;
            }
            else
            {
                // The template takes the values on screen at the time of the click. Later edits to
                // the main booking do not change it.
                time_flow_pos tf_pos = new time_flow_pos
                {
                    company_id = m_TimeFlow?.company_id,
                    time_flow_id = m_TimeFlow,
                    employee_id = null,
                    time_type_id = m_TType.GetSelectedObject(),
                    work_date = m_StartDate.GetSelectedDate(),
                    work_start_time = m_StartTime.GetSelectedTime(),
                    work_end_time = m_EndTime.GetSelectedTime(),
                    employee_overtime_type_id = m_EmployeeOverTType.GetSelectedObject(),
                    customer_overtime_type_id = m_CustomerOverTType.GetSelectedObject(),
                    with_employee_overtime_type = true,
                    with_customer_overtime_type = true,
                    with_article_work_tag = true,
                };

                SelectListPage<employee> select_page = new SelectListPage<employee>(TranslationManager.GetTranslation(TranslationType.Employee), RepositoryItem.Employee,
                    EmployeeTemplate.GetTemplate(true), true, false, false,
                    new EmployeeRepository_SearchContext { ExcludeEmployeeObj = null, Filters = new ListFilter { FilterCompanyObj = m_CIncidentObj.company_id } });
                this.PushPage(select_page);
                select_page.PageClose = new Action(() =>
                {
                    if (select_page.SelectedObjects.Count > 0)
                    {
                        var employeeObjs = select_page.SelectedObjects;
                        List<employee> emp_list = new List<employee>();
                        string userNames = string.Empty;
                        foreach (var emp in employeeObjs)
                        {
                            // Builds a comma-separated name list for the dialog, for example "A,B"
                            // for two employees.
                            userNames += userNames == string.Empty ? emp.Item.address_id.full_name : "," + emp.Item.address_id.full_name;
                            emp_list.Add(emp.Item);
                        }
                        // The template carries the first picked employee. The copies made in
                        // ShowCopyTimeFlowPos each get their own employee.
                        tf_pos.employee_id = employeeObjs.First().Item;

                        ShowCopyTimeFlowPos(tf_pos, emp_list, userNames);
                    }
                });
            }
        }

        /// <summary>
        /// Shows the copy dialog with the current duration. On confirmation it adds one unsaved
        /// position per chosen employee to m_EmployeeTimeList, using the times, duration and
        /// overtime/tag flags the dialog returns.
        /// </summary>
        async void ShowCopyTimeFlowPos(time_flow_pos tf_pos, List<employee> userList, string userNames)
        {
            TimeFlowPosCopy dialog = new TimeFlowPosCopy(tf_pos, userNames, TimeFlowPosInfo.GetDuration(m_Duration.GetRightLabelText()), withDelete: false);
            await Navigation.PushPopupAsync(dialog);
            dialog.DoGetTimeFlowPos = new Action<time_flow_pos>(pos =>
            {
                foreach (var emp in userList)
                {
                    m_EmployeeTimeList.Add(new time_flow_pos
                    {
                        employee_id = emp,
                        work_date = pos.work_date,
                        work_start_time = pos.work_start_time,
                        work_end_time = pos.work_end_time,
                        duration = pos.duration,
                        with_employee_overtime_type = pos.with_employee_overtime_type,
                        with_customer_overtime_type = pos.with_customer_overtime_type,
                        with_article_work_tag = pos.with_article_work_tag
                    });
                }

                RenderUserList();
            });
        }

        /// <summary>
        /// Opens the copy dialog on the tapped pending copy itself, so edits made there change the
        /// list entry directly. The list is then re-rendered, or the entry is removed if the user
        /// deletes it.
        /// </summary>
        async void OnUserListButtonTapped(object sender, EventArgs e)
        {
            StackLayout layout = (StackLayout)sender;
            if (layout != null)
            {
                int index = int.Parse(layout.ClassId);
                var tempTimeFlowPosObj = m_EmployeeTimeList[index];
                TimeFlowPosCopy dialog = new TimeFlowPosCopy(tempTimeFlowPosObj, tempTimeFlowPosObj.employee_id.address_id.full_name, tempTimeFlowPosObj.duration.GetValueOrDefault(), withDelete: true);
                await Navigation.PushPopupAsync(dialog);
                dialog.DoGetTimeFlowPos = new Action<time_flow_pos>(pos =>
                {
                    RenderUserList();
                });
                dialog.DoDeleteItem = new Action(() =>
                {
                    m_EmployeeTimeList.Remove(tempTimeFlowPosObj);
                    RenderUserList();
                });
            }
        }

        /// <summary>
        /// Rebuilds the additional-user frame. Each row shows name, weekday, date and either the
        /// start-end range, when both times are set, or the duration followed by " Std".
        /// </summary>
        void RenderUserList()
        {
            m_AdditionalUserFrame.ClearContent();
            if (m_EmployeeTimeList.Count > 0)
            {
                for (int i = 0; i < m_EmployeeTimeList.Count; i++)
                {
                    var pObj = m_EmployeeTimeList[i];
                    string duration = Utils.FormatSeconds(pObj.duration.GetValueOrDefault()) + " Std";
                    if (pObj.work_start_time.HasValue && pObj.work_end_time.HasValue)
                    {
                        duration = Utils.FormatSeconds(pObj.work_start_time.Value) + " - " + Utils.FormatSeconds(pObj.work_end_time.Value);
                    }
                    string text = string.Format("{0} {1}\n{2} {3}:  {4}",
                           pObj.employee_id.address_id.forename, pObj.employee_id.address_id.name,
                           DorveRio.Ui.Utilities.HelpClass.HelperClass.GetDayOfDate(pObj.work_date), pObj.work_date.ToDateFormat(), duration
                           );
                    StackLayout layout = m_AdditionalUserFrame.AddItem(text, "control_edit_color.png", true);

                    // As with tags, rows can be tapped only for new or open bookings. The ClassId
                    // index ties a row to m_EmployeeTimeList.
                    if (m_TimeFlowPosObj == null || m_TimeFlowPosObj.time_flow_id.closed_state == ClosedStateType.Open)
                    {
                        layout.ClassId = i.ToString();
                        layout.GestureRecognizers.Add(new TapGestureRecognizer()
                        {
                            Command = new Command(() =>
                            {
                                OnUserListButtonTapped(layout, null);
                            }),
                        });
                    }
                }
                m_AdditionalUserFrame.ShowFrameContent();
            }
        }

        /// <summary>
        /// Saves the booking. The checks run in this order: employee and time type are present,
        /// there is a usable time span or duration, then either a duration-only day check or an
        /// overlap and day check. After that the time flow is found or created, stored tags are
        /// cleared when editing, and the main position and all copies are written.
        /// </summary>
        async void OnSaveButtonClicked()
        {
            if (m_UserName.GetSelectedObject() == null)
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Hint), TranslationManager.GetTranslation(TranslationType.Missing_Employee), TranslationManager.GetTranslation(TranslationType.Message_OK));
                return;
            }
            else if (m_TType.GetSelectedObject() == null)
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Hint), TranslationManager.GetTranslation(TranslationType.Missing_Time_Type), TranslationManager.GetTranslation(TranslationType.Message_OK));
                return;
            }

            // check StartTime and EndTime
            int selected_start_time = m_StartTime.GetSelectedTime();
            int selected_end_time = m_EndTime.GetSelectedTime();
            int selected_duration = TimeFlowPosInfo.GetDuration(m_Duration.GetRightLabelText());
            // Rejects a booking where both the span and the duration are under one minute. For
            // example, start = end with duration 0:00 stops here.
            if ((selected_end_time - selected_start_time) < TimeSpan.FromMinutes(1).FullSeconds() && selected_duration < 60)
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Hint), TranslationManager.GetTranslation(TranslationType.Error_MissingDurationInfo), TranslationManager.GetTranslation(TranslationType.Message_OK));
                return;
            }

            // when selected StartTime == EndTime ==> need a Duration
            employee emp_id = m_UserName.GetSelectedObject();
            // Day cost and the employee's already booked time for the date are both compared in
            // seconds, as the division by 3600 in the overrun message shows.
            int day_cost = EmployeeCostRepository.GetEmployeeDayCost(emp_id, m_StartDate.GetSelectedDate());
            int old_time = TimeFlowPosRepository.GetEmployeeWorkDayTime(emp_id, m_StartDate.GetSelectedDate());

            // Duration-only means start and end are less than a minute apart and the duration is
            // over 60 s. A duration of exactly 60 s passes the first check but takes the start/end
            // path.
            bool is_duration_only = (selected_end_time - selected_start_time) < TimeSpan.FromMinutes(1).FullSeconds() && selected_duration > 60;

            if (is_duration_only)
            {
                //check duration
                if (day_cost < (old_time + selected_duration))
                {
                    if (m_TimeFlowPosObj != null)
                        old_time -= selected_duration;

                    // Excess over the day cost in seconds. With day cost 28800, old time 25200 and
                    // a duration of 7200, it is 3600, shown as 1 hour. The user can still book by
                    // confirming.
                    double new_sum = old_time + selected_duration - day_cost;
                    if (new_sum > 0)
                    {
                        if (!await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), string.Format("Die Regelstunden des Mitarbeiters für den Tag ist um {0} Stunden überschritten. Wollen Sie trotzdem buchen?", Math.Round((double)new_sum / 3600, 2)), TranslationManager.GetTranslation(TranslationType.Yes), TranslationManager.GetTranslation(TranslationType.Cancel))) return;
                    }
                }
            }
            else
            {
                //check start and end time
                var posObjList = TimeFlowPosRepository.GetEmployeeDayTimeFlowPos(emp_id, m_StartDate.GetSelectedDate(), null)
                                                        .OrderBy(t => t.work_start_time);
                if (posObjList.Any())
                {
                    time_flow_pos item = null;
                    // A new booking is checked against every position of the day. An edited one is
                    // checked only when the day holds more than one position.
                    if (m_TimeFlowPosObj == null || (m_TimeFlowPosObj != null && posObjList.Count() != 1))
                    {
                        foreach (var pos in posObjList)
                        {
                            // Overlap means an existing position starts inside [start, end) or
                            // ends inside (start, end). An existing 09:00–10:00 overlaps a new
                            // 08:30–09:30 because 09:00 lies in the new range.
                            if ((pos.work_start_time >= selected_start_time && pos.work_start_time < selected_end_time) || (pos.work_end_time > selected_start_time && pos.work_end_time < selected_end_time))
                            {
                                // The edited position is skipped by uid so it doesn't clash with
                                // itself. Only the first clash is reported.
                                if (m_TimeFlowPosObj == null || (m_TimeFlowPosObj != null && pos.uid != m_TimeFlowPosObj.uid))
                                {
                                    item = pos;
                                    break;
                                }
                            }
                        }

                        if (item != null)
                        {
                            string startTime = item.work_start_time == null ? "" : Utils.FormatSeconds(item.work_start_time.Value);
                            string endTime = item.work_end_time == null ? "" : Utils.FormatSeconds(item.work_end_time.Value);
                            string msgText = TranslationManager.GetTranslation(TranslationType.Incident) + " " + item.time_flow_id?.c_incident_id?.customer_id?.address_id?.full_name + "(" + item.time_flow_id?.c_incident_id?.number + ")\n" +
                                            TranslationManager.GetTranslation(TranslationType.Date) + ": " + item.work_date.ToDateFormat() + " - " + TranslationManager.GetTranslation(TranslationType.Working_Time) + ": " + startTime + " - " + endTime;

                            bool takeOverData = false;
                            // With overlap mode enabled the user may save anyway. Otherwise the
                            // hint is shown and takeOverData stays false, so the save stops.
                            if (DeviceConfig.TimeFlowOverlapMode == TimeFlowOverlapType.Enabled)
                            {
                                takeOverData = await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Warning), msgText + "\n\nWollen Sie trotzdem speichern?", TranslationManager.GetTranslation(TranslationType.Yes), TranslationManager.GetTranslation(TranslationType.Message_No));
                            }
                            else
                            {
                                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Hint), msgText, TranslationManager.GetTranslation(TranslationType.Message_OK));
                            }

                            if (!takeOverData) return;
                        }
                    }
                }

                // check day time
                if (day_cost < (old_time + selected_end_time - selected_start_time))
                {
                    // When editing, the old span of this position is taken out of the day's booked
                    // time, so it isn't counted twice against the day cost.
                    if (m_TimeFlowPosObj != null && m_TimeFlowPosObj.work_end_time.HasValue && m_TimeFlowPosObj.work_start_time.HasValue)
                        old_time -= m_TimeFlowPosObj.work_end_time.Value - m_TimeFlowPosObj.work_start_time.Value;

                    double new_sum = old_time + selected_end_time - selected_start_time - day_cost;
                    if (new_sum > 0)
                    {
                        if (!await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), string.Format("Die Regelstunden des Mitarbeiters für den Tag ist um {0} Stunden überschritten. Wollen Sie trotzdem buchen?", Math.Round((double)new_sum / 3600, 2)), TranslationManager.GetTranslation(TranslationType.Yes), TranslationManager.GetTranslation(TranslationType.Cancel))) return;
                    }
                }
            }

            time_flow tempTimeFlowObj = null;
            // A new booking reuses the stored time flow if there is one. Otherwise the incident is
            // stored first if needed, and a new time flow is created for it.
            if (m_TimeFlowPosObj == null)
            {
                if (m_CIncidentObj != null)
                {
                    // A missing or unmanaged time_flow has not been stored yet. The incident must
                    // be persisted before a time_flow referencing it is created.
                    if (m_TimeFlow == null || !m_TimeFlow.IsManaged)
                    {
                        if (!m_CIncidentObj.IsManaged)
                            RepositoryItem.CIncident.SaveObject(m_CIncidentObj);

                        tempTimeFlowObj = TimeFlowRepository.CreateTimeFlow(m_CIncidentObj);
                    }
                    else
                    {
                        tempTimeFlowObj = m_TimeFlow;
                    }
                }
            }
            else
            {
                // An edited booking keeps its time flow. Its stored tags are deleted in one
                // transaction here, because SaveDataObject writes the whole tag list again.
                tempTimeFlowObj = m_TimeFlowPosObj.time_flow_id;

                // lösche TimeFLowPosWorkTag items
                IQueryable<time_flow_pos_work_tag> pwt_list = TimeFlowPosWorkTagRepository.ObjectsToPushSync(m_TimeFlowPosObj);
                if (pwt_list.Any())
                {
                    // The query is materialised before removal so the deletes don't run against a
                    // result that changes while it is being iterated.
                    List<time_flow_pos_work_tag> pos_list = pwt_list.ToList();
                    using (ITableTransaction dbTransaction = CommonSettings.DbRepository.BeginWrite())
                    {
                        foreach (var pObj in pos_list)
                        {
                            CommonSettings.DbRepository.Remove(pObj);
                        }
                        dbTransaction.Commit();
                    }
                }
            }

            // every time create a new instance otherwise we can't save this object into Realm Object Context
            m_TimeFlow = tempTimeFlowObj;
            overtime_type emp_time_type = m_EmployeeOverTType.GetSelectedObject();
            overtime_type cust_time_type = m_CustomerOverTType.GetSelectedObject();

            // insert main object
            time_flow_pos main_pos = new time_flow_pos
            {
                company_id = m_TimeFlow.company_id,
                time_flow_id = m_TimeFlow,
                c_incident_id = m_TimeFlow.c_incident_id,
                employee_id = emp_id,
                work_date = m_StartDate.GetSelectedDate(),
                work_start_time = selected_start_time,
                work_end_time = selected_end_time,
                duration = selected_duration,
                employee_overtime_type_id = emp_time_type,
                customer_overtime_type_id = cust_time_type,
                with_article_work_tag = true
            };
            // Duration-only bookings are stored without start and end times, leaving only the
            // duration.
            if (is_duration_only)
            {
                main_pos.work_start_time = null;
                main_pos.work_end_time = null;
            }
            SaveDataObject(main_pos);

            // save other time_flow_pos items
            foreach (var list_item in m_EmployeeTimeList)
            {
                list_item.company_id = m_TimeFlow.company_id;
                list_item.time_flow_id = m_TimeFlow;
                list_item.c_incident_id = m_TimeFlow.c_incident_id;
                if (list_item.with_employee_overtime_type == true)
                {
                    list_item.employee_overtime_type_id = emp_time_type;
                }
                else
                {
                    list_item.employee_overtime_type_id = null;
                }

                if (list_item.with_customer_overtime_type == true)
                {
                    list_item.customer_overtime_type_id = cust_time_type;
                }
                else
                {
                    list_item.customer_overtime_type_id = null;
                }
                
                SaveDataObject(list_item, false);
            }

            // The page closes before the callback runs.
            this.PopPage();

            if (DoGetUpdateStatus != null)
                DoGetUpdateStatus();
        }

        /// <summary>
        /// Writes one position and its service tags in a single transaction. The page's time type
        /// and work-value checkbox are applied to every position. New positions and copies are
        /// saved as given. For the main position in edit mode, the new values are copied onto the
        /// stored m_TimeFlowPosObj, and that object is saved and used as the owner of the tags.
        /// </summary>
        void SaveDataObject(time_flow_pos tfPosObj, bool isMain = true)
        {
            RealmTableRepository db = CommonSettings.DbRepository;
            time_type with_time_type = m_TType.GetSelectedObject();
            overtime_type emp_time_type = m_EmployeeOverTType.GetSelectedObject();
            overtime_type cust_time_type = m_CustomerOverTType.GetSelectedObject();

            using (ITableTransaction outer_transaction = db.BeginWrite())
            {
                tfPosObj.time_type_id = with_time_type;
                tfPosObj.use_work_value = m_UseWorkValue.IsChecked;
                if (m_TimeFlowPosObj == null || !isMain)
                {
                    db.SaveObj(tfPosObj);
                }
                else
                {
                    m_TimeFlowPosObj.employee_id = tfPosObj.employee_id;
                    m_TimeFlowPosObj.time_type_id = with_time_type;
                    m_TimeFlowPosObj.work_date = m_StartDate.GetSelectedDate();
                    m_TimeFlowPosObj.work_start_time = tfPosObj.work_start_time;
                    m_TimeFlowPosObj.work_end_time = tfPosObj.work_end_time;
                    m_TimeFlowPosObj.duration = tfPosObj.duration;
                    m_TimeFlowPosObj.use_work_value = tfPosObj.use_work_value;
                    m_TimeFlowPosObj.employee_overtime_type_id = emp_time_type;
                    m_TimeFlowPosObj.customer_overtime_type_id = cust_time_type;
                    m_TimeFlowPosObj.with_employee_overtime_type = true;
                    m_TimeFlowPosObj.with_customer_overtime_type = true;
                    m_TimeFlowPosObj.with_article_work_tag = true;
                    m_TimeFlowPosObj.work_description_text = tfPosObj.work_description_text;
                    tfPosObj = m_TimeFlowPosObj;
                    db.SaveObj(m_TimeFlowPosObj);
                }

                // Each saved position with tags enabled gets its own new tag rows, so copies
                // receive the same tags and durations as the main booking.
                if (tfPosObj.with_article_work_tag == true)
                {
                    foreach (var pwt_obj in m_TimeFlowPosWorkTagList)
                    {
                        time_flow_pos_work_tag tfpwt_temp = new time_flow_pos_work_tag
                        {
                            time_flow_pos_id = tfPosObj,
                            article_work_tag_id = pwt_obj.article_work_tag_id,
                            duration = pwt_obj.duration,
                            company_id = m_TimeFlow.company_id,
                        };

                        db.SaveObj(tfpwt_temp);
                    }
                }

                outer_transaction.Commit();
            }
        }


        /// <summary>
        /// After confirmation, removes the edited position's tags through the repository and then
        /// the position itself, and notifies the caller. The page closes whether or not the user
        /// confirmed.
        /// </summary>
        async void OnDeleteButtonClicked()
        {
            if (await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Remove), TranslationManager.GetTranslation(TranslationType.Message_AskToRemove), TranslationManager.GetTranslation(TranslationType.Yes), TranslationManager.GetTranslation(TranslationType.Cancel)))
            {
                if (m_TimeFlowPosObj != null)
                {
                    // remove TimeFlowPosWorkTag
                    TimeFlowPosWorkTagRepository.DeleteTimeFlowPosItems(m_TimeFlowPosObj);
                    using (ITableTransaction dbTransaction = CommonSettings.DbRepository.BeginWrite())
                    {
                        CommonSettings.DbRepository.Remove(m_TimeFlowPosObj);
                        dbTransaction.Commit();
                    }
                }

                if (DoGetUpdateStatus != null)
                    DoGetUpdateStatus();
            }

            PopPage();
        }

        /// <summary>
        /// Returns the time flow the page works with. After a save this is the flow actually used,
        /// which may have been created during save.
        /// </summary>
        public time_flow GetTimeFlowObject()
        {
            return m_TimeFlow;
        }
    }
}
