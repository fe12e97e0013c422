/*
 * Captures a new customer, with company, private and interested flags, a note and a single
 * address, and stores it on Save. The constructor preselects the first company and fills the form
 * from an existing customer or starts a new customer object. Addresses are added or edited through
 * NewAddressPage, whose DoGetUpdateObject callback stores the result in m_AddressId and redraws
 * the address frame. Save will not proceed until an address has been set during this page's
 * lifetime. It then writes the address, the customer and the address's contacts through the
 * repositories and the shared database, and closes the detail page.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Component.Layout;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Layout.Template;
using Calnotor.ERP.Shared;
using Xamarin.Forms;
using DorveRio.Repository;
using System.Linq;


namespace DorveRio.Ui.Pages
{
    public class NewCustomerPage: TELRIRIXContentPage
    {
        /// <summary>
        /// Shown only when more than one company exists; otherwise the preselected first company is
        /// used silently.
        /// </summary>
        private TELRIRIXSelectListObjectLayout<company> m_CompanyObject;
        private TELRIRIXHeaderControlFrame m_AddressData;
        private TELRIRIXCheckBoxLayout m_IsPrivatCustomer;
        private TELRIRIXCheckBoxLayout m_IsInterested;
        private TELRIRIXEditorLayout m_Note;

        private customer m_CustomerObject;
        /// <summary>
        /// Starts as null even when an existing customer is passed in, so an address has to be
        /// added on this page before Save can succeed.
        /// </summary>
        private address m_AddressId;

        public NewCustomerPage(customer customerObject = null)
        {

            m_CompanyObject = new TELRIRIXSelectListObjectLayout<company>(TranslationManager.GetTranslation(TranslationType.Customer_Comapny), string.Empty, TranslationManager.GetTranslation(TranslationType.Customer_Comapny), true);
            m_CompanyObject.SetSelectListPageInfo(RepositoryItem.Company, CompanyTemplate.GetTemplate(), null, null);

            company globalCompany = RepositoryItem.Company.GetFirstOrDefaultCompany();
            if(globalCompany != null)
            {
                m_CompanyObject.SetSelectedObject(globalCompany, globalCompany?.address_id?.name);
            }
            // With zero or one company the picker stays hidden, and with zero companies no company
            // is preselected.
            m_CompanyObject.IsVisible = RepositoryItem.Company.GetCompanyCount() > 1;


            m_IsPrivatCustomer = new TELRIRIXCheckBoxLayout(TranslationManager.GetTranslation(TranslationType.Customer_PrivatCustomer));
            m_IsPrivatCustomer.SetCheckedValue(true);

            m_IsInterested = new TELRIRIXCheckBoxLayout(TranslationManager.GetTranslation(TranslationType.Customer_Interested));
            // The interested box starts checked; the form never writes its value back, and
            // is_interested is read only from an existing customer.
            m_IsInterested.SetToUnEnabled(false);
            m_IsInterested.SetCheckedValue(true);

            m_AddressData = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.Customer_Data), null, true);
            // The tap handler is attached to the header image returned by AddHeaderImage, not to
            // the whole frame.
            m_AddressData.AddHeaderImage("control_add.png", TranslationManager.GetTranslation(TranslationType.Common_New)).GestureRecognizers.Add(new TapGestureRecognizer{ Command = new Command(() => AddAddressData()) });

            m_Note = new TELRIRIXEditorLayout(TranslationManager.GetTranslation(TranslationType.Customer_Note), 120);
            m_AddressId = null;
            m_CustomerObject = customerObject;
            if (m_CustomerObject!=null)
            {
                m_IsPrivatCustomer.SetCheckedValue(m_CustomerObject.is_private);
                m_IsInterested.SetCheckedValue(m_CustomerObject.is_interested);
                m_Note.SetEditorText(m_CustomerObject.note);
            }
            else
            {
                // A new customer starts with the preselected company, private set, and the state
                // helper string "Interested".
                m_CustomerObject = new customer { company_id = globalCompany, customer_state_helper = "Interested", is_private = true };
            }

            RenderTitle(TranslationManager.GetTranslation(TranslationType.Customer_New));
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {
            m_CompanyObject = null;
            m_AddressData = null;
            m_IsPrivatCustomer = null;
            m_IsInterested = null;
            m_Note = null;

            m_CustomerObject = null;
            m_AddressId = null;
        }

        public override void RenderPage()
        {
            StackLayout layout = new StackLayout { Spacing = 1 };
            layout.Children.Add(m_CompanyObject);
            layout.Children.Add(m_IsPrivatCustomer);
            layout.Children.Add(m_IsInterested);
            layout.Children.Add(m_Note);
            layout.Children.Add(m_AddressData);

            Content = new ScrollView
            {
                Content = layout
            };
        }


        public override void RenderToolbar()
        {
            ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Common_Save), "control_save.png", OnSaveButtonClicked, ToolbarItemOrder.Primary, 1));
        }

        public override void RenderTitle(string title)
        {
            Title = title;
        }

        /// <summary>
        /// Allows only one address: if the frame already shows an item, a warning is shown and no
        /// page opens.
        /// </summary>
        private async void AddAddressData()
        {
            if(m_AddressData.GetItemCount() > 0)
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Common_Warning), TranslationManager.GetTranslation(TranslationType.Msg_Customer_Address_Update), TranslationManager.GetTranslation(TranslationType.Common_OK));
                return;
            }

            NewAddressPage newMarkPage = new NewAddressPage(null, true);

            PushPage(newMarkPage);

            // The callback is assigned after PushPage; this still works because it is called only
            // later, when the address page reports back.
            newMarkPage.DoGetUpdateObject = delegate (address addr_obj)
            {
                m_AddressId = addr_obj;

                // An address without country text is given CountryType.Germany as its country
                // before it is displayed.
                if(string.IsNullOrEmpty(addr_obj.country_helper))
                {
                    m_AddressId.country = CountryType.Germany;
                }

                RenderAddressData();

            };
        }


        /// <summary>
        /// Clears the frame first, so repeated calls replace the single address line instead of
        /// adding more lines.
        /// </summary>
        private void RenderAddressData()
        {
            m_AddressData.ClearContent();

            if (m_AddressId == null)
            {
                return;
            }

            // Builds a multi-line summary of name fields, street, and zipcode plus city, then one
            // block per contact such as "Businessphone: 0123\nat office". The loop assumes
            // address_contact_list is non-null.
            string addrInfo = m_AddressId.name + " " + m_AddressId.name2 + " " + m_AddressId.name + "\n" + m_AddressId.street + "\n" + m_AddressId.zipcode + " " + m_AddressId.city;
            if (m_AddressId.address_contact_list.Count > 0)
            {
                foreach(address_contact con in m_AddressId.address_contact_list)
                {
                    addrInfo += "\n" + $"{con.type}: {con.data}\n{con.note}";
                }
            }

            StackLayout layout = m_AddressData.AddLine(string.Empty, addrInfo, true);
            // The address is kept as the line's BindingContext so the tap handler can recover it
            // from the layout.
            layout.BindingContext = m_AddressId;
            layout.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => OnAddressEditButtonTapped(layout, null)) });


            if (m_AddressData.GetItemCount() > 0)
            {
                m_AddressData.ShowFrameContent();
            }

        }

        /// <summary>
        /// Unlike the add path, the edit callback also writes the address into
        /// m_CustomerObject.address_id and does not apply the Germany default.
        /// </summary>
        private void OnAddressEditButtonTapped(object sender, System.EventArgs e)
        {
            if(m_AddressData.GetItemCount() > 0)
            {
                StackLayout layout = (StackLayout)sender;
                if(layout != null)
                {
                    address address = (address)layout.BindingContext;
                    if(address != null)
                    {
                        NewAddressPage newMarkPage = new NewAddressPage(address, true);

                        PushPage(newMarkPage);

                        newMarkPage.DoGetUpdateObject = delegate (address addr_obj)
                        {
                            m_AddressId = addr_obj;
                            m_CustomerObject.address_id = addr_obj;
                            RenderAddressData();

                        };
                    }
                }
            }
        }

        /// <summary>
        /// Saves the address first and then the customer with that address. The form's values and
        /// the contacts are written afterwards inside a single write transaction, and the
        /// transaction is committed once at the end.
        /// </summary>
        private void OnSaveButtonClicked()
        {
            if (m_AddressId == null)
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Common_Warning), TranslationManager.GetTranslation(TranslationType.Msg_Customer_Address_Update), TranslationManager.GetTranslation(TranslationType.Common_OK));
                return;
            }

            // Both repository saves run before the transaction below, so the form values are
            // applied to the customer only after these calls.
            RepositoryItem.Address.SaveObject(m_AddressId);

            RepositoryItem.Customer.SaveObject(m_CustomerObject, m_AddressId);

            RealmTableRepository db = DorveRio.Common.CommonSettings.DbRepository;


            using (var trans = db.BeginWrite())
            {
                // All three values are taken from the form here, which overwrites what the
                // constructor loaded from an existing customer.
                m_CustomerObject.company_id = m_CompanyObject.GetSelectedObject();
                m_CustomerObject.is_private = m_IsPrivatCustomer.IsChecked;
                m_CustomerObject.note = m_Note.GetEditorText();
                db.SaveObj(m_CustomerObject);

                if(m_AddressId.address_contact_list != null && m_AddressId.address_contact_list.Count > 0)
                {
                    // Iterates over a ToList snapshot so that adding to address_contact_list
                    // inside the loop does not change the collection being enumerated.
                    foreach (address_contact rel in m_AddressId.address_contact_list.ToList())
                    {
                        db.SaveObj(rel);
                        if (!m_AddressId.address_contact_list.Contains(rel))
                            m_AddressId.address_contact_list.Add(rel);
                    }
                    // The address is written again only when it has contacts, after its contacts
                    // have been saved.
                    db.SaveObj(m_AddressId);
                }

                trans.Commit();
            }

            // Closes through the shared master-detail page rather than PopPage, and does not
            // inform any caller about the saved customer.
            DorveRio.Common.CommonSettings.MasterDetailPage.HideDetailPage();
        }
    }
}
