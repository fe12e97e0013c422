/*
 * Shows a time-tracking bar for one incident: start, pause and stop buttons, a time-type button,
 * the elapsed time and an optional work tag, all driving a TimeTracking instance. SetCIncident has
 * to be called first; it sets visibility, finds the employee and creates the tracker with UpdateUI
 * as its once-per-second refresh callback, and until then the buttons have no tracker to work on.
 * The start and time-type buttons open a time-type picker and start or switch the booking; pause
 * switches to the pause time type; stop asks whether to save or discard. The chosen work tag is
 * kept in the work-tag label's BindingContext and passed to the tracker when saving. While a
 * booking runs, incident changes are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Dialog;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Utilities;
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
    public class TELRIRIXAutoTimeFrame : TELRIRIXFrame
    {
        TELRIRIXButton m_StartButton;
        TELRIRIXButton m_PauseButton;
        TELRIRIXButton m_StopButton;
        TELRIRIXButton m_TimeTypeButton;
        TELRIRIXLabel m_TimeLabel;
        TELRIRIXLabel m_WorkTagLabel;
        StackLayout m_WorkTagLayout;

        /// <summary>
        /// Set by SetCIncident and read by GetActiveTimeFrame when it builds its compact frame.
        /// </summary>
        public bool IsShowing;

        /// <summary>
        /// Size of the three icon buttons; the time-type button uses the same height but a fixed
        /// width of 250.
        /// </summary>
        private double m_Height = 45;
        private double m_Width = 60;

        time_type m_PauseTimeTypeObj = RepositoryItem.TimeType.GetTimeTypeObject(Calnotor.ERP.Shared.HandledAsTimeType.Pause);

        /// <summary>
        /// Incident currently shown; compared by reference in SetChangedCIncident to skip repeated
        /// calls.
        /// </summary>
        c_incident m_CIncidentObject;
        employee m_EmployeeObject;

        /// <summary>
        /// Null until SetCIncident finds an employee; every button handler works through this
        /// object.
        /// </summary>
        public TimeTracking TimeTrackingObj;
        public Func<bool> OnStartClicked;

        public TELRIRIXAutoTimeFrame()
        {
            //STARTBUTTON
            m_StartButton = new TELRIRIXButton()
            {
                ImageSource = "control_stopwatch_start.png",
                BackgroundColor = Xamarin.Forms.Color.FromHex("#77D065"),
                HeightRequest = m_Height,
                WidthRequest = m_Width,
                IsEnabled = true,
                HorizontalOptions = LayoutOptions.Start
            };
            // The start and time-type buttons share one handler, so tapping the time-type text
            // while running picks a new type, which ends the current position and opens a new one.
            m_StartButton.Clicked += this.StartOrTimeTypeButtonClicked;

            //PAUSEBUTTON
            m_PauseButton = new TELRIRIXButton()
            {
                ImageSource = "control_stopwatch_pause.png",
                BackgroundColor = Xamarin.Forms.Color.FromHex("#70A5F9"),
                HeightRequest = m_Height,
                WidthRequest = m_Width,
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Start
            };
            // Hidden at first, which matches what UpdateUI sets for an idle tracker: only the
            // start and time-type buttons show.
            m_PauseButton.Clicked += this.PauseButtonClicked;

            //STOPBUTTON
            m_StopButton = new TELRIRIXButton()
            {
                ImageSource = "control_stopwatch_stop.png",
                BackgroundColor = Xamarin.Forms.Color.FromHex("#E56767"),
                HeightRequest = m_Height,
                WidthRequest = m_Width,
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Start
            };

            m_StopButton.Clicked += this.StopButtonClicked;

            //TIMELABEL
            m_TimeTypeButton = new TELRIRIXButton()
            {
                Text = TranslationManager.GetTranslation(TranslationType.DoNoneTimeTypeText),
                BackgroundColor = Xamarin.Forms.Color.Gray,
                HeightRequest = m_Height,
                WidthRequest = 250,
                HorizontalOptions = LayoutOptions.Center
            };
            m_TimeTypeButton.Clicked += this.StartOrTimeTypeButtonClicked;

            // Starts at zero in the same format UpdateUI later writes from TimeTracking.Duration.
            m_TimeLabel = new TELRIRIXLabel(TimeSpan.Zero.FullFormat(), false, false)
            {
                HorizontalOptions = LayoutOptions.Center
            };

            // Text holds only the tag's name; the article_work_tag itself is stored in
            // BindingContext, and that is what DoStopButtonClicked hands to the tracker.
            m_WorkTagLabel = new TELRIRIXLabel("", false, false);

            // H - LAYOUT FOR WorkTags
            var hLayout3 = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 5,
                IsVisible = false,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Children =
                {
                    new TELRIRIXLabel( TranslationManager.GetTranslation(TranslationType.ArticleWorkTag) + ": ", false, false),
                    m_WorkTagLabel,
                    new Image
                    {
                        Source = ImageSource.FromFile("control_next_color.png"),
                        HeightRequest = Fontsheet.DefaultImgHeight,
                        WidthRequest = Fontsheet.DefaultImgWidth
                    }
                }
            };

            m_WorkTagLayout = hLayout3;
            // Tapping anywhere on the work-tag row, not just the arrow image, runs WorkTagClicked.
            m_WorkTagLayout.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    WorkTagClicked();
                })
            });

            // H - LAYOUT FOR TIMER
            var hLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 10,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Children =
                {
                    m_TimeLabel,
                    m_WorkTagLayout
                }
            };

            // H - LAYOUT FOR BUTTONS
            var hLayout2 = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 15,
                Padding = new Thickness(0, 0, 0, 0),
                Children =
                {
                    m_StartButton,
                    m_PauseButton,
                    m_StopButton,
                    m_TimeTypeButton
                }
            };


            // IsShowing is still false during construction, so the frame starts hidden until
            // SetCIncident passes isVisible.
            IsVisible = IsShowing;
            BackgroundColor = Xamarin.Forms.Color.FromHex("e6e6e6");

            Content = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 5,
                Padding = 0,
                Children =
                {
                    hLayout2,
                    new BoxView { HeightRequest = 5 },
                    hLayout
                }
            };
        }



        #region --- Public methods ---



        /// <summary>
        /// Builds a second, compact frame that holds the same time label and work-tag layout
        /// instances, so the text and visibility changes UpdateUI makes apply to what it shows. Its
        /// visibility is fixed at the IsShowing value current at the time of the call.
        /// </summary>
        public TELRIRIXFrame GetActiveTimeFrame()
        {
            var timeFrame = new TELRIRIXFrame()
            {
                Padding = 0,
                VerticalOptions = LayoutOptions.EndAndExpand,

                Content = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 10,
                    HorizontalOptions = LayoutOptions.Center,
                    Children =
                    {
                        m_TimeLabel,
                        m_WorkTagLayout
                    }
                },

                IsVisible = IsShowing
            };

            return timeFrame;
        }

        public void SetChangedCIncident(c_incident cIncidentObject)
        {
            // Passing the incident that is already set changes nothing, and the chosen work tag is
            // kept.
            if (m_CIncidentObject == cIncidentObject) return;

            if (TimeTrackingObj != null)
            {
                // While a booking runs, the incident stays locked: neither the tracker nor this
                // frame takes the new incident, and the work tag is kept.
                if (TimeTrackingObj.IsRunning) return;

                TimeTrackingObj.SetChangedCIncident(cIncidentObject);
            }

            m_CIncidentObject = cIncidentObject;

            // Any chosen work tag is dropped whenever the incident really changes.
            m_WorkTagLabel.Text = "";
            m_WorkTagLabel.BindingContext = null;
        }

        /// <summary>
        /// A running booking blocks the whole call, including the visibility change. A new
        /// TimeTracking replaces the old one only when an employee is found; otherwise the previous
        /// tracker is dropped and Start does nothing.
        /// </summary>
        public void SetCIncident(c_incident cIncidentObject, bool isVisible = false, employee employeeObj = null)
        {
            // Tracking alte Timeflow laufen noch?
            if (TimeTrackingObj != null && TimeTrackingObj.IsRunning) return;

            IsShowing = isVisible;
            this.IsVisible = isVisible;

            // Runs before the tracker is replaced, so the old tracker gets the new incident and
            // the work tag is cleared even though a fresh tracker follows below.
            SetChangedCIncident(cIncidentObject);

            this.IsVisible = isVisible;

            // Load employee object
            if (employeeObj == null)
                m_EmployeeObject = RepositoryItem.Employee.CurrentLoggedEmployee(cIncidentObject.company_id);
            else
                m_EmployeeObject = employeeObj;

            // With no logged-in employee for the incident's company, TimeTrackingObj is cleared,
            // and the buttons then have no tracker to call.
            if (m_EmployeeObject != null)
                TimeTrackingObj = new TimeTracking(cIncidentObject, m_EmployeeObject, UpdateUI);
            else
                TimeTrackingObj = null;
        }

        public c_incident GetCIncident()
        {
            return m_CIncidentObject;
        }

        /// <summary>
        /// Clears the incident, the work tag and the IsShowing flag; TimeTrackingObj and the
        /// frame's own IsVisible are left as they are.
        /// </summary>
        public void ResetAutoTimeObjects()
        {
            IsShowing = false;
            m_CIncidentObject = null;
            m_WorkTagLabel.Text = "";
            m_WorkTagLabel.BindingContext = null;
        }

        #endregion //--- Public methods ---



        #region --- Private methods ---

        /// <summary>
        /// Called by the tracker's one-second timer, and once more on the tick after Stop, which by
        /// then sees IsRunning false and puts the buttons back into the idle layout.
        /// </summary>
        private void UpdateUI(TimeTracking track)
        {
            if (TimeTrackingObj == null) return;

            // Idle: start shown, pause, stop and work tag hidden. Running a work type: start
            // hidden, pause and stop shown. Running pause: start and stop shown, pause hidden, so
            // a new type can be chosen to resume.
            m_StartButton.IsVisible = !TimeTrackingObj.IsRunning || TimeTrackingObj.IsPauseRunning;
            m_PauseButton.IsVisible = TimeTrackingObj.IsRunning && !TimeTrackingObj.IsPauseRunning;
            m_StopButton.IsVisible = TimeTrackingObj.IsRunning;
            m_WorkTagLayout.IsVisible = TimeTrackingObj.IsRunning;

            //TimeType Button & Text
            m_TimeTypeButton.Text = TimeTrackingObj.CurrentTimeType?.name ?? "Stundenart?";

            //Time Label
            m_TimeLabel.Text = TimeTrackingObj.Duration.FullFormat();
        }

        private void StartOrTimeTypeButtonClicked(object sender, EventArgs e)
        {
            StartButtonClicked();
        }

        /// <summary>
        /// Opens the time-type list as a detail page and starts tracking with the first selected
        /// entry once that page closes.
        /// </summary>
        private async void StartButtonClicked()
        {
            // Without a tracker, from SetCIncident finding no employee, the tap does nothing.
            if (TimeTrackingObj == null) return;

            var isManagement = false;

            // The list is filtered for the current incident with IsManagement false, and the
            // emergency incident time type is passed as additional context.
            var select_page = new SelectListPage<time_type>(TranslationManager.GetTranslation(TranslationType.TimeType),
                RepositoryItem.TimeType, TimeTypeTemplate.GetTemplate(false, false), false, false, false,
                new SearchContext<time_type>()
                {
                    AdditionalObj = Calnotor.ERP.Shared.IncidentTimeType.Emergency,
                    Filters = new TimeTypeFilterContext()
                    {
                        IncidentObject = m_CIncidentObject,
                        IsManagement = isManagement
                    }
                });

            await CommonSettings.MasterDetailPage.ShowDetailPage(select_page);

            // The callback is set after the page has been shown, and only the first selected item
            // is used; closing with nothing selected starts nothing.
            select_page.PageClose = new System.Action(() =>
            {
                time_type timeTypeObj = select_page.SelectedObjects.FirstOrDefault()?.Item;

                if (timeTypeObj != null)
                {
                    // Choosing the type that is already running does nothing in Start; any other
                    // type closes the current position and opens a new one.
                    TimeTrackingObj.Start(timeTypeObj);
                }
            });
        }

        private void PauseButtonClicked(object sender, EventArgs e)
        {
            // Tapping pause while pause is already the current type does nothing; otherwise the
            // running position is closed and a pause position is started.
            TimeTrackingObj.SwitchToPause();
        }

        private void StopButtonClicked(object sender, EventArgs e)
        {
            DoStopButtonClicked();
        }

        /// <summary>
        /// Offers two choices in a popup; both end the booking, differing only in whether the
        /// collected positions are kept or deleted.
        /// </summary>
        public void DoStopButtonClicked()
        {
            var strVal = new List<string>();

            strVal.Add(TranslationManager.GetTranslation(TranslationType.DismissTimeTracking));
            strVal.Add(TranslationManager.GetTranslation(TranslationType.Save));

            var stringListDialog = new StringListDialog(strVal);

            Navigation.PushPopupAsync(stringListDialog);

            // The choice is matched against the same translated strings used to build the list;
            // any text that matches neither leaves the booking running.
            stringListDialog.SelectedText = new Action<string>((txt) =>
            {
                if (txt.Equals(TranslationManager.GetTranslation(TranslationType.Save)))
                {
                    // The cast yields null when no work tag was chosen, so the time flow is saved
                    // without a tag.
                    TimeTrackingObj.Stop(false, (article_work_tag)m_WorkTagLabel.BindingContext);

                    m_WorkTagLabel.Text = "";
                    m_WorkTagLabel.BindingContext = null;
                }
                else if (txt.Equals(TranslationManager.GetTranslation(TranslationType.DismissTimeTracking)))
                {
                    // Passing true makes the tracker delete the time flow items instead of
                    // attaching them to a time flow.
                    TimeTrackingObj.Stop(true, null);

                    m_WorkTagLabel.Text = "";
                    m_WorkTagLabel.BindingContext = null;
                }
            });
        }

        /// <summary>
        /// Works as a toggle: with a tag already set it asks to remove it, otherwise it opens the
        /// work-tag list to choose one.
        /// </summary>
        private async void WorkTagClicked()
        {
            if (m_WorkTagLabel.BindingContext != null)
            {
                var result = await UserDialogs.ConfirmAsync(TranslationManager.GetTranslation(TranslationType.DeleteWorkTag),
                                                            TranslationManager.GetTranslation(TranslationType.Warning),
                                                            TranslationManager.GetTranslation(TranslationType.btDelete),
                                                            TranslationManager.GetTranslation(TranslationType.btCancel));

                // Cancelling the confirmation keeps the current tag; either way the method returns
                // without opening the list.
                if (result)
                {
                    m_WorkTagLabel.Text = "";
                    m_WorkTagLabel.BindingContext = null;
                }

                return;
            }

            SelectListPage<article_work_tag> select_page = new SelectListPage<article_work_tag>(TranslationManager.GetTranslation(TranslationType.ArticleWorkTags),
                                                                                                    RepositoryItem.ArticleWorkTag,
                                                                                                    ArticleWorkTagTemplate.GetTemplate(true, false),
                                                                                                    false);

            await CommonSettings.MasterDetailPage.ShowDetailPage(select_page);

            select_page.PageClose = new Action(() =>
            {
                // Only the first selected tag is used; closing without a selection keeps the label
                // empty.
                article_work_tag tag = select_page.SelectedObjects.FirstOrDefault()?.Item;

                if (tag == null) return;

                m_WorkTagLabel.Text = tag.name;

                // The tag object is kept in BindingContext so that DoStopButtonClicked can pass it
                // to TimeTracking.Stop.
                m_WorkTagLabel.BindingContext = tag;
            });
        }

        void dot()
        {
            WorkTagClicked();
        }
        #endregion //--- Private methods ---
    }
}
