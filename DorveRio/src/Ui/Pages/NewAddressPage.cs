/*
 * Shows a form for entering or editing one address, either a customer's main address or an
 * additional related address, and saves it. The constructor stores the passed address, customer
 * and main-address flag, builds every input control, and then fills and arranges them in
 * RenderPage. An address with a positive id is shown with its fields locked. Contact entries are
 * edited on a pushed NewContactPage; they are written to the repository at once when the address
 * is already stored, and otherwise kept in memory on the address object. On save the inputs are
 * checked and turned into an address: in main mode the page stores it and creates or updates the
 * customer, otherwise it hands the address to DoGetUpdateObject; deleting removes the address, its
 * contacts and its relation in one write transaction.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Component.Layout;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Utilities.HelpClass;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Calnotor.Common;
using Calnotor.ERP.Shared;

namespace DorveRio.Ui.Pages
{
    public class NewAddressPage : TELRIRIXContentPage
    {
        /// <summary>
        /// Company picker, shown only in main mode. A selection is required there before the main
        /// address can be saved, and the chosen company is then remembered in
        /// DeviceConfig.LastUsedCompany.
        /// </summary>
        private TELRIRIXSelectListObjectLayout<company> m_CompanyObject;

        /// <summary>
        /// Relation picker holding one text per AddressRelationType. Its selected text is mapped
        /// back to the enum by AddressRelHelper when the relation record is written.
        /// </summary>
        private TELRIRIXStringPickerLayout m_RelType;
        private TELRIRIXStringPickerLayout m_Type;
        private TELRIRIXStringPickerLayout m_Title;

        private TELRIRIXEntryLayout m_Forename;      // Vorname
        private TELRIRIXEntryLayout m_Name;          // Name
        private TELRIRIXEntryLayout m_Name2;         // Name 2
        private TELRIRIXEntryLayout m_Name3;         // Name 3
        private TELRIRIXEntryLayout m_Street;        // Straße
        private TELRIRIXEntryLayout m_ZipCode;       // PLZ
        private TELRIRIXEntryLayout m_City;          // Ort
        private TELRIRIXEntryLayout m_VatId;         // USt-Id.
        private TELRIRIXEntryLayout m_Branche;       // Branche
        private TELRIRIXHeaderControlFrame m_ContactData;

        /// <summary>
        /// May be null for a brand-new address, an unmanaged in-memory object, or a stored object.
        /// It is replaced by a fresh in-memory address when a contact is added before any address
        /// exists.
        /// </summary>
        private address m_AddressObject;        // Übergabeparameter, Objekt Adresse
        private customer m_customerObject;      // Übergabeparamter, Objekt Kunde
        private TELRIRIXEditorLayout m_Note;         // Bemerkung zur Adresse (in der Haupadresse hinterlegt)

        /// <summary>
        /// Chooses between the two modes. Main mode hides the relation picker. The other mode hides
        /// VAT id, branch, note and company, and saves through DoGetUpdateObject instead of storing
        /// a customer.
        /// </summary>
        private bool m_IsMainAddr;

        /// <summary>
        /// Called in non-main mode when saving, with the address built or updated by GetAddressObj.
        /// The caller decides what to do with it, such as storing a still unmanaged object.
        /// </summary>
        public Action<address> DoGetUpdateObject;
        /// <summary>
        /// Called only after the delete transaction has committed. It is not called when the user
        /// declines the confirmation.
        /// </summary>
        public Action DoDeleteStatus;

        /// <summary>
        /// The three arguments are stored first because RenderToolbar and RenderPage read them. All
        /// controls must exist before RenderPage fills and arranges them, so the render calls come
        /// last.
        /// </summary>
        public NewAddressPage(address addressObject = null, bool isMainAddress = false, customer customerObj = null)
        {
            m_AddressObject = addressObject;
            m_IsMainAddr = isMainAddress;
            m_customerObject = customerObj;

            m_CompanyObject = new TELRIRIXSelectListObjectLayout<company>(TranslationManager.GetTranslation(TranslationType.Mandant),
                TranslationManager.GetTranslation(TranslationType.None), TranslationManager.GetTranslation(TranslationType.Mandant), true);
            m_CompanyObject.SetSelectListPageInfo(RepositoryItem.Company, CompanyTemplate.GetTemplate(false));

            m_RelType = new TELRIRIXStringPickerLayout(TranslationManager.GetTranslation(TranslationType.Relation),
                TranslationManager.GetTranslation(TranslationType.Relation), true);
            // The default text is set before the options are filled in, so a new address starts
            // with the customer relation shown.
            m_RelType.SetText(TranslationManager.GetTranslation(TranslationType.Customer)); // default Customer
            foreach (AddressRelationType x in Enums.Enumerate<AddressRelationType>())
            {
                m_RelType.AddText(AddressRelHelper.GetStringAddressRelType(x));
            }

            m_Type = new TELRIRIXStringPickerLayout(TranslationManager.GetTranslation(TranslationType.Type),
                TranslationManager.GetTranslation(TranslationType.Type), true);
            m_Title = new TELRIRIXStringPickerLayout(TranslationManager.GetTranslation(TranslationType.Title),
                TranslationManager.GetTranslation(TranslationType.Title), true);
            m_Forename = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Forename), Keyboard.Text)
            {
                IsVisible = false
            };
            m_Name = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Name), Keyboard.Text);
            m_Name2 = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Name2), Keyboard.Text);
            m_Name3 = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Name3), Keyboard.Text);
            m_Street = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Street), Keyboard.Text);
            m_ZipCode = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Zipcode), Keyboard.Text);
            // Limits postal codes to 10 characters.
            m_ZipCode.SetTextMaxLength(10);
            m_City = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.City), Keyboard.Text);
            m_VatId = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.VatId), Keyboard.Text);
            m_Branche = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Branche), Keyboard.Text);
            m_Note = new TELRIRIXEditorLayout(TranslationManager.GetTranslation(TranslationType.Note), 80);

            m_ContactData = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.Contactdata));
            m_ContactData.SetShowHideButton();

            // Clears the title first; RenderToolbar then sets the real title, main address or
            // address, according to the mode.
            RenderTitle(string.Empty);
            RenderToolbar();
            RenderPage();
        }

        /// <summary>
        /// Drops the page's references to the pickers and entry fields once the page is finished
        /// with.
        /// </summary>
        public override void DisposePage()
        {
            m_CompanyObject = null;

            m_RelType = null;
            m_Type = null;
            m_Title = null;
            m_Forename = null;
            m_Name = null;
            m_Name2 = null;
            m_Name3 = null;
            m_Street = null;
            m_ZipCode = null;
            m_City = null;
            m_VatId = null;
            m_Branche = null;
        }

        public override void RenderPage()
        {
            // final data address
            m_Type.HasSelected += AddressTypChange;
            // AddressTypChange is attached to the type picker above, so title and forename show or
            // hide when the type changes. Index 0 makes Company the default for a new address.
            m_Type.AddText(new List<string>() { TranslationManager.GetTranslation(TranslationType.Company),
                TranslationManager.GetTranslation(TranslationType.Person) });
            m_Type.SetTextFromIndex(0);
            foreach (address_title addressTitle in CommonSettings.DbRepository.All<address_title>())
            {
                m_Title.AddText(addressTitle.title);
            }
            // Selects the title whose text equals the translated "missing" entry. If it is not
            // among the stored titles, FindText yields a negative position and the first title is
            // selected instead; for example, titles [Mr, Mrs] with no such entry give position 0,
            // Mr.
            int pos = m_Title.FindText(TranslationManager.GetTranslation(TranslationType.Missing));
            if (pos <= -1)
            {
                pos = 0;
            }
            m_Title.SetTextFromIndex(pos);

            // contact data
            m_ContactData.AddHeaderImage("control_add.png",
                TranslationManager.GetTranslation(TranslationType.Add)).GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(() =>
                    {
                        AddContactData();
                    })
                });

            // In main mode the relation is not asked for. Otherwise VAT id, branch and the
            // customer note are hidden, because only main-mode saving uses them.
            if (m_IsMainAddr)
            {
                m_RelType.SetLayoutInVisible();
            }
            else
            {
                m_VatId.SetLayoutInVisible();
                m_Branche.SetLayoutInVisible();
                m_Note.SetLayoutInVisible();
            }

            // Copies a passed address into the controls. The relation text is looked up from the
            // stored relation record, and the type text is Person or Company according to the
            // address type.
            if (m_AddressObject != null)
            {
                m_RelType.SetText(RepositoryItem.AddressRel.GetAddressRelType(m_AddressObject));
                m_Type.SetText(TranslationManager.GetTranslation(m_AddressObject.type == AddressType.Person ? TranslationType.Person : TranslationType.Company));
                m_Title.SetText(m_AddressObject.title);
                m_Name.SetTextValue(m_AddressObject.name);
                m_Name2.SetTextValue(m_AddressObject.name2);
                m_Name3.SetTextValue(m_AddressObject.name3);
                m_Street.SetTextValue(m_AddressObject.street);
                m_ZipCode.SetTextValue(m_AddressObject.zipcode);
                m_City.SetTextValue(m_AddressObject.city);
                m_VatId.SetTextValue(m_AddressObject.vatid);
                m_Branche.SetTextValue(m_AddressObject.branche);

                // A stored forename makes the forename field visible even before the type decides
                // visibility.
                if (!string.IsNullOrEmpty(m_AddressObject.forename))
                {
                    m_Forename.IsVisible = true;
                    m_Forename.SetTextValue(m_AddressObject.forename);
                }

                // The note belongs to the customer, not the address, so it is only shown when a
                // customer was passed.
                if (m_customerObject != null)
                {
                    m_Note.SetEditorText(m_customerObject.note);
                }

                RenderContactData();

                // An address with a positive id is shown read-only: every picker and entry is
                // disabled. GetAddressObj likewise leaves such an address unchanged on save.
                if (m_AddressObject.id > 0)
                {
                    m_RelType.SetToUnEnabled(false, false);
                    m_Type.SetToUnEnabled(false, false);
                    m_Title.SetToUnEnabled(false, false);
                    m_Forename.SetEntryEnable(false);
                    m_Name.SetEntryEnable(false);
                    m_Name2.SetEntryEnable(false);
                    m_Name3.SetEntryEnable(false);
                    m_Street.SetEntryEnable(false);
                    m_ZipCode.SetEntryEnable(false);
                    m_City.SetEntryEnable(false);
                    m_VatId.SetEntryEnable(false);
                    m_Branche.SetEntryEnable(false);
                }
            }

            // Runs once directly so that title and forename visibility matches the type selected
            // so far.
            AddressTypChange();

            // Preselects the company for main mode. A passed customer gives its own company.
            // Otherwise the last logged-in employees are checked: exactly one gives that
            // employee's company, several fall back to the device's last used company, and none
            // leaves the picker empty.
            if (m_IsMainAddr)
            {
                company selObj = null;
                if (m_customerObject != null)
                {
                    selObj = m_customerObject.company_id;
                }
                else
                {
                    // (current employee)
                    List<employee> ls = RepositoryItem.Employee.FindLastLoggedUser().ToList();
                    if (ls.Any())
                    {
                        if (ls.Count() == 1)
                        {
                            selObj = ls.FirstOrDefault()?.company_id;
                        }
                        else
                        {
                            // default last used company
                            selObj = DeviceConfig.LastUsedCompany;
                        }
                    }
                }

                if (selObj != null)
                {
                    // The picker shows the company's address name as its text; a company without
                    // an address shows no name.
                    m_CompanyObject.SetSelectedObject(selObj, selObj?.address_id?.name);
                }
            }
            else
            {
                m_CompanyObject.SetLayoutInVisible();
            }

            // Controls are stacked in form order with 1 unit of spacing, and hidden ones keep
            // their place. The stack is wrapped in a ScrollView so long forms can scroll.
            StackLayout stackLayout = new StackLayout() { Spacing = 1 };
            stackLayout.Children.Add(m_CompanyObject);
            stackLayout.Children.Add(m_RelType);
            stackLayout.Children.Add(m_Type);
            stackLayout.Children.Add(m_Title);
            stackLayout.Children.Add(m_Forename);
            stackLayout.Children.Add(m_Name);
            stackLayout.Children.Add(m_Name2);
            stackLayout.Children.Add(m_Name3);
            stackLayout.Children.Add(m_Street);
            stackLayout.Children.Add(m_ZipCode);
            stackLayout.Children.Add(m_City);
            stackLayout.Children.Add(m_VatId);
            stackLayout.Children.Add(m_Branche);
            stackLayout.Children.Add(m_ContactData);
            stackLayout.Children.Add(m_Note);
            Content = new ScrollView
            {
                Content = stackLayout
            };
        }

        /// <summary>
        /// Main mode only gets a save button. The other mode also gets a remove button with order
        /// 0, placed before save with order 1.
        /// </summary>
        public override void RenderToolbar()
        {
            if (m_IsMainAddr)
            {
                RenderTitle(TranslationManager.GetTranslation(TranslationType.MainAddress));
            }
            else
            {
                RenderTitle(TranslationManager.GetTranslation(TranslationType.Address));

                // Removal is offered only for a passed address whose id is 0. Locked addresses
                // with a positive id and new addresses without an object get no remove button.
                if (m_AddressObject != null && m_AddressObject.id == 0)
                {
                    ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Remove),
                        "control_deletebasket.png", OnDeleteButtonClicked, ToolbarItemOrder.Primary, 0));
                }
            }
            ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Save), "control_save.png",
                OnSaveButtonClicked, ToolbarItemOrder.Primary, 1));
        }

        public override void RenderTitle(string title)
        {
            Title = title;
        }

        /// <summary>
        /// Shows title and forename only for a person. For a company both are hidden, which also
        /// makes GetAddressObj store an empty title and skip the forename.
        /// </summary>
        private void AddressTypChange()
        {
            if (GetAddressType() == AddressType.Person)
            {
                m_Title.IsVisible = true;
                m_Forename.IsVisible = true;
            }
            else
            {
                m_Title.IsVisible = false;
                m_Forename.IsVisible = false;
            }
        }

        /// <summary>
        /// Compares the picker's text with the translated "Person" text. Any other text, including
        /// an empty selection, counts as Company.
        /// </summary>
        private AddressType GetAddressType()
        {
            if (m_Type.GetSelectedText() == TranslationManager.GetTranslation(TranslationType.Person))
            {
                return AddressType.Person;
            }
            else
            {
                return AddressType.Company;
            }
        }

        /// <summary>
        /// Maps the relation picker's selected text back to its AddressRelationType through
        /// AddressRelHelper.
        /// </summary>
        public AddressRelationType GetAddressRelationType()
        {
            return AddressRelHelper.GetAddressRelationType(m_RelType.GetSelectedText());
        }

        /// <summary>
        /// Asks for confirmation first. On yes, it clears the address's contact list, removes every
        /// stored contact pointing to this address, removes its relation record if one exists, and
        /// finally removes the address itself, all within one write transaction.
        /// </summary>
        async void OnDeleteButtonClicked()
        {
            // check before save
            bool amReturn = await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Remove),
                TranslationManager.GetTranslation(TranslationType.DeleteThisAddress),
                TranslationManager.GetTranslation(TranslationType.Yes), TranslationManager.GetTranslation(TranslationType.No));

            if (amReturn)
            {
                var repository = CommonSettings.DbRepository;

                using (var transaction = repository.BeginWrite())
                {
                    // The loop runs over a copy, as it removes items from the list itself.
                    foreach (address_contact ac in m_AddressObject.address_contact_list.ToList())
                    {
                        m_AddressObject.address_contact_list.Remove(ac);
                    }

                    // Stored contacts are found by their address reference, so entries that are
                    // already gone from the in-memory list are removed from the repository too.
                    var listDC = from ac in repository.All<address_contact>() where ac.address_id == m_AddressObject select ac;
                    foreach (address_contact ac in listDC)
                    {
                        repository.Remove(ac);
                    }

                    address_rel adr = RepositoryItem.AddressRel.GetAddressRel(m_AddressObject);
                    if (adr != null)
                    {
                        repository.Remove(adr);
                    }

                    // The address is removed only after the records that refer to it.
                    repository.Remove(m_AddressObject);

                    transaction.Commit();
                }

                DoDeleteStatus?.Invoke();
            }

            // The page is closed whether or not the user confirmed the removal.
            PopPage();
        }

        /// <summary>
        /// Opens an empty NewContactPage and waits for its DoGetUpdateStatus callback. A null
        /// result is ignored, and a non-null contact is attached to the current address before the
        /// contact list is redrawn.
        /// </summary>
        void AddContactData()
        {
            var newContactPage = new NewContactPage();
            PushPage(newContactPage);
            newContactPage.DoGetUpdateStatus += (objAddressCont) =>
            {
                if (objAddressCont != null)
                {
                    // Without a stored address the contact is only linked in memory. GetAddressObj
                    // later carries such contacts over to the address it builds on save.
                    if (m_AddressObject == null || !m_AddressObject.IsManaged)
                    {
                        if (m_AddressObject == null)
                        {
                            m_AddressObject = new address();
                        }
                        objAddressCont.address_id = m_AddressObject;
                        m_AddressObject.address_contact_list.Add(objAddressCont);
                    }
                    else
                    {
                        // For a stored address the new contact and the updated address are saved
                        // together in one write transaction.
                        using (var transaction = CommonSettings.DbRepository.BeginWrite())
                        {
                            objAddressCont.address_id = m_AddressObject;
                            CommonSettings.DbRepository.SaveObj(objAddressCont);
                            m_AddressObject.address_contact_list.Add(objAddressCont);
                            CommonSettings.DbRepository.SaveObj(m_AddressObject);
                            transaction.Commit();
                        }
                    }

                    RenderContactData();
                }
            };
        }

        /// <summary>
        /// Rebuilds the contact frame from the address's contact list and returns early when there
        /// is no address. Each row shows the contact data and note on two lines, with an image
        /// chosen by contact type.
        /// </summary>
        private void RenderContactData()
        {
            if (m_AddressObject == null)
            {
                return;
            }

            m_ContactData.ClearContent();

            foreach (address_contact ac in m_AddressObject.address_contact_list)
            {
                string itemText = ac.data + '\n' + ac.note;
                string itemImg = HelperClass.GetContactTypeImageName(ac.type);

                StackLayout stackLayout = m_ContactData.AddItem(itemText, itemImg, true);
                // The contact is kept as the row's binding context, so the tap handler can get it
                // back from the row passed as sender.
                stackLayout.BindingContext = ac;

                stackLayout.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(() =>
                    {
                        OnEditContactTapped(stackLayout, null);
                    })
                });
            }

            m_ContactData.ShowFrameContent();
        }

        /// <summary>
        /// Opens NewContactPage for the tapped row's contact. Its update callback copies type, data
        /// and note onto the existing contact, inside a write transaction only when the address is
        /// stored. Its delete callback removes the contact from the list, and also from the
        /// repository when the address is stored.
        /// </summary>
        void OnEditContactTapped(object sender, EventArgs e)
        {
            // Nothing is opened while the frame has no items.
            if (m_ContactData.GetItemCount() <= 0)
            {
                return;
            }

            var stack = (StackLayout)sender;
            if (stack != null)
            {
                var contactItem = (address_contact)stack.BindingContext;

                if (contactItem != null)
                {
                    var newContactPage = new NewContactPage(contactItem);
                    PushPage(newContactPage);
                    newContactPage.DoGetUpdateStatus += (objAddressCont) =>
                    {
                        if (objAddressCont != null)
                        {
                            // The contact is changed only in memory when its address is not
                            // stored, as when it was added.
                            if (m_AddressObject == null || !m_AddressObject.IsManaged)
                            {
                                contactItem.type = objAddressCont.type;
                                contactItem.data = objAddressCont.data;
                                contactItem.note = objAddressCont.note;
                            }
                            else
                            {
                                using (var transaction = CommonSettings.DbRepository.BeginWrite())
                                {
                                    contactItem.type = objAddressCont.type;
                                    contactItem.data = objAddressCont.data;
                                    contactItem.note = objAddressCont.note;
                                    CommonSettings.DbRepository.SaveObj(contactItem);
                                    transaction.Commit();
                                }
                            }

                            RenderContactData();
                        }
                    };

                    // After a deletion the list is redrawn even when there is no address object.
                    newContactPage.DoDeleteStatus += () =>
                    {
                        if (m_AddressObject != null)
                        {
                            if (m_AddressObject.IsManaged)
                            {
                                var repository = CommonSettings.DbRepository;

                                using (var transaction = repository.BeginWrite())
                                {
                                    m_AddressObject.address_contact_list.Remove(contactItem);
                                    repository.Remove(contactItem);
                                    repository.SaveObj(m_AddressObject);

                                    transaction.Commit();
                                }
                            }
                            else
                            {
                                m_AddressObject.address_contact_list.Remove(contactItem);
                            }
                        }
                        RenderContactData();
                    };
                }
            }
        }

        /// <summary>
        /// Checks name, street, postal code and city in that order, ignoring surrounding
        /// whitespace. The first empty one shows an information alert naming the field's caption,
        /// gets the focus and makes the method return false; for example, a name of "  " stops at
        /// the name field.
        /// </summary>
        private bool CheckAddressData(string name, string street, string zip, string city)
        {
            if (string.IsNullOrEmpty(name.Trim()))
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Information),
                    TranslationManager.GetTranslation(TranslationType.NotAcceptFieldValue) + m_Name.GetLeftLabelCaption(),
                    TranslationManager.GetTranslation(TranslationType.OK));
                m_Name.Focus();
                return false;
            }
            else if (string.IsNullOrEmpty(street.Trim()))
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Information),
                    TranslationManager.GetTranslation(TranslationType.NotAcceptFieldValue) + m_Street.GetLeftLabelCaption(),
                    TranslationManager.GetTranslation(TranslationType.OK));
                m_Street.Focus();
                return false;
            }
            else if (string.IsNullOrEmpty(zip.Trim()))
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Information),
                    TranslationManager.GetTranslation(TranslationType.NotAcceptFieldValue) + m_ZipCode.GetLeftLabelCaption(),
                    TranslationManager.GetTranslation(TranslationType.OK));
                m_ZipCode.Focus();
                return false;
            }
            else if (string.IsNullOrEmpty(city.Trim()))
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Information),
                    TranslationManager.GetTranslation(TranslationType.NotAcceptFieldValue) + m_City.GetLeftLabelCaption(),
                    TranslationManager.GetTranslation(TranslationType.OK));
                m_City.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a new, detached address from the current input values. The country is always set
        /// to Germany, and the contact list is left as the new object provides it.
        /// </summary>
        private address GetAddressObj()
        {
            AddressType addrType = GetAddressType();
            string title = m_Title.GetSelectedText();
            // An empty title is stored when the "none" entry is chosen or when the title picker is
            // hidden because the type is Company.
            if (title.Equals(TranslationManager.GetTranslation(TranslationType.None)) || !m_Title.IsVisible)
            {
                title = string.Empty;
            }
            string name = m_Name.GetTextValue();
            string street = m_Street.GetTextValue();
            string zip = m_ZipCode.GetTextValue();
            string city = m_City.GetTextValue();

            address addrObj = new address()
            {
                type = addrType,
                title = title,
                name = name,
                name2 = m_Name2.GetTextValue(),
                name3 = m_Name3.GetTextValue(),
                zipcode = zip,
                street = street,
                city = city,
                vatid = m_VatId.GetTextValue(),
                branche = m_Branche.GetTextValue(),
                country = CountryType.Germany
            };

            // The forename is only read while its field is visible, that is, for a person.
            if (m_Forename.IsVisible)
            {
                addrObj.forename = m_Forename.GetTextValue();
            }

            return addrObj;
        }

        /// <summary>
        /// Returns the address to save and takes one of three paths. With no address or an
        /// unmanaged one, it builds a new object and moves the existing contacts onto it. With a
        /// stored main address, it updates that address's fields in place when its id is not
        /// positive. With a stored non-main address, it does the same, saves the address and
        /// creates or updates its relation record in the same transaction.
        /// </summary>
        private address GetAddressObj(string name_txt, string street_txt, string zip_txt, string city_txt)
        {
            address addrObj = null;

            AddressType addrType = GetAddressType();
            string title = m_Title.GetSelectedText();
            if (title.Equals(TranslationManager.GetTranslation(TranslationType.None)) || !m_Title.IsVisible)
            {
                title = string.Empty;
            }

            if (m_AddressObject == null || !m_AddressObject.IsManaged)
            {
                addrObj = GetAddressObj();

                // Each in-memory contact is pointed at the newly built address and added to its
                // list, so contacts added before saving travel with it.
                if (m_AddressObject != null && m_AddressObject.address_contact_list != null)
                {
                    foreach (address_contact ac in m_AddressObject.address_contact_list)
                    {
                        ac.address_id = addrObj;
                        addrObj.address_contact_list.Add(ac);
                    }
                }
            }
            else
            {
                if (m_IsMainAddr)
                {
                    // A stored address with a positive id is locked in the form and returned as it
                    // is.
                    if (m_AddressObject.id <= 0)
                    {
                        using (var transaction = CommonSettings.DbRepository.BeginWrite())
                        {
                            m_AddressObject.type = addrType;
                            m_AddressObject.title = title;
                            m_AddressObject.name = name_txt;
                            m_AddressObject.name2 = m_Name2.GetTextValue();
                            m_AddressObject.name3 = m_Name3.GetTextValue();
                            m_AddressObject.zipcode = zip_txt;
                            m_AddressObject.street = street_txt;
                            m_AddressObject.city = city_txt;
                            m_AddressObject.vatid = m_VatId.GetTextValue();
                            m_AddressObject.branche = m_Branche.GetTextValue();
                            m_AddressObject.country = CountryType.Germany;

                            if (m_Forename.IsVisible)
                            {
                                m_AddressObject.forename = m_Forename.GetTextValue();
                            }
                            transaction.Commit();
                        }
                    }

                    addrObj = m_AddressObject;
                }
                else
                {
                    var repository = CommonSettings.DbRepository;

                    if (m_AddressObject.id <= 0)
                    {
                        // The existing relation record is looked up before the write transaction
                        // begins.
                        address_rel adrRel = RepositoryItem.AddressRel.GetAddressRel(m_AddressObject);

                        using (var transaction = repository.BeginWrite())
                        {
                            m_AddressObject.type = addrType;
                            m_AddressObject.title = title;
                            m_AddressObject.name = name_txt;
                            m_AddressObject.name2 = m_Name2.GetTextValue();
                            m_AddressObject.name3 = m_Name3.GetTextValue();
                            m_AddressObject.zipcode = zip_txt;
                            m_AddressObject.street = street_txt;
                            m_AddressObject.city = city_txt;
                            m_AddressObject.vatid = m_VatId.GetTextValue();
                            m_AddressObject.branche = m_Branche.GetTextValue();
                            m_AddressObject.country = CountryType.Germany;

                            if (m_Forename.IsVisible)
                            {
                                m_AddressObject.forename = m_Forename.GetTextValue();
                            }
                            repository.SaveObj(m_AddressObject);

                            // Without a relation record a new one is created. It links the
                            // customer's company name as parent reference to this address as sub
                            // address, and the picker's relation type is used as well. An existing
                            // record only gets its relation type updated.
                            if (adrRel == null)
                            {
                                adrRel = new address_rel()
                                {
                                    parent_ref_db = m_customerObject.company_id.company_name, // not null!
                                    parent_ref_table = "address",
                                    sub_address_id = m_AddressObject,
                                    rel_type = AddressRelHelper.GetAddressRelationType(m_RelType.GetSelectedText())
                                };
                            }
                            else
                            {
                                adrRel.rel_type = AddressRelHelper.GetAddressRelationType(m_RelType.GetSelectedText());
                            }
                            repository.SaveObj(adrRel);

                            transaction.Commit();
                        }
                    }

                    addrObj = m_AddressObject;
                }
            }

            return addrObj;
        }

        /// <summary>
        /// Validates the four required fields and stops on the first empty one. It then gets the
        /// address from GetAddressObj. In main mode it stores the address and the customer; in the
        /// other mode it passes the address to DoGetUpdateObject. The page is closed afterwards in
        /// both modes.
        /// </summary>
        private void OnSaveButtonClicked()
        {
            string name_txt = m_Name.GetTextValue();
            string street_txt = m_Street.GetTextValue();
            string zip_txt = m_ZipCode.GetTextValue();
            string city_txt = m_City.GetTextValue();
            if (!CheckAddressData(name_txt, street_txt, zip_txt, city_txt))
            {
                return;
            }

            address addrObj = GetAddressObj(name_txt, street_txt, zip_txt, city_txt);

            if (m_IsMainAddr)
            {
                // store Customer
                company compObj = m_CompanyObject.GetSelectedObject();
                // Main mode requires a selected company; without one, an alert is shown and the
                // page stays open.
                if (compObj == null)
                {
                    DisplayAlert(TranslationManager.GetTranslation(TranslationType.Information),
                        TranslationManager.GetTranslation(TranslationType.ChooseCompany),
                        TranslationManager.GetTranslation(TranslationType.OK));
                    return;
                }

                // Remembers the chosen company, so a later new main address with several logged-in
                // employees preselects it.
                DeviceConfig.LastUsedCompany = compObj;

                RepositoryItem.Address.SaveObject(addrObj); // set addrObj.id

                // An address still without a uid gets a new GUID string, saved in its own write
                // transaction.
                if (addrObj.uid.IsNullOrEmpty())
                {
                    using (var transaction = CommonSettings.DbRepository.BeginWrite())
                    {
                        addrObj.uid = Guid.NewGuid().ToString();
                        CommonSettings.DbRepository.SaveObj(addrObj);
                        transaction.Commit();
                    }
                }

                // Without a passed customer, a new one is created for the selected company with
                // state "Interested", marked private and carrying the editor's note. It is saved
                // together with the address. An existing customer only gets its note and company
                // updated.
                if (m_customerObject == null)
                {
                    customer custObj = new customer()
                    {
                        company_id = compObj,
                        customer_state_helper = "Interested",
                        is_private = true,
                        note = m_Note.GetEditorText()
                    };
                    RepositoryItem.Customer.SaveObject(custObj, addrObj);
                }
                else
                {
                    using (var transaction = CommonSettings.DbRepository.BeginWrite())
                    {
                        m_customerObject.note = m_Note.GetEditorText();
                        m_customerObject.company_id = compObj;
                        CommonSettings.DbRepository.SaveObj(m_customerObject);
                        transaction.Commit();
                    }
                }

                PopPage();
            }
            else
            {
                // In this mode nothing is stored by the page itself, apart from what GetAddressObj
                // already wrote for a stored address; the caller receives the address object.
                DoGetUpdateObject?.Invoke(addrObj);

                PopPage();
            }
        }
    }
}
