/*
 * Lists scheduler tasks with a filter frame and search bar above the list. The constructor renders
 * the filter once and seeds the search context from it. The filter's callbacks then adjust
 * checkboxes and reload the list. Tapping a task opens the page for its linked incident or
 * customer, or the task itself.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Pages;
using DorveRio.Ui.Pages.SchedulerPage;
using Xamarin.Forms;

namespace DorveRio.Ui.Utilities
{
    public class SchedulerTaskMainListPage : MainListPage<scheduler_task>
    {
        #region Member

        /// <summary>
        /// Taken from the device config when the page is created; later config changes do not
        /// update it.
        /// </summary>
        public SchedulerTaskConfigurationType ShowTaskMode = DeviceConfig.SchedulerTaskMode;

        #endregion Member

        #region Constructor

        public SchedulerTaskMainListPage(IPageRepository<scheduler_task> repository) : base(repository, SchedulerTaskTemplate.GetSchedulerTaskTemplate, TranslationManager.GetTranslation(TranslationType.SchedulerTasks), "", "")
        {
            m_Filter = new TELRIRIXFilterSchedulerTask(false);
            // Added in order: filter, search bar, then list.
            m_Layout.Children.Add(m_Filter);
            m_Layout.Children.Add(m_SearchBar);
            m_Layout.Children.Add(m_ListView);
            // Renders the filter before its state is read into the search context on the next
            // line.
            ShowFilter();
            m_SearchContext.Filters = GetFilter();
            Content = m_Layout;
        }

        #endregion Constructor

        #region Method

        //tap opens scheduler task details
        protected override void OnItemTabbed(object sender, ItemTappedEventArgs e)
        {
            // Reads the list's selected item; it is null when the selection is cleared, and the
            // tap is then ignored.
            var st = (scheduler_task)((ListView)sender).SelectedItem;
            if (st != null)
            {
                // An incident link wins over a customer link when both are set.
                if (st.c_incident_id != null)
                {
                    CommonSettings.MasterDetailPage.ShowDetailPage(new CIncidentPage(st.c_incident_id, null, st));
                }
                else if (st.customer_id != null)
                {
                    CommonSettings.MasterDetailPage.ShowDetailPage(new CustomerPage(st.customer_id, null, st));
                }
                else
                {
                    // Here both links are null, so an id of 0 opens NewSchedulerTaskPage with null
                    // incident and customer arguments.
                    if (st.id == 0)
                    {
                        CommonSettings.MasterDetailPage.ShowDetailPage(new NewSchedulerTaskPage(st.c_incident_id, st.customer_id, st));
                    }
                    else
                    {
                        CommonSettings.MasterDetailPage.ShowDetailPage(new SchedulerTaskPage(null, null, st));
                    }
                }
            }
        }

        protected override void ShowFilter()
        {
            base.ShowFilter();
            // The IsRendered flag makes repeated ShowFilter calls render the frame's controls only
            // once.
            if (!m_Filter.IsRendered)
            {
                SchedulerTaskFilter.RenderSchedulerTaskFilter((TELRIRIXFilterSchedulerTask)m_Filter, ShowAllSchedulerTask, ShowCIncidentOnly, ShowCustomerOnly, ShowUndoneOnly);
                m_Filter.IsRendered = true;
            }
        }

        protected override ListFilter GetFilter()
        {
            return ((TELRIRIXFilterSchedulerTask)m_Filter).GetSchedulerTaskFilter();
        }

        private void ShowAllSchedulerTask()
        {
            SchedulerTaskFilter.SetUnCheckAllFilter(m_Filter);
            UpdateItemList();
        }

        private void ShowCIncidentOnly()
        {
            // Checking incident-only unchecks the customer box, and the next handler does the
            // reverse, so the two never stay checked together.
            m_Filter.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.Customer);
            UpdateItemList();
        }

        private void ShowCustomerOnly()
        {
            m_Filter.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.CIncidentOnly);
            UpdateItemList();
        }

        private void ShowUndoneOnly()
        {
            // Reloads without changing any other box.
            UpdateItemList();
        }

        #endregion Method
    }
}
