/*
 * Edits one customer incident: either an existing one or a new incident, not yet stored, built for
 * a given customer. The constructor sets up read-only customer address rows and input fields.
 * RenderPage fills the inputs from the incident when it is already stored in the database, then
 * lays everything out. The time-flow section shows at most the incident's open time flow and opens
 * the booking detail page to edit or create one. Saving copies the inputs into the incident inside
 * a write transaction, storing the incident first if it is not managed yet.
 */
using System;
using Xamarin.Forms;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Pages.Tile;
using DorveRio.Ui.Utilities;
using Calnotor.ERP.Shared;
using static DorveRio.Common.Extensions;
using static DorveRio.Repositories.RepositoryItem;
using Realms;
using DorveRio.Do;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Layout.Template;

namespace DorveRio.Ui.Pages
{
    public class NewIncidentPage : TELRIRIXContentPage
    {
        #region Properties

        private TELRIRIXTextLayout m_ClientName;
        private TELRIRIXTextLayout m_Street;
        private TELRIRIXTextLayout m_City;
        private TELRIRIXTextLayout m_ZipCode;
        private TELRIRIXSelectListObjectLayout<address_rel> m_AddressRel;
        private TELRIRIXEditorLayout m_SubjectEditor;
        /// <summary>
        /// Header frame listing the incident's open time flow; its add button opens
        /// ShowTimeFlowMask.
        /// </summary>
        private TELRIRIXHeaderChildFrame m_TimeFlowList;
        /// <summary>
        /// Incident being edited. It can be an unmanaged new object until the first save, and it is
        /// replaced when the booking detail page hands back an incident.
        /// </summary>
        private c_incident m_CIncidentObject;
        /// <summary>
        /// Company of the customer, assigned to the incident only before a new incident is first
        /// saved.
        /// </summary>
        private company m_CompanyObject;
        private TELRIRIXEntryLayout m_ReachablePhone;
        private TELRIRIXEntryLayout m_ReachableWhen;
        private TELRIRIXEntryLayout m_CustomerRefNumber;
        private TELRIRIXEntryLayout m_CustomerCommission;
        #endregion

        public NewIncidentPage(c_incident cincidentObject, customer customerObject = null)
        {
            // The name, street and zip/city rows are display-only texts, filled from the
            // customer's address below.
            m_ClientName = new TELRIRIXTextLayout(TranslationManager.GetTranslation(TranslationType.DorveRio_CINCIDENT_CUSTOMER_NAME)
                + "/" + TranslationManager.GetTranslation(TranslationType.DorveRio_CINCIDENT_PERSON_NAME), string.Empty, null);
            m_Street = new TELRIRIXTextLayout(TranslationManager.GetTranslation(TranslationType.DorveRio_CINCIDENT_STREET),string.Empty, null);
            m_ZipCode = new TELRIRIXTextLayout(TranslationManager.GetTranslation(TranslationType.DorveRio_CINCIDENT_ZIPCODE) + "/" +
                                          TranslationManager.GetTranslation(TranslationType.DorveRio_CINCIDENT_CITY),string.Empty, null);
            // Zip code and city share one horizontal row; the city row hides its label so its
            // value sits right after the 55-wide zip value.
            m_ZipCode.SetRightWidthRequest(55);
            m_City = new TELRIRIXTextLayout(string.Empty, string.Empty, null);
            m_City.HideLeftText();

            m_AddressRel = new TELRIRIXSelectListObjectLayout<address_rel>(TranslationManager.GetTranslation(TranslationType.DorveRio_CINCIDENT_DELIVERY_ADDRESS),
                TranslationManager.GetTranslation(TranslationType.DorveRio_TILE_CLIENT_FILTER_ADDRESS),
                TranslationManager.GetTranslation(TranslationType.DorveRio_CINCIDENT_DELIVERY_ADDRESS), true);

            m_ReachablePhone = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.DorveRio_CINCIDENT_REACHABLE),
                Xamarin.Forms.Keyboard.Text, "", "");

