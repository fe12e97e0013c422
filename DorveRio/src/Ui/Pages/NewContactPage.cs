/*
 * Shows a form for creating or editing one address contact (type, link value and note) and reports
 * the result through callbacks. RenderPage fills the type picker and preselects either the
 * existing contact's type or business phone. It then calls OnContactTypeChanged so the link
 * entry's keyboard matches the initial type. Save builds a new address_contact from the form and
 * passes it to DoGetUpdateStatus. Delete, which appears only when editing an existing object, asks
 * for confirmation before raising DoDeleteStatus.
 */
using System;
using DorveRio.BaseObjects.Translation;
using DorveRio.Do;
using DorveRio.Objects;
using DorveRio.Ui.Component;
using DorveRio.Ui.Component.Layout;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Utilities.HelpClass;
using Xamarin.Essentials;
using Xamarin.Forms;
using Calnotor.ERP.Shared;
using static Calnotor.Common.Enums;


namespace DorveRio.Ui.Pages
{
    public class NewContactPage: TELRIRIXContentPage
    {
        /// <summary>
        /// Holds display strings rather than enum values; conversion back to AddressContactType
        /// goes through HelperClass.GetContactType.
        /// </summary>
        private TELRIRIXStringPickerLayout m_ContactType;
        private TELRIRIXEntryLayout m_Link;
        private TELRIRIXEditorLayout m_Notice;
        /// <summary>
        /// Only changes which icon the Save toolbar item uses.
        /// </summary>
        private bool m_IsContact;
        private address_contact m_ContactObject;


        /// <summary>
        /// Receives a newly built address_contact, not the object passed to the constructor, so the
        /// caller decides how to merge or store it.
        /// </summary>
        public Action<address_contact> DoGetUpdateStatus;
        public Action DoDeleteStatus;


        /// <summary>
        /// Passing no contactObject opens the form empty, and no Delete item is added to the
        /// toolbar.
        /// </summary>
        public NewContactPage(address_contact contactObject = null, bool isContact = false)
        {
            m_ContactObject = contactObject;
            m_IsContact = isContact;

            m_ContactType = new TELRIRIXStringPickerLayout(TranslationManager.GetTranslation(TranslationType.Con_ContactType), TranslationManager.GetTranslation(TranslationType.Con_ContactType), true);
            m_Link = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Con_Link), Keyboard.Text);
            m_Notice = new TELRIRIXEditorLayout(TranslationManager.GetTranslation(TranslationType.Con_Notice), 90);

            RenderTitle(TranslationManager.GetTranslation(TranslationType.Con_Contact));
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {
            m_ContactType = null;
            m_Link = null;
            m_Notice = null;
            m_ContactObject = null;

        }

        public override void RenderPage()
        {
            // Adds one picker entry per value produced by Enumerate, using HelperClass to get the
            // display text.
            foreach (AddressContactType item in Enumerate<AddressContactType>())
            {
                m_ContactType.AddText(HelperClass.GetContactType(item));
            }

            // The handler is attached before SetText below, so any selection event raised by
            // SetText runs OnContactTypeChanged as well.
            m_ContactType.HasSelected = OnContactTypeChanged;

            if (m_ContactObject!=null)
            {
                m_ContactType.SetText(HelperClass.GetContactType(m_ContactObject.type));
                m_Link.SetTextValue(m_ContactObject.data);
                m_Notice.SetEditorText(m_ContactObject.note);
            }
            else
            {
                m_ContactType.SetText(HelperClass.GetContactType(AddressContactType.Businessphone));
            }

            // Called explicitly so the keyboard matches the preselected type even when SetText
            // raises no selection event.
            OnContactTypeChanged();


            StackLayout layout = new StackLayout { Spacing = 1 };
            layout.Children.Add(m_ContactType);
            layout.Children.Add(m_Link);
            layout.Children.Add(m_Notice);


            Content = new ScrollView
            {
                Content = layout
            };
        }


        public override void RenderToolbar()
        {
            if (m_ContactObject != null)
            {
                // Order 0 places Delete before Save (order 1) among the primary items.
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Common_Delete), "control_deletebasket.png", OnDeleteButtonClicked, ToolbarItemOrder.Primary, 0));
            }

            if(m_IsContact)
            {
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Common_Save), "control_save.png", OnSaveButtonClicked, ToolbarItemOrder.Primary, 1));
            }
            else
            {
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Common_Save), "control_book.png", OnSaveButtonClicked, ToolbarItemOrder.Primary, 1));
            }

        }

        public override void RenderTitle(string title)
        {
            Title = title;
        }

        /// <summary>
        /// Chooses the keyboard by comparing the selected display text with translated labels: the
        /// three phone types get the telephone keyboard, private email gets the email keyboard and
        /// website gets the URL keyboard; every other type falls back to plain text.
        /// </summary>
        private void OnContactTypeChanged()
        {
            string conType = m_ContactType.GetSelectedText();

            if (conType == TranslationManager.GetTranslation(TranslationType.Con_PrivatePhone) ||
                conType == TranslationManager.GetTranslation(TranslationType.Con_BusinessPhone) ||
                conType == TranslationManager.GetTranslation(TranslationType.Con_Mobilephone))
            {
                m_Link.SetKeyBorad(Keyboard.Telephone);
            }
            else if (conType == TranslationManager.GetTranslation(TranslationType.Con_EmailPrivat))
            {
                m_Link.SetKeyBorad(Keyboard.Email);
            }
            else if (conType == TranslationManager.GetTranslation(TranslationType.Con_WebSite))
            {
                m_Link.SetKeyBorad(Keyboard.Url);
            }
            else
            {
                m_Link.SetKeyBorad(Keyboard.Text);
            }

        }

        /// <summary>
        /// Always returns a fresh instance, so fields of the edited object other than type, data
        /// and note are not carried over.
        /// </summary>
        private address_contact GetConactData()
        {
            return new address_contact
            {
                type = HelperClass.GetContactType(m_ContactType.GetSelectedText()),
                data = m_Link.GetTextValue(),
                note = m_Notice.GetEditorText(),
            };
        }

        private void OnSaveButtonClicked()
        {
            // Only the link value is validated; an empty value shows a warning and keeps the page
            // open.
            if(!string.IsNullOrEmpty(m_Link.GetTextValue()))
            {
                // The callback runs before PopPage, while this page is still on the stack.
                DoGetUpdateStatus?.Invoke(GetConactData());

                PopPage();

            }
            else
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Common_Warning), TranslationManager.GetTranslation(TranslationType.Msg_Data_Not_Valid), TranslationManager.GetTranslation(TranslationType.Common_OK));
            }
        }

        /// <summary>
        /// The page is popped whether or not the user confirms, so cancelling also closes the form
        /// and leaves the contact untouched.
        /// </summary>
        private async void OnDeleteButtonClicked()
        {
            if(await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Common_Delete), TranslationManager.GetTranslation(TranslationType.Msg_Delete_Item), TranslationManager.GetTranslation(TranslationType.Return_Account_Do), TranslationManager.GetTranslation(TranslationType.Common_Cancel)))
            {
                DoDeleteStatus?.Invoke();
            }

            PopPage();
        }
    }
}
