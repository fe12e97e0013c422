/*
 * Collects a date range, an employee and an optional time type, and opens WorkTimeOverviewPage
 * with them. The constructor preselects the first employee record found for the last logged user
 * and fixes the company only when exactly one such record exists. SetEmployeeFromLoggedUser must
 * succeed before either the employee picker opens or the overview loads; it sets m_EmployeeObject
 * and m_CompanyObject together and prompts when the user has several records. Date popups and list
 * pages report back through callbacks that overwrite the fields and their labels.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Dialog;
using DorveRio.Ui.Pages.EvaluationPage;
using DorveRio.Ui.Utilities;
using DorveRio.Ui.Utilities.HelpClass;
using Xamarin.Forms;

namespace DorveRio.Ui.Pages.SettingPage
{
    public class WorkTimeOverviewSettingsPage : Extensions.TELRIRIXContentPage
    {
        /// <summary>
        /// Start defaults to seven days before construction time and end to construction time, so
        /// the default range passes the check in SetParameters.
        /// </summary>
        private DateTime m_StartDate;
        private DateTime m_EndDate;

        private employee m_EmployeeObject;
        /// <summary>
        /// Stays null unless a time type is picked; the label then shows the All translation, and
        /// null is passed to the overview page.
        /// </summary>
        private time_type m_TimeTypeObject;
        /// <summary>
        /// Set only when the employee is known unambiguously; while it is null,
        /// SetEmployeeFromLoggedUser queries the records again.
        /// </summary>
        private company m_CompanyObject;

        private TELRIRIXLabel m_StartDateTimeLabel;
        private TELRIRIXLabel m_EndDateTimeLabel;
        private TELRIRIXLabel m_EmployeeLabel;
        private TELRIRIXLabel m_TimeTypeLabel;

        public WorkTimeOverviewSettingsPage() 
        {
            m_StartDate = DateTime.Now.AddDays(-7d);
            m_EndDate = DateTime.Now;
            // When the last logged user has no address, nothing is preselected and the employee
            // label starts empty.
            if (DeviceConfig.LastLoggedUser.address_id != null)
            {
                var possible_employee_list = RepositoryItem.Employee.FindLastLoggedUser();
                if(possible_employee_list.Any())
                {
                    m_EmployeeObject = possible_employee_list.First();
                    // Example: with two records found, the first becomes the employee but the
                    // company stays null, so the user is asked to choose later. With one record,
                    // both are fixed.
                    if (possible_employee_list.Count() == 1)
                        m_CompanyObject = m_EmployeeObject.company_id;
                }
            }

            m_StartDateTimeLabel = new TELRIRIXLabel("", false, false) { Text = m_StartDate.ToDateFormat() };
            m_EndDateTimeLabel = new TELRIRIXLabel("", false, false) { Text = m_EndDate.ToDateFormat() };
            // The null-conditional covers only a missing employee, which gives a null label text;
            // when an employee exists, its address_id is dereferenced directly.
            m_EmployeeLabel = new TELRIRIXLabel("", false, false) { Text = m_EmployeeObject?.address_id.full_name };
            m_TimeTypeLabel = new TELRIRIXLabel("", false, false) { Text = TranslationManager.GetTranslation(TranslationType.GeneralUI_All) };

            RenderTitle(TranslationManager.GetTranslation(TranslationType.WorkTimeOverview_SettingsPageTitle));
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {
            m_EmployeeObject = null;
            m_TimeTypeObject = null;

            m_StartDateTimeLabel = null;
            m_EndDateTimeLabel = null;
            m_EmployeeLabel = null;
            m_TimeTypeLabel = null;
        }

        public override void RenderPage()
        {
            TELRIRIXTitleFrame start_date_title_frame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.WorkTimeOverview_StartDate), TranslationManager.GetTranslation(TranslationType.GeneralUI_Value), "");
            start_date_title_frame.AddView(m_StartDateTimeLabel);
            start_date_title_frame.AddSeparator();
            start_date_title_frame.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => OnStartDateFrameClicked())
            });

            TELRIRIXTitleFrame end_date_title_frame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.WorkTimeOverview_EndDate), TranslationManager.GetTranslation(TranslationType.GeneralUI_Value), "");
            end_date_title_frame.AddView(m_EndDateTimeLabel);
            end_date_title_frame.AddSeparator();
            end_date_title_frame.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => OnEndDateFrameClicked())
            });

            TELRIRIXTitleFrame employee_title_frame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.GeneralUI_Employee), TranslationManager.GetTranslation(TranslationType.GeneralUI_Value), "");
            employee_title_frame.AddView(m_EmployeeLabel);
            employee_title_frame.AddSeparator();
            employee_title_frame.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => OnEmployeeFrameClicked())
            });

            TELRIRIXTitleFrame time_type_title_frame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.GeneralUI_TimeType), TranslationManager.GetTranslation(TranslationType.GeneralUI_Value), "");
            time_type_title_frame.AddView(m_TimeTypeLabel);
            time_type_title_frame.AddSeparator();
            time_type_title_frame.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => OnTimeTypeFrameClicked())
            });

            StackLayout stack = new StackLayout { Spacing = 5 };
            stack.Children.Add(start_date_title_frame);

            stack.Children.Add(end_date_title_frame);

            stack.Children.Add(employee_title_frame);

            stack.Children.Add(time_type_title_frame);
            //************************************

            base.Content = new ScrollView { Content = stack };
        }

        public override void RenderToolbar()
        {
            base.ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.TableOverview_LoadData), "control_book.png", () =>
            {
                SetParameters();
            }, priority: 1, order: ToolbarItemOrder.Primary));
        }


        public override void RenderTitle(string title)
        {
            base.Title = title;
        }


//*************************************


        private async void OnStartDateFrameClicked()
        {
            using (UserDialogs.Loading(TranslationType.GeneralUI_LoadingData))
            {
                await Task.Delay(100);

                CalendarDialog dialog = new CalendarDialog(m_StartDate.ToLocalTime(), false);
                await Navigation.PushPopupAsync(dialog);
                // A null date resets the start to the current moment and blanks the label;
                // otherwise the picked date is stored and formatted. The loading indicator has
                // already closed by the time the popup is shown.
                dialog.DoGetDate = (date) =>
                {
                    if (date == null)
                    {
                        m_StartDate = DateTime.Now;
                        m_StartDateTimeLabel.Text = string.Empty;
                    }
                    else
                    {
                        m_StartDate = date.Value;
                        m_StartDateTimeLabel.Text = m_StartDate.ToDateFormat();
                    }
                };
            }
        }

        private async void OnEndDateFrameClicked()
        {
            using (UserDialogs.Loading(TranslationType.GeneralUI_LoadingData))
            {
                await Task.Delay(100);

                CalendarDialog dialog = new CalendarDialog(m_EndDate.ToLocalTime(), false);
                await Navigation.PushPopupAsync(dialog);
                // Same handling as the start date: a null date means the current moment and an
                // empty label.
                dialog.DoGetDate = (date) =>
                {
                    if (date == null)
                    {
                        m_EndDate = DateTime.Now;
                        m_EndDateTimeLabel.Text = string.Empty;
                    }
                    else
                    {
                        m_EndDate = date.Value;
                        m_EndDateTimeLabel.Text = m_EndDate.ToDateFormat();
                    }
                };
            }
        }

        /// <summary>
        /// Returns true once m_EmployeeObject and m_CompanyObject are both set from the same
        /// employee. When the company is already known, no query runs and the current employee is
        /// kept. Otherwise the records are queried again: more than one record opens a chooser
        /// preselected with the current employee, and cancelling it returns false. With zero or one
        /// record the current employee is used as it is, so false comes back only if none was
        /// preselected. The fields change only on success.
        /// </summary>
        private async Task<bool> SetEmployeeFromLoggedUser()
        {
            // Wenn kein Employee ausgewählt ist -> abfragen
            employee emp_tmp = m_EmployeeObject;
            if (m_CompanyObject == null)
            {
                var possible_employee_list = RepositoryItem.Employee.FindLastLoggedUser();
                if (possible_employee_list.Any() && possible_employee_list.Count() > 1)
                {
                    emp_tmp = await HelperClass.GetEmployee(this, emp_tmp);
                    if (emp_tmp == null) return false;
                }
            }

            if (emp_tmp == null) return false;
            m_EmployeeObject = emp_tmp;
            m_CompanyObject = emp_tmp.company_id;
            return true;
        }

        private async void OnEmployeeFrameClicked()
        {
            if (!await SetEmployeeFromLoggedUser()) return;

            // The list filter uses m_CompanyObject, set by the call above; if the company could
            // not be set, the method has already returned.
            SelectListPage<employee> select_page = new SelectListPage<employee>(TranslationManager.GetTranslation(TranslationType.GeneralUI_Employee), RepositoryItem.Employee, Ui.Layout.Template.EmployeeTemplate.GetTemplate(false), false, false, false, new EmployeeRepository_SearchContext()
            {
                Filters = new ListFilter()
                {
                    FilterCompanyObj = m_CompanyObject
                },
                ExcludeEmployeeObj = null
            });

            PushPage(select_page);
            // Runs when the list page closes. Only the first selected item is used, and an empty
            // selection or a null item keeps the previous employee. The company is not changed
            // here.
            select_page.PageClose = () =>
            {
                if (select_page.SelectedObjects.Count > 0)
                {
                    employee emp = select_page.SelectedObjects.First().Item;
                    if (emp != null)
                    {
                        m_EmployeeObject = emp;
                        m_EmployeeLabel.Text = emp.address_id.full_name;
                    }
                }
            };
        }

        private void OnTimeTypeFrameClicked()
        {
            SelectListPage<time_type> select_page = new SelectListPage<time_type>(TranslationManager.GetTranslation(TranslationType.GeneralUI_TimeType), RepositoryItem.TimeType, 
                                                                                  Ui.Layout.Template.TimeTypeTemplate.GetTemplate(false, false), false, false, false, 
                                                                                  Calnotor.ERP.Shared.IncidentTimeType.WorkTime);
            PushPage(select_page);
            // Picking a time type replaces the All label with its name; closing without a
            // selection keeps the previous choice.
            select_page.PageClose = () =>
            {
                if(select_page.SelectedObjects.Count > 0)
                {
                    time_type t = select_page.SelectedObjects.First().Item;
                    if(t != null)
                    {
                        m_TimeTypeObject = t;
                        m_TimeTypeLabel.Text = t.name;
                    }
                }
            };
        }

//*************************************

        private async void SetParameters()
        {
            // Resolving the employee comes first and may prompt the user; a cancelled or empty
            // result stops here without a message.
            if (!await SetEmployeeFromLoggedUser()) return;

            // Equal dates pass; only a start strictly later than the end is rejected. Example: if
            // the start is cleared to now after the end was set to yesterday, start is greater
            // than end and the error is shown.
            if (m_StartDate > m_EndDate)
            {
                await this.DisplayAlert(TranslationManager.GetTranslation(TranslationType.GeneralUI_Error),
                                            TranslationManager.GetTranslation(TranslationType.ValidationRules_DateIsNotValid),
                                            TranslationManager.GetTranslation(TranslationType.GeneralUI_Ok));

                return;
            }
            // m_TimeTypeObject may still be null here, meaning no time type was chosen.
            PushPage(new WorkTimeOverviewPage(m_StartDate, m_EndDate, m_EmployeeObject, m_TimeTypeObject));
        }
    }
}