            m_ReachableWhen = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.DorveRio_CINCIDENT_REACHABLE_TIME),
                Xamarin.Forms.Keyboard.Text, "", "");

            m_CustomerRefNumber = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.DorveRio_CINCIDENT_CUSTOMER_REFNUM),
                Xamarin.Forms.Keyboard.Text, "", "");

            m_CustomerCommission = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.DorveRio_CINCIDENT_CUSTOMER_COMMISSION),
                Xamarin.Forms.Keyboard.Text, "", "");

            // The reference number and commission inputs are limited to 50 characters.
            m_CustomerRefNumber.SetTextMaxLength(50);
            m_CustomerCommission.SetTextMaxLength(50);
            //Get project object from cIncidentObject
            Do.project LProjectObject = null;
            Do.customer LCustomerobject = null;

            // An existing incident takes precedence over the customer argument. At least one of
            // them must be non-null, because the customer is dereferenced right after this branch.
            if(cincidentObject != null)
            {
                LCustomerobject = cincidentObject.customer_id;
                LProjectObject = cincidentObject.project_id;
                m_CIncidentObject = cincidentObject;
            }
            else if(customerObject != null)
            {
                LCustomerobject = customerObject;
                // Builds a new incident that is not yet in the database: id 0, no project, no
                // linked request, order or offer, state to_accept, and the name taken from the
                // customer's address name.
                m_CIncidentObject = new c_incident()
                {
                    id = 0,
                    company_id = customerObject.company_id,
                    customer_id = customerObject,
                    name = customerObject.address_id.name,
                    project_id = LProjectObject,
                    accept_state = Calnotor.ERP.Shared.AcceptanceType.to_accept,
                    subject = string.Empty,
                    c_request_id = null,
                    c_order_id = null,
                    c_offer_id = null,
                    work_done = false
                };

            }

            // Read from the customer here; it is applied to the incident only when the incident is
            // first saved.
            m_CompanyObject = LCustomerobject.company_id;

            // The delivery address selection uses the AddressRel source, the address-rel template
            // and this customer.
            m_AddressRel.SetSelectListPageInfo(AddressRel, AddressRelTemplate.GetTemplate(),
                LCustomerobject);

            //Set Legal Entity Panel
            m_ClientName.SetRightText(LCustomerobject.address_id.forename + " " + LCustomerobject.address_id.name);
            m_Street.SetRightText(LCustomerobject.address_id.street);
            m_ZipCode.SetRightText(LCustomerobject.address_id.zipcode);
            m_City.SetRightText(LCustomerobject.address_id.city);

            //Init controls
            m_SubjectEditor = new TELRIRIXEditorLayout(TranslationManager.GetTranslation(TranslationType.DorveRio_CINCIDENT_PROBLEM), 100);
            // The header label gets a fixed A/M suffix. Tapping its add button runs
            // ShowTimeFlowMask, which edits the open time flow or creates a new one.
            m_TimeFlowList = new TELRIRIXHeaderChildFrame(TranslationManager.GetTranslation(TranslationType.DorveRio_CINCIDENT_ARRIVAL_DEPARTED) + " A/M");

            //Add Action to Time flow-header
            m_TimeFlowList.AddButtonLayout.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(ShowTimeFlowMask)
            });

            // Title, toolbar and content are rendered here, so every field they read must be
            // assigned before this point.
            RenderTitle(TranslationManager.GetTranslation(TranslationType.DorveRio_CINCIDENT));
            RenderToolbar();
            RenderPage();
        }

        /// <summary>
        /// Clears the references to the controls and the incident. Rendering and saving read these
        /// fields, so the page is not meant to be rendered or saved after this call.
        /// </summary>
        public override void DisposePage()
        {
            m_ClientName = null;
            m_Street = null;
            m_City = null;
            m_ZipCode = null;
            m_AddressRel = null;
            m_SubjectEditor = null;
            m_ReachablePhone = null;
            m_ReachableWhen = null;
            m_TimeFlowList = null;
            m_CIncidentObject = null;
        }

        public override void RenderPage()
        {
            // Only a managed incident has stored values to show; a new incident leaves the inputs
            // empty.
            if (m_CIncidentObject.IsManaged)
            {
                //Render input fields
                m_SubjectEditor.SetEditorText(m_CIncidentObject.subject);
                m_ReachablePhone.SetTextValue(m_CIncidentObject.reachable_phone);
                m_ReachableWhen.SetTextValue(m_CIncidentObject.reachable_when);
                m_CustomerRefNumber.SetTextValue(m_CIncidentObject.customer_ref_number);
                m_CustomerCommission.SetTextValue(m_CIncidentObject.customer_commission);

                if (m_CIncidentObject.delivery_address_rel_id != null)
                {
                    // The display text is the sub-address name, or null when the relation has no
                    // sub-address.
                    m_AddressRel.SetSelectedObject(m_CIncidentObject.delivery_address_rel_id, m_CIncidentObject.delivery_address_rel_id.sub_address_id?.name);
                }
            }

            //Render time flow data
            RenderTimeFlow();

            // The warning banner is visible only while the incident's customer is marked blocked.
            var IsBlockedLayout = new TELRIRIXHeaderStateInfo(
                TranslationManager.GetTranslation(TranslationType.DorveRio_CINCIDENT_IS_BLOCKED), true, false)
            {
                IsVisible = m_CIncidentObject.customer_id.is_blocked
            };

            //Create and set content page
            var LContent = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Children =
                {
                    IsBlockedLayout,
                    m_ClientName,
                    m_Street,
                    new StackLayout
                    {
                        Orientation=Xamarin.Forms.StackOrientation.Horizontal,
                        BackgroundColor = m_ZipCode.BackgroundColor,
                        Children=
                        {
                            m_ZipCode,
                            m_City
                        }
                    },
                    m_AddressRel,
                    m_ReachablePhone,
                    m_ReachableWhen,
                    m_CustomerRefNumber,
                    m_CustomerCommission,
                    m_SubjectEditor,
                    m_TimeFlowList
                }
            };
            // Wrapped in a ScrollView so the stacked fields can scroll when they are taller than
            // the screen.
            Content = new ScrollView { Content = LContent };
        }

        public override void RenderToolbar()
        {
            ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.DorveRio_GLOBAL_SAVE), 
                    "control_save.png", OnSaveButtonClicked, ToolbarItemOrder.Primary, 1));
        }

        /// <summary>
        /// Opens the booking detail page for a time flow: the open one if it is listed, otherwise a
        /// new one for this incident. An empty problem text first asks whether to continue, and a
        /// no stops here.
        /// </summary>
        private async void ShowTimeFlowMask()
        {
            //Check first if an incident is written
            if (string.IsNullOrEmpty(m_SubjectEditor.GetEditorText()))
            {
                if (!await DisplayAlert(TranslationManager.GetTranslation(TranslationType.DorveRio_GLOBAL_INFO)
                                        , TranslationManager.GetTranslation(TranslationType.DorveRio_CINCIDENT_MESSAGE_INVALIDPROBLEM)
                                        , TranslationManager.GetTranslation(TranslationType.DorveRio_GLOBAL_YES)
                                        , TranslationManager.GetTranslation(TranslationType.DorveRio_GLOBAL_NO)))
                {
                    return;
                }
            }


            time_flow LTimeFlowObject = null;

            // Only a managed incident can have a listed time flow, because RenderTimeFlow adds
            // nothing otherwise. The last item is that flow, since at most one is added.
            if (m_CIncidentObject.IsManaged)
            {
                //Get last time flow
                var targetObjecT = m_TimeFlowList.GetLastItemLayout();
                if (targetObjecT != null)
                {
                    LTimeFlowObject = (time_flow)targetObjecT.BindingContext;
                }
            }

            if (null != LTimeFlowObject)
            {
                //Show edit dialog with existing time flow
                PushPage(new CIncidentBookingDetailPage(m_CIncidentObject, LTimeFlowObject));
            }
            else
            {
                //Copy input text to Cincident model
                using (var trans = Common.CommonSettings.DbRepository.BeginWrite())
                {
                    // The inputs are copied inside a write transaction so they can be stored. For
                    // an unmanaged incident they are only set in memory, and the transaction ends
                    // without a commit.
                    m_CIncidentObject.subject = m_SubjectEditor.GetEditorText();
                    m_CIncidentObject.reachable_phone = m_ReachablePhone.GetTextValue();
                    m_CIncidentObject.reachable_when = m_ReachableWhen.GetTextValue();
                    m_CIncidentObject.customer_ref_number = m_CustomerRefNumber.GetTextValue();
                    m_CIncidentObject.customer_commission = m_CustomerCommission.GetTextValue();
                    var LAdRelObj = m_AddressRel.GetSelectedObject();
                    if (null != LAdRelObj)
                    {
                        // When no delivery address is selected, any previous relation is kept
                        // rather than cleared.
                        m_CIncidentObject.delivery_address_rel_id = LAdRelObj;
                    }

                    //Save incident object to database 
                    if (m_CIncidentObject.IsManaged)
                    {
                        Common.CommonSettings.DbRepository.SaveObj(m_CIncidentObject);
                        trans.Commit();
                    }
                }

                //No time flow exists -> Create and show new one
                var View = new CIncidentBookingDetailPage(m_CIncidentObject);
                PushPage(View);

                // When the booking page hands back an incident, it replaces the one being edited
                // and the time-flow list is redrawn. A now-managed incident therefore lets
                // RenderTimeFlow show its flow.
                View.NewCIncident = new Action<c_incident>(cincidenobj =>
                {
                    m_CIncidentObject = cincidenobj;
                    RenderTimeFlow();
                });
            }
        }

        private void RenderTimeFlow()
        {
            // An unmanaged incident has no stored time flows to query, so the frame is left
            // unchanged.
            if (!m_CIncidentObject.IsManaged)
                return;

            // Cleared before each rebuild so repeated renders do not stack duplicate rows.
            m_TimeFlowList.ClearContent();
            // Only the open time flow is shown, so the list holds at most one item.
            var LObject = TimeFlowRepository.GetOpenTimeFlow(m_CIncidentObject);

            if (LObject != null)
            {
                int LClosed = LObject.closed_state == ClosedStateType.closed ? 1 : 0;
                // The counter in the title is a literal 1, so the text reads "A/M-1 (" plus the
                // full-format creation date and ")".
                var LTitle = $"A/M-{1} ({LObject.create_date.ToFullDateFormat()})";
                // The subtitle picks between the departed and arrived texts, depending on whether
                // the flow is closed.
                var LSubTitle = Utils.MergeBoolean(LClosed == 1, TranslationType.DorveRio_TILE_DEPARTED, TranslationType.DorveRio_TILE_ARRIVED);

                var LStackLayout = DataLayoutProvider.GetHorizontalLayout(LTitle, LSubTitle);
                // The flow is kept as BindingContext so taps and ShowTimeFlowMask can read it back
                // from the layout.
                LStackLayout.BindingContext = LObject;
                //Add Tap recognizer
                LStackLayout.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(() => {
                        OnTimeFlowTapped(LStackLayout, null);
                    }),
                });

                m_TimeFlowList.AddItems(false, LStackLayout);
            }

            m_TimeFlowList.ShowFrameContent();
        }

        /// <summary>
        /// Opens the booking detail for the flow bound to the tapped layout; the null checks skip
        /// layouts that have no bound flow.
        /// </summary>
        private void OnTimeFlowTapped(object sender, EventArgs args)
        {
            var LLayout = (StackLayout)sender;

            if (null != LLayout)
            {
                var LObject = (time_flow)LLayout.BindingContext;

                if (null != LObject)
                {
                    PushPage(new CIncidentBookingDetailPage(m_CIncidentObject, LObject));
                }
            }
        }

        /// <summary>
        /// Saves the incident and closes the page. With neither a problem text nor a listed time
        /// flow it shows an error; with only the text missing it asks whether to continue.
        /// </summary>
        private async void OnSaveButtonClicked()
        {
            //Check first if an incident is written
            string LText = m_SubjectEditor.GetEditorText();
            // This counts the time-flow frame's items, which RenderTimeFlow limits to at most 1.
            int LCount = m_TimeFlowList.GetItemCount();

            if (string.IsNullOrEmpty(LText) && LCount <= 0)
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.DorveRio_GLOBAL_ERROR),
                                   TranslationManager.GetTranslation(TranslationType.DorveRio_CINCIDENT_MESSAGE_INVALID)
                                 + TranslationManager.GetTranslation(TranslationType.DorveRio_CINCIDENT_PROBLEM)
                                 , TranslationManager.GetTranslation(TranslationType.DorveRio_GLOBAL_OK));
                return;
            }

            if (string.IsNullOrEmpty(LText))
            {
                if (!await DisplayAlert(TranslationManager.GetTranslation(TranslationType.DorveRio_GLOBAL_INFO)
                                        , TranslationManager.GetTranslation(TranslationType.DorveRio_CINCIDENT_MESSAGE_INVALIDPROBLEM)
                                        , TranslationManager.GetTranslation(TranslationType.DorveRio_GLOBAL_YES)
                                        , TranslationManager.GetTranslation(TranslationType.DorveRio_GLOBAL_NO)))
                {
                    return;
                }
            }

            // A new incident first gets the customer's company and is handed to
            // CIncident.SaveObject, before the inputs are written in the transaction below.
            if (!m_CIncidentObject.IsManaged)
            {
                m_CIncidentObject.company_id = m_CompanyObject;
                CIncident.SaveObject(m_CIncidentObject);
            }

            ///Start transaction mode
            using (var trans = Common.CommonSettings.DbRepository.BeginWrite())
            {
                //Copy input text to Cincident model
                m_CIncidentObject.subject = LText;
                // All four inputs are copied on every save, so clearing a field overwrites its
                // stored value.
                m_CIncidentObject.reachable_phone = m_ReachablePhone.GetTextValue();
                m_CIncidentObject.reachable_when = m_ReachableWhen.GetTextValue();
                m_CIncidentObject.customer_ref_number = m_CustomerRefNumber.GetTextValue();
                m_CIncidentObject.customer_commission = m_CustomerCommission.GetTextValue();
                var LAdRelObj = m_AddressRel.GetSelectedObject();
                if (null != LAdRelObj)
                {
                    m_CIncidentObject.delivery_address_rel_id = LAdRelObj;
                }

                //Save incident object to database 
                Common.CommonSettings.DbRepository.SaveObj(m_CIncidentObject);
                // Commit makes the copied values durable; the info message and the page close come
                // only after it.
                trans.Commit();
            }

            await DisplayAlert(TranslationManager.GetTranslation(TranslationType.DorveRio_GLOBAL_INFO)
                , TranslationManager.GetTranslation(TranslationType.DorveRio_CINCIDENT_MESSAGE_CREATED)
                , TranslationManager.GetTranslation(TranslationType.DorveRio_GLOBAL_OK));
            PopPage();
        }

    }
}
