/*
 * Shows one customer as a scrollable page of frames: general data, address, an optional scheduler
 * task, a note, additional flags, related addresses and contact entries, with a sub-menu and
 * toolbar on top. The constructor stores the customer, an optional appointment and an optional
 * task, builds the shared frames, then calls RenderTitle, RenderToolbar and RenderPage in that
 * order. RenderAddressData and RenderContactData clear and refill the related-address and contact
 * frames from the repositories. The callbacks that pushed edit pages invoke write changes inside
 * database write transactions and then call those render methods again. Deleting the customer is
 * gated by CanDeleteCustomer.
 */
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Calnotor.ERP.Shared;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Pages.SchedulerPage;
using DorveRio.Ui.Pages.TilePage;
using DorveRio.Ui.Utilities.HelpClass;

namespace DorveRio.Ui.Pages
{
    public class CustomerPage : TELRIRIXContentPage
    {
        private customer m_CustomerObject;
        private scheduler_appointment m_SchedulerAppointment;
        /// <summary>
        /// Filled by RenderAddressData, which clears it first. Its add button is wired in
        /// RenderPage only when the user holds the address-add permission.
        /// </summary>
        private TELRIRIXHeaderChildFrame m_AddressData;
        /// <summary>
        /// Filled by RenderContactData, which clears it first. Its add button is governed by the
        /// same address-add permission as the address frame.
        /// </summary>
        private TELRIRIXHeaderChildFrame m_ContactData;
        /// <summary>
        /// Built in the constructor and filled by RenderTaskInfoFrame before RenderPage adds it to
        /// the layout.
        /// </summary>
        readonly TELRIRIXTitleFrame m_SchedulerTaskInfoFrame;
        /// <summary>
        /// May be null when the page is opened without a task. It is passed as is to
        /// SchedulerTaskHelper.
        /// </summary>
        private readonly scheduler_task m_SchedulerTask;
        /// <summary>
        /// Filled by RenderToolbar and placed by RenderPage above the scroll view, so it stays
        /// fixed while the content scrolls.
        /// </summary>
        private SubMenuToolBar m_SubMenu;

        /// <summary>
        /// Only customerObject is required, and RenderPage dereferences its address_id directly, so
        /// the customer must carry an address. A non-null scheduler changes the title and adds an
        /// information toolbar item.
        /// </summary>
        public CustomerPage(customer customerObject, scheduler_appointment scheduler = null, scheduler_task taskObj = null)
        {
            m_CustomerObject = customerObject;
            m_SchedulerAppointment = scheduler;
            m_SchedulerTask = taskObj;

            // These frames and the sub-menu must exist before RenderToolbar and RenderPage run,
            // because both methods write into them.
            m_AddressData = new TELRIRIXHeaderChildFrame(TranslationManager.GetTranslation(TranslationType.TELRIRIX_ADRESSE));
            m_ContactData = new TELRIRIXHeaderChildFrame(TranslationManager.GetTranslation(TranslationType.TELRIRIX_KONTAKT));
            m_SchedulerTaskInfoFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.TELRIRIX_TASK),
                TranslationManager.GetTranslation(TranslationType.TELRIRIX_ACTION));
            m_SubMenu = new SubMenuToolBar() { IsVisible = true };

