/*
 * Records work and pause time for a chosen employee, time type and incident, and can save it. The
 * page has three selection frames, three stopwatch buttons and a running history. The buttons'
 * enabled states serve as the recording state. Start work opens a work segment, pause closes it as
 * a history entry and opens a pause segment, and stop closes whichever segment is open before
 * saving or discarding the list. m_StartDateTime marks where the open segment began and is
 * DateTime.MinValue while nothing is recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Utilities;
using Xamarin.Forms;
using Calnotor.Common;
using Calnotor.ERP.Shared;
namespace DorveRio.Ui.Pages.Tile
{
    public class TimeFlowRecordPage : TELRIRIXContentPage
    {
        /// <summary>
        /// Set from the last logged user in RenderPage or from the employee picker; otherwise it
        /// keeps the placeholder text.
        /// </summary>
        private TELRIRIXLabel m_EmployeeFrameLabel;
        /// <summary>
        /// Shows the selected time type, but while recording it is switched between that type and
        /// the pause type by AddHistoryItem.
        /// </summary>
        private TELRIRIXLabel m_TimetypeFrameLabel;
        private TELRIRIXLabel m_CIncidentFrameLabel;
        private TELRIRIXLabel m_WorkTimeLabel;
        private TELRIRIXLabel m_PauseTimeLabel;

        /// <summary>
        /// Time type given to every pause segment; its name is also shown in the time type frame
        /// while a pause is running.
        /// </summary>
        private Do.time_type m_PauseTimeType;
        /// <summary>
        /// Segments closed so far in the current recording, saved together by the stop button and
        /// cleared by ResetHistory; m_TimeHistoryLayout gets one label per segment alongside.
        /// </summary>
        private List<Do.time_flow_pos> m_TimeHistoryList;
        private StackLayout m_TimeHistoryLayout;

        private TELRIRIXButton m_StartWorkButton;
        private TELRIRIXButton m_StartPauseButton;
        private TELRIRIXButton m_StopRecordButton;

        /// <summary>
        /// Start of the currently open segment; DateTime.MinValue means no recording is running,
        /// which both OnStartWorkButtonClicked and ResetHistory rely on.
        /// </summary>
        private DateTime m_StartDateTime;
        /// <summary>
        /// Counted up by timer ticks rather than computed from timestamps, and set back to zero
        /// only by ResetHistory.
        /// </summary>
        private int m_WorkTimeSeconds;
        private int m_PauseTimeSeconds;
        /// <summary>
        /// Checked by the timer callback on each tick; setting it false ends the timer at its next
        /// tick.
        /// </summary>
        private bool m_IsTimerRunning;

        /// <summary>
        /// The three selections every segment is built from; recording cannot start until all are
        /// set, and AddHistoryItem reads them when a segment closes, so a change made during
        /// recording affects later segments.
        /// </summary>
        private Do.employee m_EmployeeObject;
        private Do.time_type m_TimetypeObject;
        private Do.c_incident m_CIncidentObject;

        public TimeFlowRecordPage()
        {
            m_EmployeeFrameLabel = new TELRIRIXLabel(string.Empty, false) { Text = TranslationManager.GetTranslation(TranslationType.SelectInputInfo) };
            m_TimetypeFrameLabel = new TELRIRIXLabel(string.Empty, false) { Text = TranslationManager.GetTranslation(TranslationType.SelectInputInfo) };
            m_CIncidentFrameLabel = new TELRIRIXLabel(string.Empty, false) { Text = TranslationManager.GetTranslation(TranslationType.SelectInputInfo) };
            m_WorkTimeLabel = new TELRIRIXLabel(string.Empty, false) { Text = "00:00:00", FontSize = 17.5, FontAttributes = FontAttributes.Bold };
            m_PauseTimeLabel = new TELRIRIXLabel(string.Empty, false) { Text = "00:00:00", FontSize = 17.5, FontAttributes = FontAttributes.Bold };

            // Fetched once here, and AddHistoryItem reads its name and assigns it without a null
            // check.
            m_PauseTimeType = RepositoryItem.TimeType.GetTimeTypeObject(HandledAsTimeType.RecordingInterruptPauseTime);
            m_TimeHistoryList = new List<Do.time_flow_pos>();
            m_TimeHistoryLayout = new StackLayout { Spacing = 2 };

            // The initial enabled states form the idle state: only start work can be pressed.
            m_StartWorkButton = new TELRIRIXButton
            {
                ImageSource = "control_stopwatch_start.png",
                BackgroundColor = Color.FromHex("#77D065"),
                HeightRequest = 64,
                WidthRequest = 96,
                IsEnabled = true
            };
            m_StartWorkButton.Clicked += OnStartWorkButtonClicked;

            m_StartPauseButton = new TELRIRIXButton
            {
                ImageSource = "control_stopwatch_pause.png",
                BackgroundColor = Color.FromHex("#70A5F9"),
                HeightRequest = 64,
                WidthRequest = 96,
                IsEnabled = false
            };
            m_StartPauseButton.Clicked += OnStartPauseButtonClicked;

            m_StopRecordButton = new TELRIRIXButton
            {
                ImageSource = "control_stopwatch_stop.png",
                BackgroundColor = Color.FromHex("#E56767"),
                HeightRequest = 64,
                WidthRequest = 96,
                IsEnabled = false
            };
            m_StopRecordButton.Clicked += OnStopWorkButtonClicked;

            // RenderPage places the labels, buttons and history layout created above, so they must
            // exist before it runs.
            RenderTitle(TranslationManager.GetTranslation(TranslationType.TimeRecord));
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {
            // Cleared first so the timer callback, which checks this flag before touching any
            // label or button, stops at its next tick instead of reaching the fields nulled below.
            m_IsTimerRunning = false;
            m_EmployeeFrameLabel = null;
            m_TimetypeFrameLabel = null;
            m_CIncidentFrameLabel = null;
            m_WorkTimeLabel = null;
            m_PauseTimeLabel = null;

            m_PauseTimeType = null;
            m_TimeHistoryList = null;
            m_TimeHistoryLayout = null;

            m_StartWorkButton = null;
            m_StartPauseButton = null;
            m_StopRecordButton = null;

            m_EmployeeObject = null;
            m_TimetypeObject = null;
            m_CIncidentObject = null;
        }

        /// <summary>
        /// Builds the page once from the fields made in the constructor; later code updates the
        /// screen by changing those fields, not by rebuilding.
        /// </summary>
        public override void RenderPage()
        {
            StackLayout buttonLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                Children =
                {
                    m_StartWorkButton,
                    m_StartPauseButton,
                    m_StopRecordButton
                }
            };

            TELRIRIXLabel workTimeHeadLabel = new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Worktime), true, true) { TextColor = Stylesheet.HeaderLineColor };
            TELRIRIXLabel pauseTimeHeadLabel = new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Pausetime), true, true) { TextColor = Stylesheet.HeaderLineColor };

            StackLayout workTimeLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.Start,
                Children =
                {
                    workTimeHeadLabel,
                    m_WorkTimeLabel
                }
            };

            StackLayout pauseTimeLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Children =
                {
                    pauseTimeHeadLabel,
                    m_PauseTimeLabel
                }
            };

            TELRIRIXTitleFrame employeeFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Employee), TranslationManager.GetTranslation(TranslationType.SelectAInputInfo));
            // Preselects the first result of FindLastLoggedUser; with no result the placeholder
            // stays and m_EmployeeObject remains null until picked.
            var employeeObj = RepositoryItem.Employee.FindLastLoggedUser();
            if (employeeObj.Any())
            {
                m_EmployeeObject = employeeObj.First();
                m_EmployeeFrameLabel.Text = m_EmployeeObject.address_id.full_name;
            }

            employeeFrame.AddView(m_EmployeeFrameLabel);
            employeeFrame.AddSeparator();
            // Tapping anywhere on a frame opens the matching selection page.
            employeeFrame.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    OnEmployeeFrameClicked();
                })
            });

            TELRIRIXTitleFrame timetypeFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Timetype), TranslationManager.GetTranslation(TranslationType.SelectAInputInfo));
            timetypeFrame.AddView(m_TimetypeFrameLabel);
            timetypeFrame.AddSeparator();
            timetypeFrame.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    OnTimeTypeFrameClicked();
                })
            });

            TELRIRIXTitleFrame cincidentFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.CIncident), TranslationManager.GetTranslation(TranslationType.SelectAInputInfo));
            cincidentFrame.AddView(m_CIncidentFrameLabel);
            cincidentFrame.AddSeparator();
            cincidentFrame.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    OnCIncidentFrameClicked();
                })
            });

            TELRIRIXFrame controlFrame = new TELRIRIXFrame();
            controlFrame.Content = buttonLayout;

            // Holds the two counters and, below the separator, m_TimeHistoryLayout, where each
            // closed segment adds a line.
            TELRIRIXFrame historyFrame = new TELRIRIXFrame();
            historyFrame.Content = new StackLayout
            {
                Children =
                {
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children =
                        {
                            workTimeLayout,
                            pauseTimeLayout
                        }
                    },
                    DataLayoutProvider.GetLineSeperator(),
                    m_TimeHistoryLayout
                }
            };

            StackLayout stackLayout = new StackLayout
            {
                Spacing = 5,
                Children =
                {
                    employeeFrame,
                    timetypeFrame,
                    cincidentFrame,
                    controlFrame,
                    historyFrame
                }
            };

            // Wrapped in a ScrollView so the history list can grow past the screen height.
            Content = new ScrollView
            {
                Content = stackLayout
            };
        }

        public override void RenderToolbar()
        {
        }

        public override void RenderTitle(string title)
        {
            Title = title;
        }

        /// <summary>
        /// Reached only while working: closes the running work segment as a history entry and
        /// starts the pause segment at the current time. Enabling start work is what makes the
        /// timer count pause seconds from now on.
        /// </summary>
        private void OnStartPauseButtonClicked(object sender, EventArgs e)
        {
            AddHistoryItem(TimeType.WorkTime);
            m_StartDateTime = DateTime.Now;

            m_StartPauseButton.IsEnabled = false;
            m_StopRecordButton.IsEnabled = true;
            m_StartWorkButton.IsEnabled = true;
        }

        private async void OnStopWorkButtonClicked(object sender, EventArgs e)
        {
            // The chosen button's text comes back as a string. CancelRecord and SaveAndClose are
            // the two choices, and a null result leaves the recording as it was.
            string action = await DisplayActionSheet(TranslationManager.GetTranslation(TranslationType.TimeRecord), string.Empty, string.Empty, TranslationManager.GetTranslation(TranslationType.CancelRecord), TranslationManager.GetTranslation(TranslationType.SaveAndClose));
            if (action != null)
            {
                // While stop is enabled, start and pause are toggled opposite each other, so
                // exactly one of these holds. If start work is enabled a pause is open, otherwise
                // work is open; either way the open segment is closed before the list is used.
                if (m_StartWorkButton.IsEnabled)
                {
                    AddHistoryItem(TimeType.PauseTime);
                }
                if (m_StartPauseButton.IsEnabled)
                {
                    AddHistoryItem(TimeType.WorkTime);
                }

                // Any other result, including CancelRecord, skips saving, so the segments are
                // dropped by ResetHistory below.
                if (action.Equals(TranslationManager.GetTranslation(TranslationType.SaveAndClose)))
                {
                    // All segments are attached to one time flow found or created for the selected
                    // incident, and written in one transaction committed after every SaveObj call.
                    Do.time_flow timeFlowItem = TimeFlowRepository.FindOrCreateObject(m_CIncidentObject);

                    using (var transaction = CommonSettings.DbRepository.BeginWrite())
                    {
                        foreach (var it in m_TimeHistoryList)
                        {
                            it.time_flow_id = timeFlowItem;
                            // end_date gets the save date for every segment, whatever each
                            // segment's work_date is.
                            it.end_date = DateTime.Now.Date;
                            CommonSettings.DbRepository.SaveObj(it);
                        }

                        transaction.Commit();
                    }

                    await DisplayAlert(TranslationManager.GetTranslation(TranslationType.InfoTitle), TranslationManager.GetTranslation(TranslationType.SpeichernSuccessful), TranslationManager.GetTranslation(TranslationType.OK));
                }

                // Hides the notification shown with the same id 25 when recording started, then
                // returns the page and buttons to the idle state.
                Utils.HideNotificationMessage(25);
                ResetHistory();

                m_StartPauseButton.IsEnabled = false;
                m_StopRecordButton.IsEnabled = false;
                m_StartWorkButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Either starts a new recording or resumes after a pause, told apart by whether
        /// m_StartDateTime is still DateTime.MinValue.
        /// </summary>
        private async void OnStartWorkButtonClicked(object sender, EventArgs e)
        {
            // All three selections must be set first, because AddHistoryItem reads fields of the
            // incident, employee and time type when a segment closes.
            if (m_EmployeeObject == null)
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), TranslationManager.GetTranslation(TranslationType.SelectEmployeeInfoText), TranslationManager.GetTranslation(TranslationType.OK));
                return;
            }

            if (m_TimetypeObject == null)
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), TranslationManager.GetTranslation(TranslationType.SelectTimetypeInfoText), TranslationManager.GetTranslation(TranslationType.OK));
                return;
            }

            if (m_CIncidentObject == null)
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), TranslationManager.GetTranslation(TranslationType.SelectCIncidentInfoText), TranslationManager.GetTranslation(TranslationType.OK));
                return;
            }

            // A set start time means a pause is open, so resuming closes it as a pause segment. On
            // a fresh start there is no segment yet, and only a start line and the ongoing
            // notification are added.
            if (m_StartDateTime != DateTime.MinValue)
            {
                AddHistoryItem(TimeType.PauseTime);
            }
            else
            {
                m_TimeHistoryLayout.Children.Add(new TELRIRIXLabel(string.Empty)
                {
                    Text = $"{m_StartDateTime.TimeOfDay.FullFormat()} - {DateTime.Now.TimeOfDay.FullFormat()} > {TranslationManager.GetTranslation(TranslationType.RecordingStartedText)}"
                });
                Utils.ShowNotificationMessage(TranslationManager.GetTranslation(TranslationType.TimeRecord), TranslationManager.GetTranslation(TranslationType.RecordingWorktimeText), 25);
            }

            // The timer is started only on a fresh start; resuming relies on the timer already
            // running, which picks its counter by the start button's state.
            m_IsTimerRunning = true;
            if (m_StartDateTime == DateTime.MinValue)
            {
                Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                {
                    if (!m_IsTimerRunning)
                    {
                        return false;
                    }
                    // An enabled start work button means the page is paused. The post-increment
                    // shows the count before adding, so the first tick displays 00:00:00 and the
                    // label trails the counter by one.
                    if (m_StartWorkButton.IsEnabled)
                    {
                        m_PauseTimeLabel.Text = Utils.FullFormatSeconds(m_PauseTimeSeconds++);
                    }
                    else
                    {
                        m_WorkTimeLabel.Text = Utils.FullFormatSeconds(m_WorkTimeSeconds++);
                    }

                    // Returning true keeps the timer repeating; false from either return ends it.
                    return m_IsTimerRunning;
                });
            }

            // Set after the check above so the timer is started only while this was still
            // DateTime.MinValue; from here it marks the start of the new work segment.
            m_StartDateTime = DateTime.Now;
            m_StartPauseButton.IsEnabled = true;
            m_StopRecordButton.IsEnabled = true;
            m_StartWorkButton.IsEnabled = false;

        }

        /// <summary>
        /// Closes the open segment, running from m_StartDateTime to now, as a time_flow_pos of the
        /// given kind and appends a history line for it; callers then move or reset
        /// m_StartDateTime.
        /// </summary>
        private void AddHistoryItem(TimeType type)
        {
            Do.time_type timeTypeObj = m_TimetypeObject;
            // The frame label switches to the type of the phase that begins next: closing a pause
            // shows the selected type again, closing work shows the pause type.
            if (type == TimeType.PauseTime)
            {
                timeTypeObj = m_PauseTimeType;
                m_TimetypeFrameLabel.Text = m_TimetypeObject.name;
            }
            else
            {
                m_TimetypeFrameLabel.Text = m_PauseTimeType.name;
            }

            // The company comes from the incident. duration is the end value minus the start value
            // as integers: with FullSeconds giving 33300 for the start and 35130 for now, it is
            // 1830.
            var workFlowObj = new Do.time_flow_pos
            {
                company_id = m_CIncidentObject.company_id,
                c_incident_id = m_CIncidentObject,
                employee_id = m_EmployeeObject,
                time_type_id = timeTypeObj,
                work_date = DateTime.Now.Date,
                work_start_time = (int)m_StartDateTime.TimeOfDay.FullSeconds(),
                work_end_time = (int)DateTime.Now.TimeOfDay.FullSeconds(),
                duration = (int)DateTime.Now.TimeOfDay.FullSeconds() - (int)m_StartDateTime.TimeOfDay.FullSeconds()
            };
            m_TimeHistoryList.Add(workFlowObj);

            m_TimeHistoryLayout.Children.Add(new TELRIRIXLabel(string.Empty)
            {
                Text = $"{m_StartDateTime.TimeOfDay.FullFormat()} - {DateTime.Now.TimeOfDay.FullFormat()} > {timeTypeObj.name} {TranslationManager.GetTranslation(TranslationType.HistoryText)}"
            });
        }

        /// <summary>
        /// Returns to the idle state. Clearing the flag stops the timer at its next tick, and
        /// DateTime.MinValue makes the next start work click a fresh start that launches a new
        /// timer.
        /// </summary>
        private void ResetHistory()
        {
            m_IsTimerRunning = false;
            m_StartDateTime = DateTime.MinValue;

            // Undoes the switch to the pause type's name made by AddHistoryItem; it reads
            // m_TimetypeObject, which starting a recording requires to be set.
            m_TimetypeFrameLabel.Text = m_TimetypeObject.name;
            m_WorkTimeSeconds = 0;
            m_PauseTimeSeconds = 0;
            m_WorkTimeLabel.Text = "00:00:00";
            m_PauseTimeLabel.Text = "00:00:00";

            m_TimeHistoryList.Clear();
            m_TimeHistoryLayout.Children.Clear();
        }

        /// <summary>
        /// Opens a single-choice picker of active incidents. PageClose runs when the picker closes
        /// and uses only the first selected item; a null item keeps the earlier selection.
        /// </summary>
        private void OnCIncidentFrameClicked()
        {
            SelectListPage<Do.c_incident> select_page =
                new SelectListPage<Do.c_incident>(titel: TranslationManager.GetTranslation(TranslationType.CIncident),
                    repository: RepositoryItem.CIncident,
                    template: CIncidentTemplate.GetTemplate(true),
                    isMultiSelection: false, withQuantityDialog: false, isWithSaveButton: false,
                    searchContext: new SearchContext<Do.c_incident>
                    {
                        Filters = new CIncidentFilterContext { IsActiv = true }
                    });
            PushPage(select_page);
            select_page.PageClose = () =>
            {
                if (select_page.SelectedObjects.Count > 0)
                {
                    var cincidentObj = select_page.SelectedObjects.First().Item;
                    if (cincidentObj != null)
                    {
                        m_CIncidentObject = cincidentObj;
                        m_CIncidentFrameLabel.Text = cincidentObj.number;
                    }
                }
            };
        }

        private void OnTimeTypeFrameClicked()
        {
            // Time types offered are filtered by the currently selected incident, which may still
            // be null if none has been picked.
            SelectListPage<Do.time_type> select_page =
                new SelectListPage<Do.time_type>(titel: TranslationManager.GetTranslation(TranslationType.Timetype),
                    repository: RepositoryItem.TimeType,
                    template: TimeTypeTemplate.GetTemplate(),
                    isMultiSelection: false, withQuantityDialog: false, isWithSaveButton: false,
                    searchContext: new SearchContext<Do.time_type>
                    {
                        AdditionalObj = IncidentTimeType.Undefined,
                        Filters = new TimeTypeFilterContext
                        {
                            IncidentObject = m_CIncidentObject
                        }
                    });
            PushPage(select_page);
            select_page.PageClose = () =>
            {
                if (select_page.SelectedObjects.Count > 0)
                {
                    var timetypeObj = select_page.SelectedObjects.First().Item;
                    if (timetypeObj != null)
                    {
                        m_TimetypeObject = timetypeObj;
                        m_TimetypeFrameLabel.Text = timetypeObj.name;
                    }
                }
            };
        }

        private void OnEmployeeFrameClicked()
        {
            // Employees are filtered by the company of the selected incident; with no incident
            // selected, the filter company is null.
            SelectListPage<Do.employee> select_page =
                new SelectListPage<Do.employee>(titel: TranslationManager.GetTranslation(TranslationType.Employee),
                    repository: RepositoryItem.Employee,
                    template: EmployeeTemplate.GetTemplate(),
                    isMultiSelection: false, withQuantityDialog: false, isWithSaveButton: false,
                    searchContext: new EmployeeRepository_SearchContext()
                    {
                        ExcludeEmployeeObj = null,
                        Filters = new ListFilter
                        {
                            FilterCompanyObj = m_CIncidentObject?.company_id
                        }
                    });
            PushPage(select_page);
            select_page.PageClose = () =>
            {
                if (select_page.SelectedObjects.Count > 0)
                {
                    var employeeObj = select_page.SelectedObjects.First().Item;
                    if (employeeObj != null)
                    {
                        m_EmployeeObject = employeeObj;
                        m_EmployeeFrameLabel.Text = employeeObj.address_id.full_name;
                    }
                }
            };
        }
    }
}
