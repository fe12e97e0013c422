/*
 * Collects a new address for a customer in a popup and hands it, with a relation record to the
 * customer's own address, to whatever is assigned to DoGetAddressObj. The constructor builds the
 * pickers and entry fields and can prefill street, zip code and city from an existing relation. It
 * also wires the type picker so that title and forename show only for persons. Contact entries are
 * edited through a separate text input popup into m_AddressContactList, and RenderContactData
 * redraws them after each edit. On save, CheckAddressData must pass before the address, its
 * relation and the collected contacts are built, passed out and the popup closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorveRio.Common;
using DorveRio.Objects;
using DorveRio.Repositories;
using DorveRio.BaseObjects.Translation;
using DorveRio.Ui.Component;
using DorveRio.Ui.Component.Layout;
using DorveRio.Ui.Utilities;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using DorveRio.Do;
using Calnotor.ERP.Shared;

namespace DorveRio.Ui.Dialog
{
    /// <summary>
    /// Reports its result only through the DoGetAddressObj callback; nothing in this class writes
    /// to the repository.
    /// </summary>
    public class DeliveryAddressDialog : PopupProvider
    {
        private TELRIRIXStringPickerLayout m_RelType;
        private TELRIRIXStringPickerLayout m_Type;
        private TELRIRIXStringPickerLayout m_Title;
        private TELRIRIXEntryLayout m_Forename;
        private TELRIRIXEntryLayout m_Name;
        private TELRIRIXEntryLayout m_Name2;
        private TELRIRIXEntryLayout m_Street;
        private TELRIRIXEntryLayout m_ZipCode;
        private TELRIRIXEntryLayout m_City;
        private TELRIRIXHeaderControlFrame m_ContactData;
        private customer m_CustomerObject;

        /// <summary>
        /// Contact entries gathered for the new address: an entry is added by a non-empty edit and
        /// removed when edited to empty, and on save each one is attached to the new address.
        /// </summary>
        private List<address_contact> m_AddressContactList = new List<address_contact>();
        /// <summary>
        /// Receives the built address and its relation when saving; if it is unset the data is
        /// dropped and the popup still closes.
        /// </summary>
        public Action<address, address_rel> DoGetAddressObj;

        /// <summary>
        /// withRelTypeContact changes the defaults: person type, CONTACT offered as a relation
        /// type, and street, zip code and city prefilled from the customer's existing addresses.
        /// </summary>
        public DeliveryAddressDialog(customer customerObj, bool withRelTypeContact = false) : base(true)
        {
            m_CustomerObject = customerObj;

            m_Type = new TELRIRIXStringPickerLayout(TranslationManager.GetTranslation(TranslationType.Label_Address_Type), TranslationManager.GetTranslation(TranslationType.Label_Address_Type), true);
            m_Type.AddText(new List<string>()
            {
                TranslationManager.GetTranslation(TranslationType.Label_Address_Organisation),
                TranslationManager.GetTranslation(TranslationType.Label_Address_Person),
            });

            m_RelType = new TELRIRIXStringPickerLayout(TranslationManager.GetTranslation(TranslationType.Label_Address_Rel), TranslationManager.GetTranslation(TranslationType.Label_Address_Rel), true);
            // In contact mode the type picker starts on its second entry (person), and CONTACT is
            // offered before the relation types both modes share. Otherwise it starts on the first
            // entry (organisation). The preselected text is one of the added picker entries.
            if(withRelTypeContact)
            {
                m_Type.SetTextFromIndex(1);
                m_RelType.SetText(TranslationManager.GetTranslation(TranslationType.Label_Address_Rel_Invoice_Recipient));
                m_RelType.AddText(AddressRelHelper.GetStringAddressRelType(AddressRelationType.CONTACT));
            }
            else
            {
                m_Type.SetTextFromIndex(0);
                m_RelType.SetText(TranslationManager.GetTranslation(TranslationType.Label_Address_Rel_Address_Delivery));
            }
            m_RelType.AddText(AddressRelHelper.GetStringAddressRelType(AddressRelationType.INVOICE));
            m_RelType.AddText(AddressRelHelper.GetStringAddressRelType(AddressRelationType.DELIVER));
            m_RelType.AddText(AddressRelHelper.GetStringAddressRelType(AddressRelationType.BRANCH_OFFICE));

            // Titles come from every address_title in the repository, in the order the repository
            // returns them.
            m_Title = new TELRIRIXStringPickerLayout(TranslationManager.GetTranslation(TranslationType.Label_Title), TranslationManager.GetTranslation(TranslationType.Label_Title), true);
            foreach (var item in CommonSettings.DbRepository.All<address_title>())
            {
                m_Title.AddText(item.title);
            }
            // The none title is preselected; if FindText does not find it and returns -1, index 0
            // is selected instead.
            int index = m_Title.FindText(TranslationManager.GetTranslation(TranslationType.Label_Address_Title_None));
            if(index <= -1)
            {
                index = 0;
            }
            m_Title.SetTextFromIndex(index);

            m_Forename = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Label_Forename), Keyboard.Text, string.Empty, string.Empty);

            m_Name = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Label_Name), Keyboard.Text, string.Empty, string.Empty);

            m_Name2 = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Label_Name2), Keyboard.Text, string.Empty, string.Empty);

            m_Street = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Label_Street), Keyboard.Text, string.Empty, string.Empty);

            m_ZipCode = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Label_Zip_Code), Keyboard.Text, string.Empty, string.Empty);

            m_City = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Label_City), Keyboard.Text, string.Empty, string.Empty);

            // Subscribing first and then calling once makes the visibility of title and forename
            // match the preselected type before the user touches the picker.
            m_Type.HasSelected += AddressTypChange;
            AddressTypChange();

            // Prefill prefers a delivery relation, then an invoice relation, then a contact
            // relation of the customer's address; with none of these, the customer's own street,
            // zip code and city are copied. Names are never prefilled.
            if(withRelTypeContact)
            {
                address_rel rel = RepositoryItem.AddressRel.GetAddressRel(m_CustomerObject.address_id, AddressRelationType.DELIVER);
                if (rel == null)
                {
                    rel = RepositoryItem.AddressRel.GetAddressRel(m_CustomerObject.address_id, AddressRelationType.INVOICE);
                    if(rel == null)
                    {
                        rel = RepositoryItem.AddressRel.GetAddressRel(m_CustomerObject.address_id, AddressRelationType.CONTACT);
                    }
                }
                if(rel != null)
                {
                    m_Street.SetTextValue(rel.sub_address_id.street);
                    m_ZipCode.SetTextValue(rel.sub_address_id.zipcode);
                    m_City.SetTextValue(rel.sub_address_id.city);
                }
                else
                {
                    m_Street.SetTextValue(m_CustomerObject.address_id.street);
                    m_ZipCode.SetTextValue(m_CustomerObject.address_id.zipcode);
                    m_City.SetTextValue(m_CustomerObject.address_id.city);
                }
            }

            m_ContactData = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.Label_Address_Contact_Data), hideContent: true);
            m_ContactData.SetShowHideButton();
            // Tapping the add image calls AddContactData with no sender, so a new phone contact is
            // started.
            m_ContactData.AddHeaderImage("control_add.png", TranslationManager.GetTranslation(TranslationType.Label_Add)).GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    AddContactData(null);
                })
            });

            TELRIRIXButton btnSave = new TELRIRIXButton
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = TranslationManager.GetTranslation(TranslationType.Label_Save)
            };
            btnSave.SetButtonColor(Stylesheet.ActionNormalColor, Color.White);
            btnSave.Clicked += SaveButtonClick;

            // This second provider only supplies the close button and the popup frame around the
            // form.
            PopupProvider popupTitle = new PopupProvider(false);
            StackLayout secondLayout = new StackLayout
            {
                Padding = new Thickness(0, 10, 0, 10),
                Spacing = 10,
                Orientation = StackOrientation.Horizontal,
                Children = {
                    btnSave,
                    popupTitle.CloseButton,
                }
            };

            StackLayout mainLayout = new StackLayout()
            {
                Children =
                {
                    new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Label_Address_New), true, true) { TextColor = Stylesheet.HeaderLineColor },
                    new BoxView() { Color = Color.Transparent, HeightRequest = 5 },
                    m_RelType,
                    m_Type,
                    m_Title,
                    m_Forename,
                    m_Name,
                    m_Name2,
                    m_Street,
                    m_ZipCode,
                    m_City,
                    m_ContactData,
                    new BoxView() { Color = Color.Transparent, HeightRequest = 10 },
                    secondLayout,
                }
            };

            var bkLayout = new TELRIRIXFrame
            {
                Content = mainLayout
            };

            Content = new ContentView()
            {
                Content = popupTitle.GetPopupBase(bkLayout),
            };
        }

        /// <summary>
        /// When sender is a row from RenderContactData whose BindingContext is an address_contact,
        /// that contact is edited. Otherwise a new phone contact with empty data and note is
        /// started. The result callback is assigned after the text popup has been pushed and runs
        /// when that popup reports its text.
        /// </summary>
        private async void AddContactData(object sender)
        {
            address_contact contact_obj = null;
            string old_text = String.Empty;
            if(sender != null)
            {
                contact_obj = ((StackLayout)sender).BindingContext as address_contact;
                if(contact_obj != null)
                {
                    old_text = contact_obj.data;
                }
            }
            if (contact_obj != null)
            {
                old_text = contact_obj.data;
            }
            else
            {
                contact_obj = new address_contact
                {
                    type = AddressContactType.Phone,
                    data = "",
                    note = ""
                };
            }

            TextInputDialog dialog = new TextInputDialog(old_text, Keyboard.Telephone, false);
            await Navigation.PushPopupAsync(dialog);
            dialog.DoGetText = (text) => 
            {
                if(!string.IsNullOrEmpty(text))
                {
                    contact_obj.data = text;
                    // A new contact is added only if its text differs from the old text and it is
                    // not already listed. An existing contact is changed in place through the
                    // shared reference, so it needs no re-add.
                    if(text != old_text && !m_AddressContactList.Contains(contact_obj))
                    {
                        m_AddressContactList.Add(contact_obj);
                    }
                }
                else
                {
                    // Empty text removes the contact; for a new contact that was never added,
                    // nothing is removed.
                    if(m_AddressContactList.IndexOf(contact_obj) > -1)
                    {
                        m_AddressContactList.Remove(contact_obj);
                    }
                }
                // Redraw in both branches so the frame matches the list.
                RenderContactData();
            };
        }

        /// <summary>
        /// Rebuilds the contact frame from m_AddressContactList. Each row is bound to its contact,
        /// so tapping it reopens AddContactData on that same object.
        /// </summary>
        private void RenderContactData()
        {
            m_ContactData.ClearContent();
            foreach (var item in m_AddressContactList)
            {
                StackLayout editLayout = m_ContactData.AddItem(item.data, "control_edit_color.png", true);
                editLayout.BindingContext = item;
                editLayout.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(() =>
                    {
                        AddContactData(editLayout);
                    })
                });
            }
            m_ContactData.ShowFrameContent();
        }

        /// <summary>
        /// Title and forename apply only to persons. Hidden fields keep their values, and
        /// SaveButtonClick blanks them for organisations.
        /// </summary>
        private void AddressTypChange()
        {
            if(GetAddressType() == AddressType.PERSON)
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
        /// Compares the picker's display text with the translated person label, so any other text
        /// counts as organisation.
        /// </summary>
        private AddressType GetAddressType()
        {
            if (m_Type.GetSelectedText() == TranslationManager.GetTranslation(TranslationType.Label_Address_Person))
            {
                return AddressType.PERSON;
            }
            return AddressType.ORGANISATION;
        }

        /// <summary>
        /// Validates the required fields first, then builds the address, its relation and its
        /// contacts, hands them to DoGetAddressObj and closes the popup.
        /// </summary>
        private void SaveButtonClick(object sender, EventArgs args)
        {
            string name = m_Name.GetTextValue();
            string street = m_Street.GetTextValue();
            string zip = m_ZipCode.GetTextValue();
            string city = m_City.GetTextValue();

            if (!CheckAddressData(name, street, zip, city))
                return;

            AddressType type = AddressType.ORGANISATION;
            if (m_Type.GetSelectedText() == TranslationManager.GetTranslation(TranslationType.Label_Address_Person))
            {
                type = AddressType.PERSON;
            }

            string title = m_Title.GetSelectedText();
            string forename = m_Forename.GetTextValue();

            // Title is blanked for organisations and when the none title is chosen; forename is
            // blanked only for organisations. For example, a person with the none title keeps the
            // forename but gets an empty title.
            if (type.Equals(AddressType.ORGANISATION) || title.Equals(TranslationManager.GetTranslation(TranslationType.Label_Common_None)))
            {
                title = string.Empty;
                if (type.Equals(AddressType.ORGANISATION))
                {
                    forename = string.Empty;
                }
            }

            // Country is always Germany, because no field in the dialog sets it.
            address address_obj = new address
            {
                type = type,
                title = title, 
                forename = forename,
                name = name,
                name2 = m_Name2.GetTextValue(),
                zipcode = zip,
                street = street,
                city = city,
                country = CountryType.Germany
            };

            // The relation links the new address as sub address to the customer's address. Its
            // database reference is the customer's company name, and its type is mapped back from
            // the picker's display text.
            address_rel rel_obj = new address_rel
            {
                parent_ref_db = m_CustomerObject.company_id.company_name,
                parent_ref_table = "address",
                sub_address_id = address_obj,
                parent_ref_id = m_CustomerObject.address_id,
                rel_type = AddressRelHelper.GetAddressRelationType(m_RelType.GetSelectedText())
            };

            // Each collected contact is pointed at the new address and added to its contact list,
            // so the caller receives the contacts through the address.
            foreach (var item in m_AddressContactList)
            {
                item.address_id = address_obj;
                address_obj.address_contact_list.Add(item);
            }

            DoGetAddressObj?.Invoke(address_obj, rel_obj);

            Navigation.PopPopupAsync();
        }

        /// <summary>
        /// Checks name, street, zip code and city in that order. The first one that is empty or
        /// only whitespace shows an alert ending with that field's caption, takes focus and stops
        /// the save. The inputs must not be null, since Trim is called on each.
        /// </summary>
        private bool CheckAddressData(string name, string street, string zip, string city)
        {
            if (string.IsNullOrEmpty(name.Trim()))
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Message_Error_Title), TranslationManager.GetTranslation(TranslationType.Message_Error_Field_Empty) + m_Name.GetLeftLabelCaption(), TranslationManager.GetTranslation(TranslationType.Label_Button_Ok));
                m_Name.Focus();
                return false; ;
            }

            if (string.IsNullOrEmpty(street.Trim()))
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Message_Error_Title), TranslationManager.GetTranslation(TranslationType.Message_Error_Field_Empty) + m_Street.GetLeftLabelCaption(), TranslationManager.GetTranslation(TranslationType.Label_Button_Ok));
                m_Street.Focus();
                return false; ;
            }

            if (string.IsNullOrEmpty(zip.Trim()))
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Message_Error_Title), TranslationManager.GetTranslation(TranslationType.Message_Error_Field_Empty) + m_ZipCode.GetLeftLabelCaption(), TranslationManager.GetTranslation(TranslationType.Label_Button_Ok));
                m_ZipCode.Focus();
                return false;
            }

            if (string.IsNullOrEmpty(city.Trim()))
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Message_Error_Title), TranslationManager.GetTranslation(TranslationType.Message_Error_Field_Empty) + m_City.GetLeftLabelCaption(), TranslationManager.GetTranslation(TranslationType.Label_Button_Ok));
                m_City.Focus();
                return false;
            }

            return true;
        }
    }
}