            // RenderToolbar may replace this title straight away when an appointment was passed
            // in.
            RenderTitle(TranslationManager.GetTranslation(TranslationType.TELRIRIX_CUSTOMER));
            RenderToolbar();
            RenderPage();
        }

        /// <summary>
        /// Clears the customer, appointment and frame references. No render method or tap handler
        /// of this page may run after this, because they all read these fields.
        /// </summary>
        public override void DisposePage()
        {
            m_CustomerObject = null;
            m_SchedulerAppointment = null;
            m_AddressData = null;
            m_ContactData = null;
        }

        public override void RenderPage()
        {
            TELRIRIXTitleFrame generalFrame;

            // Person addresses show the display number together with forename and person name.
            // Every other address type, including a null type, shows the plain number and uses the
            // name as the company name.
            if (m_CustomerObject.address_id.type != null && m_CustomerObject.address_id.type == AddressType.PERSON)
            {
                generalFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.TELRIRIX_GENERAL_DATA), string.Empty);
                generalFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.TELRIRIX_KD_NR), m_CustomerObject.show_number, false, false);
                generalFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.TELRIRIX_TITLE), m_CustomerObject.address_id.title, false, false);
                generalFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.TELRIRIX_FORENAME), m_CustomerObject.address_id.forename, false, false);
                generalFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.TELRIRIX_PERSON_NAME), m_CustomerObject.address_id.name, false, false);
                generalFrame.AddSeparator();
            }
            else
            {
                generalFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.TELRIRIX_GENERAL_DATA), string.Empty);
                generalFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.TELRIRIX_KD_NR), m_CustomerObject.number, false, false);
                generalFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.TELRIRIX_TITLE), m_CustomerObject.address_id.title, false, false);
                generalFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.TELRIRIX_COMPANY), m_CustomerObject.address_id.name, false, false);
                generalFrame.AddSeparator();
            }

            // Tapping anywhere on this frame hands the customer's address to DeviceActions to open
            // it in a browser.
            var addressDataFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.TELRIRIX_ADDRESS), TranslationManager.GetTranslation(TranslationType.TELRIRIX_MENU_AKTION));
            addressDataFrame.AddLayout(DataLayoutProvider.GetAddressLabelLayout(
                m_CustomerObject.address_id.street,
                m_CustomerObject.address_id.country_helper,
                m_CustomerObject.address_id.zipcode,
                m_CustomerObject.address_id.city,
                m_CustomerObject.address_id.full_name));
            addressDataFrame.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() => ShowAddressInBrowser())
            });
            addressDataFrame.AddSeparator();


            var noteFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.TELRIRIX_NOTE), string.Empty);
            noteFrame.AddView(new TELRIRIXLabel(m_CustomerObject.note));
            noteFrame.AddSeparator();

            var additionalInformationFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.TELRIRIX_ADDITIONAL_INFORMATION), string.Empty);
            // MergeBoolean turns each flag into the translation key for yes or no, so these lines
            // never show raw true or false.
            additionalInformationFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.TELRIRIX_INTERESTED), Utils.MergeBoolean(m_CustomerObject.is_interested, TranslationType.TELRIRIX_YES, TranslationType.TELRIRIX_NO), false, false);
            additionalInformationFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.TELRIRIX_PRIVATE), Utils.MergeBoolean(m_CustomerObject.is_private, TranslationType.TELRIRIX_YES, TranslationType.TELRIRIX_NO), false, false);
            // The null-conditional chains leave the value null when the customer has no manager or
            // no counterpart relation, instead of throwing.
            additionalInformationFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.TELRIRIX_EMPLOYEE), m_CustomerObject.manager_address_id?.full_name, false, false);
            additionalInformationFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.TELRIRIX_REFERENCE_PERSON), m_CustomerObject.counterpart_address_rel_id?.sub_address_id?.full_name, false, false);
            additionalInformationFrame.AddSeparator();

            // One permission controls both add buttons. Without it, both buttons are hidden rather
            // than left without a handler.
            if (PermissionManager.HasPermission(DeviceUserPermissions.TELRIRIX_C_ADDRESS_ADD_ADDRESS))
            {
                m_AddressData.AddButtonLayout.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(() =>
                    {
                        AddAddressData();
                    })
                });
                m_ContactData.AddButtonLayout.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(() =>
                    {
                        AddContactData();
                    })
                });
            }
            else
            {
                m_AddressData.ShowHideAddButton(false);
                m_ContactData.ShowHideAddButton(false);
            }

            // The blocked banner is always added to the layout, but it is only visible when the
            // customer is flagged as blocked.
            TELRIRIXHeaderStateInfo blockInfo = new TELRIRIXHeaderStateInfo(TranslationManager.GetTranslation(TranslationType.TELRIRIX_BLOCKED), true)
            {
                IsVisible = m_CustomerObject.is_blocked
            };

            // Both frames must be filled before the layout below is built. RenderAddressData also
            // calls RenderContactData, so the contact frame is filled here too.
            RenderTaskInfoFrame();
            RenderAddressData();

            // The order of these children is the top-to-bottom display order of the page.
            StackLayout compiledStacklayout = new StackLayout()
            {
                Spacing = 5,
                Children = {
                        blockInfo,
                        generalFrame,
                        addressDataFrame,
                        m_SchedulerTaskInfoFrame,
                        noteFrame,
                        additionalInformationFrame,
                        m_AddressData,
                        m_ContactData}
            };

            Content = new StackLayout()
            {
                Padding = 0,
                Spacing = 0,
                Children = {
                        m_SubMenu,
                        new ScrollView()
                        {
                            Content = compiledStacklayout
                        }
                    }
            };
        }

        public override void RenderToolbar()
        {
            // With an appointment, the title becomes the appointment and customer labels joined by
            // " - ", and an information item opens the appointment details.
            if (m_SchedulerAppointment != null)
            {
                RenderTitle(TranslationManager.GetTranslation(TranslationType.TELRIRIX_APPOINTMENT) + " - " + TranslationManager.GetTranslation(TranslationType.TELRIRIX_CUSTOMER));

                this.ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.TELRIRIX_MENU_INFORMATION), "control_information.png", () => ShowSchedulerDetails(), ToolbarItemOrder.Primary, 0));
            }

            // The add-incident entry is offered only with the matching permission.
            if (PermissionManager.HasPermission(DeviceUserPermissions.TELRIRIX_C_C_INCIDENT_ADD_BUTTON))
            {
                m_SubMenu.AddSubMenu(TranslationManager.GetTranslation(TranslationType.TELRIRIX_MENU_ADD_C_INCIDENT), () => ShowAddNewCIncident(), true);
            }

            // The number of appointments found for this customer is passed to the appointments
            // sub-menu entry.
            var schedulerCount = RepositoryItem.SchedulerAppointment.AllForCustomer(m_CustomerObject).Count();
            m_SubMenu.AddSubMenu(TranslationManager.GetTranslation(TranslationType.TELRIRIX_APPOINTMENTS), () => ShowShedulerMask(), schedulerCount, false);

            if (CommonSettings.FeatureManagerInstance.IsProfiOrEnterprise())
            {
                // The variable is reused to hold the number of tasks for the customer, which is
                // passed to the task entry. Task and history entries appear only when the feature
                // manager reports a Profi or Enterprise edition.
                schedulerCount = RepositoryItem.SchedulerTask.GetAllCustomerTask(m_CustomerObject).Count();
                m_SubMenu.AddVerticalLineSeperator();
                m_SubMenu.AddSubMenu(TranslationManager.GetTranslation(TranslationType.TELRIRIX_TASK), () => ShowSchedulerTaskMask(), schedulerCount);

                m_SubMenu.AddSubMenu(TranslationManager.GetTranslation(TranslationType.TELRIRIX_HISTORY), () => ShowHistoryMask(), false);
            }

            // The delete toolbar item and the edit entry are added only when the customer id
            // equals 0.
            if (m_CustomerObject != null && m_CustomerObject.id == 0)
            {
                this.ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.TELRIRIX_MENU_DELETE), "control_deletebasket.png", () => OnDeleteButtonClicked(), ToolbarItemOrder.Primary, 1));

                m_SubMenu.AddVerticalLineSeperator();
                m_SubMenu.AddSubMenu(TranslationManager.GetTranslation(TranslationType.TELRIRIX_EDIT), () => ShowAddressEditMask(), false);
            }
        }

        public override void RenderTitle(string title)
        {
            Title = title;
        }

        #region Page Navigation

        private void ShowHistoryMask()
        {
            PushPage(new CustomerHistoryPage(m_CustomerObject));
        }

        private void ShowShedulerMask()
        {
            PushPage(new CustomerSchedulerPage(m_CustomerObject));
        }

        private void ShowSchedulerTaskMask()
        {
            // The first argument is passed as null while the customer is supplied, so the task
            // page opens for this customer.
            PushPage(new SchedulerTaskPage(null, m_CustomerObject));
        }

        void ShowSchedulerDetails()
        {
            PushPage(new SchedulerAppPage(m_SchedulerAppointment));
        }

        #endregion

        #region Scheduler Tasks

        private void RenderTaskInfoFrame()
        {
            // The helper receives this page, the frame and the possibly null task, and it decides
            // how the frame is filled.
            SchedulerTaskHelper.RenderTasktInfoFrame(this, m_SchedulerTaskInfoFrame, m_SchedulerTask);
        }

        #endregion

        #region buttonclicks/taps

        /// <summary>
        /// Opens the address editor for the customer's own address. The callback replaces that
        /// address's contacts with the edited ones.
        /// </summary>
        private void ShowAddressEditMask()
        {
            var pg = new NewAddressPage(m_CustomerObject.address_id, true, m_CustomerObject);
            PushPage(pg);
            pg.DoGetUpdateObject = (addr_obj) =>
            {
                var db = CommonSettings.DbRepository;
                var addr = m_CustomerObject.address_id;
                // In the first committed transaction, every contact currently attached to the
                // customer's address is removed from the database.
                using (var txn = db.BeginWrite())
                {
                    if (addr.address_contact_list.Count > 0)
                    {
                        foreach (address_contact contact in addr.address_contact_list)
                        {
                            db.Remove(contact);
                        }
                    }
                    txn.Commit();
                }

                // In a second transaction, the edited address and each of its contacts are saved.
                // Because of this order, the saved contacts are exactly those in the edited
                // object.
                using (var txn = db.BeginWrite())
                {
                    db.SaveObj(addr_obj);
                    
                    if (addr_obj.address_contact_list.Count > 0)
                    {
                        foreach (address_contact contact in addr_obj.address_contact_list)
                        {
                            db.SaveObj(contact);
                        }
                    }
                    txn.Commit();
                }
            };
        }

        /// <summary>
        /// Opens an empty address editor. The callback stores the new address and links it to the
        /// customer.
        /// </summary>
        private void AddAddressData()
        {
            var pg = new NewAddressPage(null, false, null);
            PushPage(pg);
            pg.DoGetUpdateObject = (addr_obj) =>
            {
                var db = CommonSettings.DbRepository;
                using (var txn = db.BeginWrite())
                {
                    db.SaveObj(addr_obj);

                    if (addr_obj.address_contact_list.Count > 0)
                    {
                        foreach (address_contact contact in addr_obj.address_contact_list)
                        {
                            db.SaveObj(contact);
                        }
                    }
                    // The relation makes the new address a sub-address of the customer's address,
                    // using the relation type chosen on the editor page. RenderAddressData later
                    // finds it through GetAddressRels.
                    db.SaveObj<address_rel>(new Do.address_rel()
                    {
                        parent_ref_db = m_CustomerObject.company_id.company_name,
                        sub_address_id = addr_obj,
                        parent_ref_table = "address",
                        parent_ref_id = m_CustomerObject.address_id,
                        rel_type = pg.GetAddressRelationType()
                    });
                    txn.Commit();
                    // The frame is redrawn right after the commit, so the new relation appears
                    // without reopening the page.
                    RenderAddressData();
                }
            };
        }

        /// <summary>
        /// Does nothing when the customer has no address, because the new contact must be attached
        /// to one.
        /// </summary>
        private void AddContactData()
        {
            if (m_CustomerObject.address_id != null)
            {
                var pg = new NewContactPage(null, true);
                PushPage(pg);
                pg.DoGetUpdateStatus = (contact) =>
                {
                    if (contact != null)
                    {
                        var db = CommonSettings.DbRepository;
                        using (var txn = db.BeginWrite())
                        {
                            db.SaveObj(contact);
                            // The contact is saved first and then linked to the customer's
                            // address. The address is then saved with the contact added to its
                            // list, which stores the link.
                            contact.address_id = m_CustomerObject.address_id;
                           
                            m_CustomerObject.address_id.address_contact_list.Add(contact);
                            db.SaveObj(m_CustomerObject.address_id);

                            txn.Commit();
                        }
                    }
                    // The contact frame is redrawn even when the editor returned null, so a
                    // cancelled edit simply repaints the current list.
                    RenderContactData();
                };
            }
        }

        private void ShowAddNewCIncident()
        {
            PushPage(new NewIncidentPage(null, m_CustomerObject));
        }

        private void ShowAddressInBrowser()
        {
            DeviceActions.OpenAddressInBrowser(m_CustomerObject.address_id);
        }

        /// <summary>
        /// Rebuilds the related-address list from the relations stored under the customer's
        /// address. Relations without a sub-address are skipped.
        /// </summary>
        private void RenderAddressData()
        {
            m_AddressData.ClearContent();

            foreach(address_rel addressRel in RepositoryItem.AddressRel.GetAddressRels(m_CustomerObject.address_id))
            {
                var addr = addressRel.sub_address_id;
                if (addr != null)
                {
                    // For example, name "North", empty name2 and name3, street "Main St 1",
                    // zipcode "10115" and city "Berlin" give "North  ", "Main St 1" and "10115
                    // Berlin" on three lines.
                    string addressString = string.Format("{0} {1} {2}\n{3}\n{4} {5}",
                        addr.name, addr.name2, addr.name3, addr.street, addr.zipcode, addr.city);
                    // When the relation has a type, its display name is added as an extra first
                    // line.
                    if (!string.IsNullOrEmpty(addressRel.rel_type_helper))
                    {
                        addressString = addressRel.rel_type_helper_name + $"\n{addressString}";
                    }

                    StackLayout layout = m_AddressData.AddItem(addressString, "control_edit_color.png", true);
                    // OnAddressDataListEditButtonTapped reads the address back from this
                    // BindingContext, so the cast there depends on it being set here.
                    layout.BindingContext = addr;
                    layout.GestureRecognizers.Add(new TapGestureRecognizer()
                    {
                        Command = new Command(() => OnAddressDataListEditButtonTapped(layout, null))
                    });
                    
                }
            }

            m_AddressData.ShowFrameContent();

            // Contacts are redrawn after addresses, so one call refreshes both frames.
            RenderContactData();
        }

        private void RenderContactData()
        {
            m_ContactData.ClearContent();
            var contactList = AddressContactRepository.GetAllContactsList(m_CustomerObject.address_id);
            foreach (address_contact contact in contactList)
            {
                string imageName = HelperClass.GetContactTypeImageName(contact.type);
                // Trim removes the blank lines left by empty parts. For example, data "0123" with
                // no address name and an empty note gives "0123\n\n", which becomes "0123".
                string contactString = $"{contact.data}\n{contact.address_id?.name}\n{contact.note}";

                StackLayout layout = m_ContactData.AddItem(contactString.Trim(), imageName, true);
                layout.BindingContext = contact;

                // Contacts with a positive id open through DeviceActions. All others open the
                // contact editor through AddressContactTapped.
                if (contact.id > 0)
                {
                    layout.GestureRecognizers.Add(new TapGestureRecognizer()
                    {
                        Command = new Command(() => DeviceActions.OpenAddressContact(contact))
                    });
                }
                else
                {
                    layout.GestureRecognizers.Add(new TapGestureRecognizer()
                    {
                        Command = new Command(() => AddressContactTapped(contact))
                    });
                }
            }

            m_ContactData.ShowFrameContent();
        }

        /// <summary>
        /// Opens the editor for one contact and wires callbacks for update and delete. Both
        /// callbacks redraw the contact frame afterwards.
        /// </summary>
        private void AddressContactTapped(address_contact contact)
        {
            
            var newContactPg = new NewContactPage(contact, true);
            PushPage(newContactPg);

            newContactPg.DoGetUpdateStatus = (new_contact) =>
            {
                if (new_contact != null)
                {
                    var db = CommonSettings.DbRepository;
                    using (var txn = db.BeginWrite())
                    {
                        // If the tapped contact is in the address's list, that entry is updated as
                        // well. IndexOf returns -1 when it is absent, and the list is then left as
                        // it is.
                        var addrCntInd = m_CustomerObject.address_id.address_contact_list.IndexOf(contact);
                        if (addrCntInd > -1)
                        {
                            m_CustomerObject.address_id.address_contact_list[addrCntInd].data = new_contact.data;
                            m_CustomerObject.address_id.address_contact_list[addrCntInd].type = new_contact.type;
                            m_CustomerObject.address_id.address_contact_list[addrCntInd].note = new_contact.note;
 
                        }
                        // The tapped contact itself always receives the new data, type and note,
                        // and it is what gets saved.
                        contact.data = new_contact.data;
                        contact.type = new_contact.type;
                        contact.note = new_contact.note;

                        db.SaveObj(contact);

                        txn.Commit();

                    }
                }
                RenderContactData();
            };
            // Deleting removes the contact from the in-memory list and from the database in a
            // single transaction.
            newContactPg.DoDeleteStatus = () =>
            {
                var db = CommonSettings.DbRepository;
                using (var txn = db.BeginWrite())
                {
                    m_CustomerObject.address_id.address_contact_list.Remove(contact);
                    db.Remove(contact);
                    txn.Commit();
                }
                RenderContactData();
            };
        }

        /// <summary>
        /// The sender is the address row built in RenderAddressData. Saving or deleting in the
        /// editor only redraws the list, so this page performs no database writes here.
        /// </summary>
        private void OnAddressDataListEditButtonTapped(object sender, EventArgs args)
        {
            StackLayout layout = (StackLayout)sender;
            if (layout != null)
            {
                address addr = (address)layout.BindingContext;
                if (addr != null)
                {

                    var newAddrPg = new NewAddressPage(addr, false, null);
                    PushPage(newAddrPg);
                    newAddrPg.DoGetUpdateObject = (addr_obj) =>
                    {
                        RenderAddressData();
                    };
                    newAddrPg.DoDeleteStatus = () =>
                    {
                        RenderAddressData();
                    };
                }
            }
        }

        /// <summary>
        /// Checks incidents, then appointments, then tasks, and returns false at the first kind
        /// that has records. As a result, at most one out flag is true. For example, a customer
        /// with both an incident and a task sets only hasCIncident.
        /// </summary>
        private bool CanDeleteCustomer(customer customerObj, out bool hasCIncident, out bool hasAppointment, out bool hasTask)
        {
            hasCIncident = false;
            hasAppointment = false;
            hasTask = false;

            if (RepositoryItem.CIncident.GetAllNewCIncidentByCustomer(customerObj).Any())
            {
                hasCIncident = true;
                return false;
            }

            if (RepositoryItem.SchedulerAppointment.GetAllNewAppointmentByCustomer(customerObj).Any())
            {
                hasAppointment = true;
                return false;
            }

            if (RepositoryItem.SchedulerTask.GetAllNewTaskByCustomer(customerObj).Any())
            {
                hasTask = true;
                return false;
            }

            return true;
        }


        /// <summary>
        /// When deletion is blocked, an information alert names the blocking record kind found by
        /// CanDeleteCustomer. Otherwise, the user is asked to confirm.
        /// </summary>
        private async void OnDeleteButtonClicked()
        {
            if (!CanDeleteCustomer(m_CustomerObject, out bool hasCIncident, out bool hasAppointment, out bool hasTask))
            {

                // The message is built from a fixed opening, one line for each true flag, and a
                // fixed closing.
                string message = "Der Kunde kann nicht gelöscht werden.\nEs wurden bereits mindenstens\n";
                if (hasCIncident)
                {
                    message += "- ein Vorgang\n";
                }
                if (hasAppointment)
                {
                    message += "- ein Termin\n";
                }
                if (hasTask)
                {
                    message += "- eine Aufgabe\n";
                }
                message += "für den Kunden angelegt";
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.TELRIRIX_INFORMATION), message, TranslationManager.GetTranslation(TranslationType.TELRIRIX_CONFIRM));
            }
            else
            {
                // DisplayAlert returns true when the user chooses the yes option.
                var deleteConfirmation = await DisplayAlert(TranslationManager.GetTranslation(TranslationType.TELRIRIX_MENU_DELETE),
                                                            TranslationManager.GetTranslation(TranslationType.TELRIRIX_TELRIRIX_DELETE_MESG),
                                                             TranslationManager.GetTranslation(TranslationType.TELRIRIX_YES),
                                                             TranslationManager.GetTranslation(TranslationType.TELRIRIX_NO_QUESTION));                
                if (deleteConfirmation)
                {
                    RepositoryItem.Customer.DeleteCustomer(m_CustomerObject);
                }

                // The page is closed whether or not the user confirmed the deletion.
                PopPage();
            }

        }
        #endregion
    }
}
