/*
 * Lets the user pick an existing address from a selection list and then checks whether a customer
 * already uses it. An unused address opens in the address editor as a detail page. An address
 * already in use produces an information alert naming that customer's number and the address.
 */
using System.Linq;

using Xamarin.Forms;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Utilities;
using DorveRio.BaseObjects.Translation;
using DorveRio.Repositories;
using DorveRio.Common;

namespace DorveRio.Ui.Pages
{
    public class ShowNewAddressPage : Page
    {
        public void ShowSelectAddress()
        {

            var select_page = new SelectListPage<Do.address>(TranslationManager.GetTranslation(TranslationType.TELRIRIX_SELECT_ADDRESS), RepositoryItem.Address, AddressTemplate.GetTemplate(), false, false, false);
            CommonSettings.MasterDetailPage.ShowDetailPage(select_page);

            select_page.PageClose = () =>
            {
                // Only the first selected object is used. Closing the list with nothing selected
                // does nothing.
                if (select_page.SelectedObjects.Count > 0)
                {
                    var address = select_page.SelectedObjects.First().Item;
                    // A non-null result means the address already belongs to a customer, so the
                    // editor is not opened.
                    var contactPerson = RepositoryItem.Customer.FindByAddressId(address);
                    if (contactPerson == null)
                    {
                        CommonSettings.MasterDetailPage.ShowDetailPage(new NewAddressPage(address, true, null));
                    }
                    else
                    {
                        CommonSettings.MasterDetailPage.DisplayAlert(TranslationManager.GetTranslation(TranslationType.TELRIRIX_INFORMATION), TranslationManager.GetTranslation(TranslationType.TELRIRIX_ALERT_CONTACTPERSON_ALREADY_SELECTED) + contactPerson.number + ' ' + address.full_name, TranslationManager.GetTranslation(TranslationType.TELRIRIX_CONFIRM));
                    }
                }
            };
        }
    }
}
