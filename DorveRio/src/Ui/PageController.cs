/*
 * Builds the app's main tab bar from five candidate list pages, considered in a fixed order:
 * appointments, tasks, tickets, customers, articles. Device configuration, feature level, task
 * mode and permissions decide, once in the constructor, which candidates become tabs. Each tab is
 * a TELRIRIXNavigationPage with a translated title and a green badge that starts at the page's
 * item count. The badge is then kept current through the page's ItemCountChanged callback.
 * Selecting a tab calls Load on its root page when that page is an IMainListPage.
 */
using Xamarin.Forms;
using System.Collections.Generic;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Pages;
using DorveRio.Common;
using Plugin.Badge.Abstractions;
using DorveRio.Repositories;
using DorveRio.Ui.Utilities;

namespace DorveRio.Ui
{
    public class PageController : TabbedPage
    {
        /// <summary>
        /// Candidate pages in tab order; only those that pass the checks in the constructor loop
        /// end up as tabs.
        /// </summary>
        private readonly List<IMainListPage> PageList = new List<IMainListPage>();

        public PageController()
        {
            Title = CommonSettings.DorveRioBaseName;

            BarBackgroundColor = Stylesheet.HeaderBackColor;
            BarTextColor = Color.White;

            // Reloads the list when its tab is selected. The cast assumes every tab is an
            // TELRIRIXNavigationPage; any other child would make nav null here.
            CurrentPageChanged += ( o, e ) =>
            {
                TELRIRIXNavigationPage nav = CurrentPage as TELRIRIXNavigationPage;
                // Load runs every time a tab becomes current, so its list is refreshed on each
                // switch rather than kept from an earlier visit.
                if ( nav.RootPage is IMainListPage )
                {
                    (nav.RootPage as IMainListPage).Load();
                }
            };


            PageList.Add(new AppointmentMainListPage(RepositoryItem.SchedulerAppointment)
            {
                PageTitel = BaseObjects.Translation.TranslationType.Appointments,
                DebugMode = DebugModeConfigurationType.Enabled
            });

            PageList.Add(new SchedulerTaskMainListPage(RepositoryItem.SchedulerTask)
            {
                PageTitel = BaseObjects.Translation.TranslationType.Tasks,
                DebugMode = DebugModeConfigurationType.Enabled
            });
            PageList.Add(new CIncidentMainListPage(RepositoryItem.CIncident)
            {
                PageTitel = BaseObjects.Translation.TranslationType.Tickets,
                PagePermission = Calnotor.ERP.Shared.DeviceUserPermissions.Ticket_List,
                DebugMode = DebugModeConfigurationType.Enabled
            });

            PageList.Add(new CustomerMainListPage(RepositoryItem.Customer)
            {
                PageTitel = BaseObjects.Translation.TranslationType.Customers,
                PagePermission = Calnotor.ERP.Shared.DeviceUserPermissions.Customer_Read,
                DebugMode = DebugModeConfigurationType.Enabled
            });

            // Unlike the other pages, this one takes its DebugMode from DeviceConfig, which the
            // article check in the loop below depends on.
            PageList.Add(new ArticleMainListPage(RepositoryItem.Article)
            {
                PageTitel = BaseObjects.Translation.TranslationType.Article,
                PagePermission = Calnotor.ERP.Shared.DeviceUserPermissions.Article_List,
                DebugMode = DeviceConfig.DebugMode
            });

            // we have to distinct between pages that should be enabled, no matter if debug mode is on or not
            // and pages where permission doesn't always have to be set
            // as a result, i use a "mixed" debugmode... 
            foreach (IMainListPage page in PageList)
            {
                // With the calendar display enabled, a CalendarPage tab replaces the appointment
                // list and continue skips the generic tab. Otherwise the list page falls through
                // to the generic tab. No permission check applies to appointments in either case.
                if (page is AppointmentMainListPage)
                {
                    if (DeviceConfig.ShowAppointmentCalenderType == AppointmentShowingType.Enabled)
                    {
                        CalendarPage calendarPage = new CalendarPage();

                        TELRIRIXNavigationPage nav_calendar = new TELRIRIXNavigationPage(calendarPage)
                        {
                            Title = BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Appointments)
                        };
                        // The badge starts at the calendar's ItemCount. Assigning
                        // ItemCountChanged, rather than adding to it, replaces any callback set
                        // earlier.
                        nav_calendar.SetValue(TabBadge.BadgeTextProperty, calendarPage.ItemCount);
                        nav_calendar.SetValue(TabBadge.BadgeColorProperty, Color.Green);
                        calendarPage.ItemCountChanged = (count) =>
                        {
                            nav_calendar.SetValue(TabBadge.BadgeTextProperty, count);
                        };

                        Children.Add(nav_calendar);
                        continue;
                    }
                }
                else if (page is SchedulerTaskMainListPage)
                {
                    // The tasks tab needs both a Profi or Enterprise feature level and a task mode
                    // other than Disabled; like appointments, it has no permission check.
                    if (!CommonSettings.FeatureManagerInstance.IsProfiOrEnterprise())
                        continue;
                    if ((page as SchedulerTaskMainListPage).ShowTaskMode == SchedulerTaskConfigurationType.Disabled)
                        continue;
                }
                else if (page is ArticleMainListPage)
                {
                    // Net rule for articles: the tab appears only with Article_Read and a
                    // DeviceConfig.DebugMode other than Disabled, and the page's Article_List
                    // permission is never consulted. For example, Article_Read combined with debug
                    // mode Disabled omits the tab.
                    if (!PermissionManager.HasPermission(Calnotor.ERP.Shared.DeviceUserPermissions.Article_Read))
                        continue;

                    if (PermissionManager.HasPermission(Calnotor.ERP.Shared.DeviceUserPermissions.Article_Read) && page.DebugMode == DebugModeConfigurationType.Disabled)
                        continue;
                }
                else if (!PermissionManager.HasPermission(page.PagePermission))
                    continue;

                var item = page;

                // Assumes every list page is also an TELRIRIXContentPage.
                TELRIRIXNavigationPage nav_page = new TELRIRIXNavigationPage(item as TELRIRIXContentPage)
                {
                    Title = BaseObjects.Translation.TranslationManager.GetTranslation(item.PageTitel),

                };
                // Each loop pass declares its own nav_page, so every ItemCountChanged callback
                // updates the badge of its own tab.
                nav_page.SetValue(TabBadge.BadgeTextProperty, item.GetItemCount());
                nav_page.SetValue(TabBadge.BadgeColorProperty, Color.Green);
                item.ItemCountChanged = (count) =>
                {
                    nav_page.SetValue(TabBadge.BadgeTextProperty, count);
                };

                Children.Add(nav_page);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if ( IsVisible )
            {
                // Hides the loading indicator once the tab host is visible.
                DorveRio.Ui.Dialog.ShowIndicatorDialog.HideIndicator();
            }
        }
    }
}
