/*
 * A popup dialog that edits one time_flow_pos record: its employee, work date, either start and
 * end times or a plain duration, and three marker check boxes. The constructor fills the controls
 * from the record and picks one of two modes: start and end times when the stored end is later
 * than the start, otherwise a duration row. SaveTapped checks the input, writes the values into
 * the held record and hands it to DoGetTimeFlowPos before closing; DeleteTapped asks for
 * confirmation and raises DoDeleteItem. Tapping the duration row opens a separate duration entry
 * through TimeFlowPosInfo, whose callback rewrites the duration and time controls. TimeGrid is a
 * small grid helper with equal-weight columns.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

using DorveRio.Common;
using DorveRio.Ui.Pages;
using NCalc.Domain;
using DorveRio.Ui.Component;
using DorveRio.Do;
using DorveRio.Ui.Utilities;
using DorveRio.Ui.Layout.Template;
using static DorveRio.Do.time_flow_pos;
using DorveRio.Ui.Layout;
using Calnotor.BO;
using DorveRio.Repositories;
using DorveRio.BaseObjects.Translation;
using Calnotor;
using Calnotor.Common;
using Rg.Plugins.Popup.Extensions;
using DorveRio.BaseObjects;
using System.Linq.Expressions;

namespace DorveRio.Ui.Dialog {
    /// <summary>
    /// Each column gets the same star weight, so colCount columns share the width equally; the
    /// constructor adds one row of component height, and AddRow appends more.
    /// </summary>
    public class TimeGrid : Grid {
        public TimeGrid(int colCount) {
            HorizontalOptions = LayoutOptions.CenterAndExpand;
            BackgroundColor = Stylesheet.BackgroundColor;
            // Only on Android are the gaps between cells removed.
            if (CommonSettings.IsAndroid) {
                RowSpacing = 0;
                ColumnSpacing = 0;
            }
            for (int n = 1; n <= colCount; n++) {
                ColumnDefinitions.Add(new ColumnDefinition() {
                    Width = new GridLength(Fontsheet.DefaultGridButtonWidth, GridUnitType.Star)
                });
            }
            AddRow();
        }

        /// <summary>
        /// Despite its name, this adds btn as a child at column col and row row rather than
        /// changing any text.
        /// </summary>
        public void SetButtonText(Button btn, int col, int row) {
            Children.Add(btn, col, row);
        }

        public void AddRow() {
            RowDefinitions.Add(new RowDefinition() {
                Height = new GridLength(Fontsheet.DefaultComponentHeight)
            });
        }
    }

    public class TimeFlowPosCopy : PopupProvider {
        private TELRIRIXSelectListObjectLayout<employee> m_UserName;
        private TELRIRIXDatePickerLayout m_StartDate;
        private TELRIRIXTimePickerLayout m_StartTime;
        private TELRIRIXTimePickerLayout m_EndTime;
        private TELRIRIXCheckBoxLayout m_WithOverTTypeEmployee;
        private TELRIRIXCheckBoxLayout m_WithOverTTypeCustomer;
        private TELRIRIXCheckBoxLayout m_WithAWorkTagFrame;        
        private TELRIRIXRightButtonLayout m_Duration;

        /// <summary>
        /// SaveTapped writes the edited values into this field and passes it to DoGetTimeFlowPos.
        /// </summary>
        private time_flow_pos m_TimeFlowPosObj;

        public Action<time_flow_pos> DoGetTimeFlowPos;
        public Action DoDeleteItem;

        public TimeFlowPosCopy(time_flow_pos posObject, string employeeNames, int duration, bool withDelete = false) : base(true) {
            m_TimeFlowPosObj = posObject;

            m_UserName = new TELRIRIXSelectListObjectLayout<employee>(TranslationManager.GetTranslation(TranslationType.Mitarbeiter), TranslationManager.GetTranslation(TranslationType.Clear), TranslationManager.GetTranslation(TranslationType.Mitarbeiter), true);
            m_UserName.SetSelectListPageInfo(RepositoryItem.Employee, EmployeeTemplate.GetTemplate(false), null, new ListFilter() { FilterCompanyObj = posObject.company_id });
            m_UserName.SetToUnEnabled(false);
            // An employee is preselected only when the record has one; SaveTapped shows the
            // missing-employee alert whenever the picker returns no object.
            if (posObject.employee_id != null) {
                m_UserName.SetSelectedObject(posObject.employee_id, employeeNames);
            }

            m_StartDate = new TELRIRIXDatePickerLayout(TranslationManager.GetTranslation(TranslationType.Startdate), "", true);
            // work_date is converted to local time for display; on save, the value from
            // GetSelectedDate is written back as returned.
            m_StartDate.SetDatePickerText(posObject.work_date.DateTime.ToLocalTime());

            m_StartTime = new TELRIRIXTimePickerLayout(TranslationManager.GetTranslation(TranslationType.ZeigterBeginn), "", true);
            m_EndTime = new TELRIRIXTimePickerLayout(TranslationManager.GetTranslation(TranslationType.ShowNodeEndZeit), "", true);

            m_Duration = new TELRIRIXRightButtonLayout(TranslationManager.GetTranslation(TranslationType.Dauer), "0:00", true);
            // Tapping the duration row opens the separate duration entry dialog.
            m_Duration.GestureRecognizers.Add(new TapGestureRecognizer() {
                Command = new Command(() => {
                    ShowDurationEntry();
                })
            });

            // Start and end are read as seconds, and a missing value counts as 0. Example: start
            // 28800 and end 34200 give 5400 > 0, so the time pickers are shown and the duration
            // row is hidden, though it still holds FormatSeconds(5400).
            int workDay = posObject.work_end_time.GetValueOrDefault() - posObject.work_start_time.GetValueOrDefault();
            if (workDay > 0) {
                m_Duration.IsVisible = false;
                m_Duration.SetRightLabelText(Utils.FormatSeconds(workDay));
                
                m_StartTime.SetTimePickerText(TimeSpan.FromSeconds(posObject.work_start_time.GetValueOrDefault()));
                m_EndTime.SetTimePickerText(TimeSpan.FromSeconds((int)posObject.work_end_time));
            } else {
                m_Duration.SetRightLabelText(Utils.FormatSeconds(duration));

                m_StartTime.IsVisible = false;
                m_EndTime.IsVisible = false;
            }

            m_WithOverTTypeEmployee = new TELRIRIXCheckBoxLayout(TranslationManager.GetTranslation(TranslationType.Mitarbeiter_mit_Überstunden_markieren));
            m_WithOverTTypeEmployee.SetCheckedValue(posObject.with_employee_overtime_type);

            m_WithOverTTypeCustomer = new TELRIRIXCheckBoxLayout(TranslationManager.GetTranslation(TranslationType.Kunde_mit_Überstunden_markieren));
            m_WithOverTTypeCustomer.SetCheckedValue(posObject.with_customer_overtime_type);

            m_WithAWorkTagFrame = new TELRIRIXCheckBoxLayout(TranslationManager.GetTranslation(TranslationType.Artikel_anhand_eines_Kennzeichens_markieren));
            m_WithAWorkTagFrame.SetCheckedValue(posObject.with_article_work_tag);
            // The work-tag check box is visible only when IsProfiOrEnterprise returns true, but
            // its checked state is saved either way.
            m_WithAWorkTagFrame.IsVisible = CommonSettings.FeatureManagerInstance.IsProfiOrEnterprise();

            TELRIRIXButton saveBtn = new TELRIRIXButton() {
                Text = TranslationManager.GetTranslation(TranslationType.Save)
            };
            saveBtn.SetButtonColor(Stylesheet.ActionNormalColor, Color.White);
            saveBtn.Clicked += SaveTapped;

            // The delete button is always created but shown only when withDelete is true.
            TELRIRIXButton deleteBtn = new TELRIRIXButton() {
                Text = TranslationManager.GetTranslation(TranslationType.Delete),
                IsVisible = withDelete,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Stylesheet.ActionWarningColor,
                TextColor = Color.White
            }; 
            deleteBtn.Clicked += DeleteTapped;

            // A second PopupProvider instance supplies the close button and the framed base that
            // wraps the content.
            var popupProvider = new PopupProvider(false);

            StackLayout btnLayout = new StackLayout() {
                Children = {
                    saveBtn,
                    new StackLayout() {
                        Padding = new Thickness(0, 10, 0, 10),
                        Spacing = 10,
                        Orientation = StackOrientation.Horizontal,
                        Children = {
                            deleteBtn,
                            popupProvider.CloseButton
                        }
                    }
                }
            };

            StackLayout inerLayout = new StackLayout() {
                Children = {
                    new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.UpdateTimeflowPos), true, true){
                        TextColor = Stylesheet.HeaderLineColor
                    },
                    new BoxView(){
                        Color = Color.Transparent,
                        HeightRequest = 5
                    },
                    m_UserName,
                    m_StartDate,
                    m_StartTime,
                    m_EndTime,
                    m_Duration,                                        
                    m_WithOverTTypeEmployee,
                    m_WithOverTTypeCustomer,
                    m_WithAWorkTagFrame,
                    btnLayout
                }
            };

            Content = new ContentView() {
                Content = popupProvider.GetPopupBase(new TELRIRIXFrame() {
                    Content = inerLayout
                })
            };
        }

        private void SaveTapped(object sender, EventArgs args) {
            employee empl = m_UserName.GetSelectedObject();
            if (empl == null) {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Info), 
                    TranslationManager.GetTranslation(TranslationType.MitarbeiterFehlt), 
                    TranslationManager.GetTranslation(TranslationType.IconTitleOK)
                );

                return;
            }

            int startTime = m_StartTime.GetSelectedTime();
            int endTime = m_EndTime.GetSelectedTime();

            // The mode is read from visibility: hidden time pickers mean duration mode, as set by
            // the constructor.
            bool withDurationEntry = !m_StartTime.IsVisible && !m_EndTime.IsVisible;

            int duration = TimeFlowPosInfo.GetDuration(m_Duration.GetRightLabelText());
            // Time mode needs end minus start to be at least one minute; duration mode needs at
            // least 60 seconds. Example: 8:00 to 8:00 gives 0 and is rejected, as is a duration
            // parsed as 30.
            if ((!withDurationEntry && ((endTime - startTime) < TimeSpan.FromMinutes(1).FullSeconds())) || (withDurationEntry && duration < 60)) {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Info),
                    TranslationManager.GetTranslation(TranslationType.Arbeitszeitbeginn_und_Arbeitszeitende_müssen_angegeben_werden),
                    TranslationManager.GetTranslation(TranslationType.IconTitleOK)
                );

                return;
            }

            m_TimeFlowPosObj.employee_id = empl;
            m_TimeFlowPosObj.work_date = m_StartDate.GetSelectedDate();

            // In duration mode the start and end times are cleared, so only the duration is
            // stored. In time mode the duration is derived from the two, for example 34200 - 28800
            // = 5400.
            if (withDurationEntry) {
                m_TimeFlowPosObj.duration = duration;
                m_TimeFlowPosObj.work_start_time = null;
                m_TimeFlowPosObj.work_end_time = null;
            } else {
                m_TimeFlowPosObj.duration = endTime - startTime;
                m_TimeFlowPosObj.work_start_time = startTime;
                m_TimeFlowPosObj.work_end_time = endTime;
            }
            
            m_TimeFlowPosObj.with_employee_overtime_type = m_WithOverTTypeEmployee.IsChecked;
            m_TimeFlowPosObj.with_customer_overtime_type = m_WithOverTTypeCustomer.IsChecked;
            m_TimeFlowPosObj.with_article_work_tag = m_WithAWorkTagFrame.IsChecked;
                        
            DoGetTimeFlowPos?.Invoke(m_TimeFlowPosObj);

            // The popup closes only after a successful save, because both validation failures
            // return earlier and leave it open.
            this.Navigation.PopPopupAsync();
        }

        /// <summary>
        /// Navigation.PopPopupAsync is called whether the user confirms or cancels; DoDeleteItem
        /// fires only on Yes.
        /// </summary>
        async void DeleteTapped(object sender, EventArgs args) {
            if (await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Delete), TranslationManager.GetTranslation(TranslationType.RemoveWorkingTime),
                TranslationManager.GetTranslation(TranslationType.Yes), TranslationManager.GetTranslation(TranslationType.No))) {
                DoDeleteItem?.Invoke();
            }

            await Navigation.PopPopupAsync();
        }

        /// <summary>
        /// When the duration row is hidden, the current start and end label texts are passed on;
        /// otherwise empty strings are passed.
        /// </summary>
        void ShowDurationEntry() {
            string startTime = "";
            string endTime = "";

            if (!m_Duration.IsVisible) {
                startTime = m_StartTime.GetRightLabelText();
                endTime = m_EndTime.GetRightLabelText();
            }

            TimeFlowPosInfo.ShowDurationEntry(this, startTime, endTime, m_Duration.GetRightLabelText());
            // The handler is assigned on TimeFlowPosInfo after the entry is shown, and it replaces
            // any earlier one. A delete resets the duration to 0:00 and both pickers to the
            // current time without seconds, while a change writes the new duration and empties
            // both pickers. Neither branch changes which controls are visible, so the save mode
            // stays as chosen in the constructor.
            TimeFlowPosInfo.ChangedDuration = (obj) => {
                if(obj.IsDeleted) {
                    m_Duration.SetRightLabelText("0:00");

                    m_StartTime.SetTimePickerText(DateTime.Now.TimeOfDay.TrimSeconds());
                    m_EndTime.SetTimePickerText(DateTime.Now.TimeOfDay.TrimSeconds());
                } else {
                    if (obj.HasChanged) {
                        m_Duration.SetRightLabelText(obj.Duration);

                        m_StartTime.SetEmptyText();
                        m_EndTime.SetEmptyText();
                    }
                }
            };
        }
    }
}
