/*
 * Lists appointments with a filter bar, a search bar and a list, and decides per tapped item which
 * page to open. Taps on appointments linked to an incident or a customer open that record's detail
 * page after a company check. Unsaved appointments open an editor whose save and delete callbacks
 * refresh the list. Filter controls and the date picker rebuild the list through UpdateItemList,
 * which also records the day of the refresh so the page reloads when shown again on a later day.
 */
using System;
using System.Linq;
using Rg.Plugins.Popup.Extensions;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Dialog;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Pages;
using DorveRio.Ui.Pages.SchedulerPage;
using DorveRio.Ui.Utilities;
using Xamarin.Forms;
using DorveRio.Ui.Utilities.HelpClass;

namespace DorveRio.Ui.Utilities
{
    public class AppointmentMainListPage : MainListPage<scheduler_appointment>
    {
        /// <summary>
        /// Chosen filter date. It is null when no date is chosen or when today was picked in the
        /// calendar.
        /// </summary>
        private DateTime? m_SelectedDate;

        public AppointmentMainListPage(IPageRepository<scheduler_appointment> repository) : base(repository, SchedulerAppointmentTemplate.GetSchedulerAppointmentTemplate, TranslationManager.GetTranslation(TranslationType.PageTitleAppointment))
        {
            // m_Filter must be set before ShowFilter runs, and before GetFilter casts it to
            // TELRIRIXFilterAppointment. The children are added in display order: filter, search
            // bar, list.
            m_Filter = new TELRIRIXFilterAppointment(false);
            m_Layout.Children.Add(m_Filter);
            m_Layout.Children.Add(m_SearchBar);
            m_Layout.Children.Add(m_ListView);

            ShowFilter();

            Content = m_Layout;
        }

        /// <summary>
        /// Day of the last list refresh. It stays null until UpdateItemList runs.
        /// </summary>
        private DateTime? m_LastUpdateItemList;

        public override void UpdateItemList()
        {
            base.UpdateItemList();
            m_LastUpdateItemList = DateTime.Today;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The page reloads on reappearing only when no date is chosen and the last refresh was
            // on an earlier day. For example, a list loaded yesterday refreshes today, while a
            // null timestamp compares as false and skips the refresh.
            if (m_SelectedDate == null && m_LastUpdateItemList != null & m_LastUpdateItemList < DateTime.Today)
            {
                UpdateItemList();
            }
        }

