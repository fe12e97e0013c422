/*
 * Shows the incident list as a filter frame, a search bar and the list view, stacked in the
 * m_Layout that the base constructor already created along with the toolbar. This constructor adds
 * those controls, renders the filter checkboxes once and seeds the search filters. Each filter
 * callback adjusts the checkboxes and then reloads through UpdateItemList, which reads the boxes
 * back through GetFilter while the frame is visible. Users with the add permission get a toolbar
 * button that first asks for a customer and then opens a new incident for that customer.
 */
using System.Linq;

using Xamarin.Forms;

using DorveRio.Common;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Pages;
using DorveRio.BaseObjects.Translation;
using DorveRio.Repositories;
using DorveRio.Do;
using DorveRio.Ui.Component;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Utilities.HelpClass;

namespace DorveRio.Ui.Utilities
{
	public class CIncidentMainListPage : MainListPage<Do.c_incident>
	{
        public CIncidentMainListPage(IPageRepository<Do.c_incident> repository)
            : base(repository, CIncidentTemplate.GetCIncidentTemplate, TranslationManager.GetTranslation(TranslationType.Incident))
        {


            // m_Filter must be assigned before ShowFilter and GetFilter below, since both cast it
            // to TELRIRIXFilterCIncident.
            m_Filter = new TELRIRIXFilterCIncident();
            m_Filter.OnCompanySelected = ShowSelectedCompanyCIncident;
            m_Layout.Children.Add(m_Filter);

            m_Layout.Children.Add(m_SearchBar);
            m_Layout.Children.Add(m_ListView);

            // Toggles the frame's visibility through the base call and renders its checkboxes on
            // first use.
            ShowFilter();
            m_SearchContext.Filters = GetFilter();
            Content = m_Layout;
        }


        protected override void SetToolbarItems()
        {
            base.SetToolbarItems();

            // This override runs from the base constructor, before this class's constructor body,
            // so it must not rely on m_Filter.
            if (PermissionManager.HasPermission(Calnotor.ERP.Shared.DeviceUserPermissions.IncidentAdd))
            {
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.AddIncident), "control_toolbar_add.png", ShowAddNewIncident, ToolbarItemOrder.Primary, 3));
            }
        }


        private void ShowAddNewIncident()
        {
            SelectListPage<customer> select_page = null;
            select_page = new SelectListPage<customer>(TranslationManager.GetTranslation(TranslationType.SelectCustomer), RepositoryItem.Customer, CustomerTemplate.GetSelectableCustomerTemplate, false, false, false);
            CommonSettings.MasterDetailPage.ShowDetailPage(select_page);
            // The handler opens NewIncidentPage with a null first argument and the customer that
            // was picked.
            select_page.PageClose = () =>
            {
                // FirstOrDefault gives null if nothing was selected, so the null check below covers
                // both an empty selection and a null entry in the list.
                WrappedSelection<customer> customer = select_page.SelectedObjects.FirstOrDefault();
                if (customer != null)
                {
                    CommonSettings.MasterDetailPage.ShowDetailPage(new NewIncidentPage(null, customer.Item));
                }

            };
        }



       

        protected override void ShowFilter()
        {
            base.ShowFilter();
            // IsRendered keeps repeated toolbar taps from adding the checkboxes again; later calls
            // only toggle visibility.
            if(!m_Filter.IsRendered)
            {
                // The same handler fills the second and third callback positions.
                CIncidentFilter.RenderCIncidentFilter(m_Filter as TELRIRIXFilterCIncident, ShowAllInvoice, ShowActivCIncident, ShowActivCIncident, ShowConfirmInvoice, ShowNewCIncident);
                m_Filter.IsRendered = true;
            }
        }



        protected override ListFilter GetFilter()
        {
            return (m_Filter as TELRIRIXFilterCIncident).GetCIncidentFilter();
        }



        private void ShowAllInvoice()
        {
            // Resets every checkbox before reloading, so the reload uses the filter as it reads
            // with no box checked.
            CIncidentFilter.SetUnCheckAllFilter(m_Filter as TELRIRIXFilterCIncident);
            UpdateItemList();
        }

        private void ShowActivCIncident()
        {
            UpdateItemList();
        }

        private void ShowConfirmInvoice()
        {
            // Confirmed and new exclude each other: this unchecks the new box, and
            // ShowNewCIncident unchecks the accepted box.
            m_Filter.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.NewCincident);
            UpdateItemList();
        }

        private void ShowNewCIncident()
        {
            m_Filter.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.Accepted);
            UpdateItemList();
        }



        /// <summary>
        /// Called when a company is picked in the frame; the reload rebuilds the filters from the
        /// frame's current state.
        /// </summary>
        private void ShowSelectedCompanyCIncident()
        {
            UpdateItemList();
        }

    } // End of the class
} // End of the namespace
