/*
 * Shows the customer list as a filter frame for all, interested and customer-only entries, a
 * search bar and the list view, stacked in the layout that the base constructor built. The filter
 * callbacks uncheck the competing boxes and then reload through UpdateItemList, which reads the
 * boxes back through GetFilter while the frame is visible. With the add permission, a toolbar
 * button opens a popup that leads either to a new address page or to choosing an existing address.
 */
using System;

using Xamarin.Forms;

using DorveRio.Common;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Pages;
using DorveRio.BaseObjects.Translation;
using DorveRio.Repositories;
using DorveRio.Do;
using DorveRio.Ui.Component;
using DorveRio.Ui.Layout.Template;
using Calnotor.ERP.Shared;
using DorveRio.Ui.Dialog;
using Rg.Plugins.Popup.Extensions;

namespace DorveRio.Ui.Utilities
{
	public class CustomerMainListPage : MainListPage<Do.customer>
	{
        public CustomerMainListPage(IPageRepository<Do.customer> repository)
            : base(repository, CustomerTemplate.GetCustomerTemplate, TranslationManager.GetTranslation(TranslationType.Customer))
        {


            // Assigned after the base constructor has already run SetToolbarItems and RenderPage,
            // so m_Layout exists here but nothing before this line may use m_Filter.
            m_Filter = new TELRIRIXFilterCustomer();
            m_Filter.OnCompanySelected = ShowSelectedCompanyCustomer;
            m_Layout.Children.Add(m_Filter);

            m_Layout.Children.Add(m_SearchBar);
            m_Layout.Children.Add(m_ListView);

            ShowFilter();
            Content = m_Layout;


        }


        protected override void SetToolbarItems()
        {
            base.SetToolbarItems();

            if (PermissionManager.HasPermission(DeviceUserPermissions.CustomerAdd))
            {
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.AddCustomer), "control_toolbar_add.png", ShowAddNewCustomer, ToolbarItemOrder.Primary, 3));
            }
        }

        private async void ShowAddNewCustomer()
        {
            var new_addrtype = new AddressSelectDialog();
            // The selection callbacks are attached only after PushPopupAsync completes.
            await Navigation.PushPopupAsync(new_addrtype);
            new_addrtype.DoGetNewSelection = () =>
            {
                CommonSettings.MasterDetailPage.ShowDetailPage(new NewAddressPage(null, true, null));
            };
            new_addrtype.DoGetObjectSelection = () =>
            {
                new ShowNewAddressPage().ShowSelectAddress();
            };
        }



        protected override void ShowFilter()
        {
            base.ShowFilter();
            if(!m_Filter.IsRendered)
            {
                CustomerFilter.RenderCustomerFilter(m_Filter as TELRIRIXFilterCustomer, ShowAllCustomer, ShowInterested, ShowCustomerOnly);
                m_Filter.IsRendered = true;
            }
        }



        protected override ListFilter GetFilter()
        {
            return (m_Filter as TELRIRIXFilterCustomer).GetCustomerFilter();
        }



        private void ShowAllCustomer()
        {
            // Unchecks both specific boxes so that the all option stands alone.
            m_Filter.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.Interested);
            m_Filter.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.Customer);
            UpdateItemList();
        }

        private void ShowInterested()
        {
            // Interested and customer-only exclude each other: picking one unchecks the other, as
            // ShowCustomerOnly does in reverse.
            m_Filter.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.Customer);
            UpdateItemList();
        }

        private void ShowCustomerOnly()
        {
            m_Filter.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.Interested);
            UpdateItemList();
        }



        private void ShowSelectedCompanyCustomer()
        {
            UpdateItemList();
        }

    } // End of the class
} // End of the namespace