        protected override void SetToolbarItems()
        {
            // The other-record item is added before the base items. The new-appointment item below
            // additionally needs both the feature flag and the newAppointment permission.
            ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.ToolbarNewOtherRecord), "control_pencil.png", () => OnOtherRecordTapped(), ToolbarItemOrder.Secondary, 0));

            base.SetToolbarItems();
            if (CommonSettings.FeatureManagerInstance.CanNewAppointment && PermissionManager.HasPermission(Calnotor.ERP.Shared.DeviceUserPermissions.newAppointment))
            {
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.ToolbarNewItem), "control_toolbar_add.png", () => ShowAddNewSchedulerAppointment(), ToolbarItemOrder.Secondary, 3));
            }
        }

        protected override void OnItemTabbed(object sender, ItemTappedEventArgs e)
        {
            // The appointment is read from the ListView's SelectedItem rather than from the event
            // arguments.
            scheduler_appointment sa = (scheduler_appointment)((ListView)sender).SelectedItem;
            if (sa != null)
            {
                // An incident link wins over a customer link. When the company check fails,
                // nothing is opened.
                if (sa.c_incident_id != null)
                {
                    if (!EmployeeCompany.IsEmployeeCompany(this, sa.c_incident_id.company_id))
                    {
                        return;
                    }

                    CommonSettings.MasterDetailPage.ShowDetailPage(PageManager.GetDetailPage<c_incident>(sa.c_incident_id, false, sa));
                }
                else if (sa.customer_id != null)
                {
                    if (!EmployeeCompany.IsEmployeeCompany(this, sa.customer_id.company_id))
                    {
                        return;
                    }

                    CommonSettings.MasterDetailPage.ShowDetailPage(PageManager.GetDetailPage<customer>(sa.customer_id, false, sa));
                }
                else if (sa.id == 0)
                {
                    var newSchedulePage = new NewAppointmentPage(sa);
                    PushPage(newSchedulePage);
                    // The callbacks are assigned after the page is pushed. Errors while refreshing
                    // on save are ignored.
                    newSchedulePage.DoSaveStatus = (DateTime) =>
                    {
                        try
                        {
                            UpdateItemList();
                        }
                        catch { }
                    };
                    newSchedulePage.DoDeleteStatus = (remooved) =>
                    {
                        try
                        {
                            // When the editor reports that it did not remove the appointment and
                            // the appointment has no incident link, the local record is removed
                            // here in its own write transaction.
                            if (!remooved)
                            {
                                if (sa.c_incident_id == null)
                                {
                                    using (var trans = CommonSettings.DbRepository.BeginWrite())
                                    {
                                        CommonSettings.DbRepository.Remove(sa);
                                        trans.Commit();
                                    }
                                }
                            }

                            // Clearing the selection before refreshing lets the same row be tapped
                            // again. Any failure in this callback goes to SaveErrorJournal.
                            m_ListView.SelectedItem = null;
                            UpdateItemList();
                        }
                        catch (Exception ex)
                        {
                            SaveErrorJournal.SaveError(ex.Message);
                        }
                    };
                }
                else
                {
                    base.OnItemTabbed(sender, e);
                }
            }
        }
        #region Filter

        protected override void ShowFilter()
        {
            base.ShowFilter();

            // IsRendered keeps the filter controls from being added again each time ShowFilter is
            // called.
            if (!m_Filter.IsRendered)
            {
                m_Filter.AddImage(TELRIRIXFilterFrame.FilterState.All, TranslationManager.GetTranslation(TranslationType.Total)).GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(() => ShowAllAppointment())
                });

                m_Filter.AddImage(TELRIRIXFilterFrame.FilterState.DateFilter, TranslationManager.GetTranslation(TranslationType.DateFilter)).GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(
                        () => ShowDateAppointment())
                });

                // Tapping any of the three checkboxes only reloads the list; the current box
                // states are read back through GetFilter.
                m_Filter.AddCheckBox(TELRIRIXFilterFrame.FilterState.UserFilter, TranslationManager.GetTranslation(TranslationType.CreateUserFilter), true).GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(
                        () => UpdateItemList())
                });

                m_Filter.AddCheckBox(TELRIRIXFilterFrame.FilterState.CIncidentOnly, TranslationManager.GetTranslation(TranslationType.LabelServiceApp), true).GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(
                        () => UpdateItemList())
                });

                m_Filter.AddCheckBox(TELRIRIXFilterFrame.FilterState.UndoneFilter, TranslationManager.GetTranslation(TranslationType.ActiveFilter), true).GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(
                        () => UpdateItemList())
                });

                m_Filter.IsRendered = true;
            }
        }

        protected override ListFilter GetFilter()
        {
            return ((TELRIRIXFilterAppointment)m_Filter).GetAppointmentFilter();
        }

        private void ShowAllAppointment()
        {
            // Unchecks the three checkboxes and resets the date label, then reloads.
            // m_SelectedDate itself is not changed here.
            m_Filter.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.UserFilter);
            m_Filter.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.CIncidentOnly);
            m_Filter.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.UndoneFilter);

            m_Filter.ChangeLabelText(TranslationManager.GetTranslation(TranslationType.NoDateFilter), null);

            UpdateItemList();
        }

        private async void ShowDateAppointment()
        {
            var progress = UserDialogs.Loading(TranslationType.LoadingData);
            progress.Show();

            // The short delay yields to the UI loop so the loading indicator can be drawn before
            // the calendar popup is built.
            await System.Threading.Tasks.Task.Delay(10);

            // The calendar opens on the previously chosen date, or on today when none is chosen.
            DateTime DialogDate = m_SelectedDate ?? DateTime.Today;

            var dialog = new CalendarDialog(DialogDate, true);
            await Navigation.PushPopupAsync(dialog);

            dialog.DoGetDate = (date) =>
            {
                progress.Hide();

                // Picking today clears the chosen date and labels the filter with today. Any other
                // date is stored and shown in date format.
                m_SelectedDate = date == DateTime.Today ? null : date;
                if (date == DateTime.Today)
                {
                    m_Filter.ChangeLabelText(TranslationManager.GetTranslation(TranslationType.DateFilter), DateTime.Today);
                }
                else if (m_SelectedDate == null)
                {
                    m_Filter.ChangeLabelText(TranslationManager.GetTranslation(TranslationType.Date), null);
                }
                else
                {
                    m_Filter.ChangeLabelText(m_SelectedDate.Value.ToDateFormat(), m_SelectedDate);
                }

                UpdateItemList();
            };

            // The loading indicator is hidden once the popup has been pushed, so the Hide inside
            // the callback repeats it.
            progress.Hide();
        }
        #endregion

        #region toolbaritem
        private void ShowAddNewSchedulerAppointment()
        {
            // A null argument opens the editor for a brand-new appointment, shown as the detail
            // page. A save refreshes this list.
            var newSchedulePage = new NewAppointmentPage(null);
            CommonSettings.MasterDetailPage.ShowDetailPage(newSchedulePage);
            newSchedulePage.DoSaveStatus = (date) =>
            {
                UpdateItemList();
            };
        }
        #endregion

        private void OnOtherRecordTapped()
        {
            CommonSettings.MasterDetailPage.ShowDetailPage(new RecordOverviewPage());
        }
    }
}
