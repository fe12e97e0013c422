/*
 * Builds a scrollable page listing the local records that are waiting to be pushed in the next
 * synchronization, with one header frame per record kind: addresses, relations, contacts,
 * customers, cases, rooms, time flows, orders, bookings, appointments, tasks, stocktakes, delivery
 * configurations and images. A frame is added only when its repository query returns at least one
 * item, and most lines get a tap recognizer that pushes the matching detail page. Some loops also
 * delete orphaned records in write transactions while the list is being built. The whole list is
 * rebuilt on every OnAppearing and after an image is deleted, so it reflects the current pending
 * state. Any exception is written to the error journal, and the page then shows whatever was built
 * before the failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Media;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Utilities.HelpClass;
using DorveRio.Repositories;
using Xamarin.Forms;
using DorveRio.Ui.Pages.OsmPage;
using DorveRio.Ui.Pages.SchedulerPage;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;

namespace DorveRio.Ui.Pages.EvaluationPage
{
	public class OpenSyncListPage : TELRIRIXContentPage
	{
        /// <summary>
        /// Only the title and toolbar are set here; the list itself is built in RenderPage, which
        /// OnAppearing calls.
        /// </summary>
        public OpenSyncListPage()
        {
            this.RenderTitle(TranslationManager.GetTranslation(TranslationType.SynchronizeList));
            RenderToolbar();
        }
    

        /// <summary>
        /// The class keeps no fields or subscriptions, so there is nothing to release.
        /// </summary>
        public override void DisposePage()
        {
            
        }

        /// <summary>
        /// Each call builds a fresh StackLayout and replaces Content at the end, so calling it
        /// again (from OnAppearing or after an image delete) discards the old view instead of
        /// adding to it.
        /// </summary>
        public override void RenderPage()
        {
            var content = new StackLayout();
            // Five units of horizontal padding and none vertically.
            content.Padding = new Thickness(5.0, 0.0);
            // This attention label is always the first child; the empty-list check near the end
            // relies on that.
            content.Children.Add(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.SynchronizeAttention),
                                              true, true)
                {
                    TextColor = Stylesheet.HeaderLineColor
                });
            
            // Shared by the address loop and the relation loop. A customer whose name was already
            // appended in either section is not named again, so the first matching line carries
            // the "Customer: …" suffix and later lines for the same customer show only their own
            // text.
            List<Do.customer> customer_list = new List<Do.customer>();
            try
            {
                var addresss = RepositoryItem.Address.ObjectsToPushSync();
                if (addresss.Any())
                {
                    var frameHeader_Adresses = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.Addresses));
                    foreach (Do.address obj in addresss)
                    {
                        string obj_text = obj.full_name;
                        Do.customer customer_obj = RepositoryItem.Customer.FindByAddressId(obj);
                        // IndexOf returns -1 when the customer is not yet in the list, so this
                        // branch runs only on the first address that resolves to a given customer.
                        if (customer_obj != null && customer_list.IndexOf(customer_obj) <= -1)
                        {
                            customer_list.Add(customer_obj);
                            // For example, an address with full name "A" whose customer's address
                            // is "B" becomes "A\n<translated Customer>: B".
                            obj_text += "\n" + TranslationManager.GetTranslation(TranslationType.Customer) + ": " + customer_obj.address_id.full_name;
                        }
                        else if (customer_obj == null && (string.IsNullOrEmpty(obj.uid) && obj.id == 0))
                        {
                            // An address with no customer, no uid and an id of 0 is removed from
                            // the local database and gets no line. The continue inside the using
                            // still disposes the transaction after the commit.
                            using (ITableTransaction transaction = CommonSettings.DbRepository.BeginWrite())
                            {
                                CommonSettings.DbRepository.Remove(obj);
                                transaction.Commit();
                                continue;
                            }
                        }
                        // A repeated customer fails the first test above but still reaches this
                        // branch, so its line keeps a tap target without the suffix.
                        if (customer_obj != null)
                        {
                            // customer_obj is declared inside the loop body, so each lambda
                            // captures its own customer rather than the last one.
                            frameHeader_Adresses.AddLine(string.Empty, obj_text).GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => PushPage(new CustomerPage(customer_obj))) });
                        }
                        else
                        {
                            // An address without a customer gets a line without a tap target.
                            frameHeader_Adresses.AddLine(string.Empty, obj_text);
                        }
                    }
                    frameHeader_Adresses.ShowFrameContent();
                    content.Children.Add(frameHeader_Adresses);
                }

                // Same pattern as the addresses, but the customer is looked up through the
                // relation's parent address.
                var address_rels = RepositoryItem.AddressRel.ObjectsToPushSync();
                if (address_rels.Any())
                {
                    var frameHeader_Adresse_Relations = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.AddressesRelation));
                    foreach (Do.address_rel address_rel in address_rels)
                    {
                        string address_rel_text = address_rel.rel_type_helper;
                        Do.customer customer_obj = RepositoryItem.Customer.FindByAddressId(address_rel.parent_ref_id);
                        if (customer_obj != null && customer_list.IndexOf(customer_obj) <= -1)
                        {
                            customer_list.Add(customer_obj);
                            // The appended name is taken from the relation's sub address, not from
                            // the customer object.
                            address_rel_text += "\n" + TranslationManager.GetTranslation(TranslationType.Customer) + ": " +
                                                address_rel.sub_address_id.full_name;
                        }
                        else if (customer_obj == null && address_rel.parent_ref_id.name == null)
                        {
                            // A relation whose customer is missing and whose parent address has no
                            // name is deleted and skipped; the continue runs after the commit and
                            // the using disposes the transaction.
                            using (ITableTransaction transaction = CommonSettings.DbRepository.BeginWrite())
                            {
                                CommonSettings.DbRepository.Remove(address_rel);
                                transaction.Commit();
                                continue;
                            }
                        }

                        // As with addresses, relations without a customer still get a line, but it
                        // has no tap target.
                        var stackLayoutItem = frameHeader_Adresse_Relations.AddLine(string.Empty, address_rel_text);
                        // Relations that reached this point with no customer are left without a
                        // tap recognizer.
                        if (customer_obj != null)
                        {
                            stackLayoutItem.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => PushPage(new CustomerPage(customer_obj))) });
                        }
                    }
                    frameHeader_Adresse_Relations.ShowFrameContent();
                    content.Children.Add(frameHeader_Adresse_Relations);
                }

                // Contacts do not use customer_list, so a customer named above can appear again
                // here.
                var address_contacts = AddressContactRepository.ObjectsToPushSync();
                if (address_contacts.Any())
                {
                    var frameHeader_Adresse_Kontakts = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.AddressesContacts));
                    foreach (Do.address_contact address_contact in address_contacts)
                    {
                        Do.customer customer_obj = RepositoryItem.Customer.FindByAddressId(address_contact.address_id);
                        // Three outcomes: a contact with an address and a customer gets a tappable
                        // line; a contact whose customer has no address of its own is deleted; a
                        // contact with no customer is neither shown nor deleted. The frame is
                        // still added below when every contact was skipped.
                        if (customer_obj != null && address_contact.address_id != null)
                        {
                            // Line text is the address's full name, a line break, then the
                            // contact's data value.
                            frameHeader_Adresse_Kontakts
                                .AddLine(string.Empty,
                                         address_contact.address_id?.full_name + "\n" + address_contact.data)
                                .GestureRecognizers
                                .Add(new TapGestureRecognizer
                                    {
                                        Command = new Command(() => PushPage(new CustomerPage(customer_obj)))
                                    });
                        }
                        else if (customer_obj != null && customer_obj.address_id == null)
                        {
                            // No continue is needed here because nothing follows in the loop body.
                            using (ITableTransaction transaction = CommonSettings.DbRepository.BeginWrite())
                            {
                                CommonSettings.DbRepository.Remove(address_contact);
                                transaction.Commit();
                            }
                        } 
                    }
                    frameHeader_Adresse_Kontakts.ShowFrameContent();
                    content.Children.Add(frameHeader_Adresse_Kontakts);
                }


                var customers = RepositoryItem.Customer.ObjectsToPushSync();
                if (customers.Any())
                {
                    var frameHeader_Customers = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.Customers));
                    // The foreach variable is a fresh variable on each pass in C#, so each tap
                    // opens the customer of its own line.
                    foreach (Do.customer obj in customers)
                    {
                        frameHeader_Customers
                            .AddLine(string.Empty, obj.address_id.full_name)
                            .GestureRecognizers
                            .Add(new TapGestureRecognizer
                                {
                                    Command = new Command(() => PushPage(new CustomerPage(obj)))
                                });
                    }
                    frameHeader_Customers.ShowFrameContent();
                    content.Children.Add(frameHeader_Customers);
                }

                // The text is the customer's name and the mobile number of the case; a case
                // without a customer gives an empty first line.
                var c_incbidents = RepositoryItem.CIncident.ObjectsToPushSync();
                if (c_incbidents.Any())
                {
                    var frameHeader_Incident = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.Cases));
                    foreach (Do.c_incident cIncident in c_incbidents)
                    {
                        frameHeader_Incident
                            .AddLine(string.Empty,
                                     cIncident.customer_id?.full_name + "\n" + cIncident.sccmobil_number)
                            .GestureRecognizers
                            .Add(new TapGestureRecognizer
                                {
                                    Command = new Command(() => PushPage(new CIncidentPage(cIncident)))
                                });
                    }
                    frameHeader_Incident.ShowFrameContent();
                    content.Children.Add(frameHeader_Incident);
                }

                // Tapping a room opens the room page for the room's case, not for the single room.
                var osm_rooms = RepositoryItem.OsmRoom.ObjectsToPushSync();
                if (osm_rooms.Any())
                {
                    var frameHeader_OSM_Room = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.DeliveryConfiguratorRoom));
                    foreach (Do.osm_room osm_room in osm_rooms)
                    {
                        // A case without a customer leaves the customer's name empty.
                        frameHeader_OSM_Room
                            .AddLine(string.Empty,
                                     osm_room.name + " / " + osm_room.c_incident_id.number + " " + osm_room.c_incident_id.customer_id?.address_id.full_name)
                            .GestureRecognizers
                            .Add(new TapGestureRecognizer
                            {
                                Command = new Command(() => PushPage(new NewOsmRoomPage(osm_room.c_incident_id)))
                            });
                    }
                    frameHeader_OSM_Room.ShowFrameContent();
                    content.Children.Add(frameHeader_OSM_Room);
                }

                var time_flows = TimeFlowRepository.ObjectsToPushSync();
                if (time_flows.Any())
                {
                    // The header is a fixed literal and is not passed through TranslationManager.
                    var frameHeader_TimeFlow = new TELRIRIXHeaderControlFrame("A/M");
                    foreach (Do.time_flow time_flow in time_flows)
                    {
                        // A time flow tied to a case shows its number plus the case customer's
                        // name and number, and a tap opens that case. A time flow with no case
                        // shows only its date range, and a tap opens the general employee
                        // time-flow list.
                        if (time_flow.c_incident_id != null)
                        {
                            frameHeader_TimeFlow.AddLine(string.Empty, 
                                                         time_flow.number+"\n" + 
                                                         time_flow.c_incident_id.customer_id?.full_name + "\n" + 
                                                         time_flow.c_incident_id.customer_id?.number)
                                                .GestureRecognizers
                                                .Add(new TapGestureRecognizer
                                                {
                                                    Command = new Command(() => PushPage(new CIncidentPage(time_flow.c_incident_id)))
                                                });
                        }
                        else
                        {
                            var enddate = string.Empty;
                            // The end date is appended only when it falls on a later calendar day
                            // than the start. For example, a start at 09:00 and an end at 17:00 on
                            // the same day give only the start, while an end on the following day
                            // adds " - " with the weekday and date of the end.
                            if (time_flow.end_date != null 
                              && time_flow.end_date.Value.Date > time_flow.start_date.Date)
                            {
                                enddate = " - " + 
                                          HelperClass.GetDayOfDate(time_flow.end_date.Value) +
                                          time_flow.end_date.Value.ToDateFormat();
                            }

                            // The start's day text from GetDayOfDate is placed directly before the
                            // formatted start date, followed by the optional end part built above.
                            var startdate = $@"{HelperClass.GetDayOfDate(time_flow.start_date)}{time_flow.start_date.ToDateFormat()}{enddate}";

                            frameHeader_TimeFlow.AddLine(string.Empty,
                                                         startdate)
                                                .GestureRecognizers
                                                .Add(new TapGestureRecognizer
                                                {
                                                    Command = new Command(() => PushPage(new TimeFlowEmployeeListPage()))
                                                });
                        }
                    }
                    frameHeader_TimeFlow.ShowFrameContent();
                    content.Children.Add(frameHeader_TimeFlow);
                }

                // Only open orders are listed. Null-conditional access leaves the name or number
                // empty when the commission case or its customer is missing.
                var s_orders = SOrderRepository.ObjectsToPushSync(ClosedStateType.Open);
                if (s_orders.Any())
                {
                    var frame_s_order = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.SchedulingAssistant));
                    foreach (Do.s_order s_order in s_orders)
                    {
                        // The tap passes the order's commission case, so the detail shown is the
                        // case rather than the order itself.
                        frame_s_order
                            .AddLine(string.Empty,
                                     s_order.commission_c_incident_id?.customer_id?.full_name + "\n" + s_order.commission_c_incident_id?.number)
                            .GestureRecognizers
                            .Add(new TapGestureRecognizer
                            {
                                Command = new Command(() => PushPage(new CIncidentPage(s_order.commission_c_incident_id)))
                            });
                    }
                    frame_s_order.ShowFrameContent();
                    content.Children.Add(frame_s_order);
                }

                // Only open article bookings are listed; parent_id is a case, shown as customer
                // name and case number, and a tap opens that case.
                var article_bookings = RepositoryItem.ArticleBooking.ObjectsToPushSync(ClosedStateType.Open);
                if (article_bookings.Any())
                {
                    var frameHeader_ArticleBooking = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.ForConsumption));
                    foreach (Do.article_booking article_booking in article_bookings)
                    {
                        frameHeader_ArticleBooking
                            .AddLine(string.Empty,
                                     article_booking.parent_id?.customer_id?.full_name + "\n" + article_booking.parent_id?.number)
                            .GestureRecognizers
                            .Add(new TapGestureRecognizer
                            {
                                Command = new Command(() => PushPage(new CIncidentPage(article_booking.parent_id))) 
                            });
                    }
                    frameHeader_ArticleBooking.ShowFrameContent();
                    content.Children.Add(frameHeader_ArticleBooking);
                }

                var appointments = RepositoryItem.SchedulerAppointment.ObjectsToPushSync();
                if (appointments.Any())
                {
                    var frameHeader_SchedulerAppointments = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.CUSTOMERAPPOINTMENTS));
                    foreach (Do.scheduler_appointment scheduler_appointment in appointments)
                    {
                        // Reads the customer's name through the case, if both are present.
                        string text = scheduler_appointment.c_incident_id?.customer_id?.full_name;
                        // An appointment without a case shows its subject and description in place
                        // of the customer's name.
                        if (scheduler_appointment.c_incident_id == null)
                        {
                            text = scheduler_appointment.subject + "\n" + scheduler_appointment.description;
                        }
                        // The "von"/"bis" words are fixed and not translated, and the dates are
                        // rendered through their default string conversion. For example, "S\nD"
                        // plus "\nvon <start> bis <end>".
                        text += "\nvon " + scheduler_appointment.local_start_date + " bis " + scheduler_appointment.local_end_date;


                        // AddLine returns the line's layout, so the tap recognizer chosen below
                        // can be attached after the text is set.
                        var stackLayoutItem = frameHeader_SchedulerAppointments.AddLine(string.Empty, text);
                        // Tap targets are chosen in three ways: no case and id 0 opens the
                        // new-appointment page, no case and a non-zero id opens the scheduler
                        // appointment page, and a case opens the case page with this appointment
                        // passed along.
                        if (scheduler_appointment.c_incident_id == null)
                        {
                            if (scheduler_appointment.id == 0)
                            {
                                stackLayoutItem.GestureRecognizers
                                               .Add(new TapGestureRecognizer
                                               {
                                                    Command = new Command(() => PushPage(new NewAppointmentPage(scheduler_appointment)))
                                               });
                            }
                            else
                            {
                                stackLayoutItem.GestureRecognizers
                                               .Add(new TapGestureRecognizer
                                               {
                                                   Command = new Command(() => PushPage(new SchedulerAppPage(scheduler_appointment)))
                                               });
                            }
                        }
                        else
                        {
                            stackLayoutItem.GestureRecognizers
                                           .Add(new TapGestureRecognizer
                                               {
                                                   Command = new Command(() => PushPage(new CIncidentPage(scheduler_appointment.c_incident_id, scheduler_appointment)))
                                               });
                        }
                    }
                    frameHeader_SchedulerAppointments.ShowFrameContent();
                    content.Children.Add(frameHeader_SchedulerAppointments);
                }

                var task_appointments = RepositoryItem.SchedulerTask.ObjectsToPushSync();
                if (task_appointments.Any())
                {
                    var frame_header_tasks = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.TASKS));
                    foreach (Do.scheduler_task scheduler_task in task_appointments)
                    {
                        // For example, a task with subject "S" gives "<customer>\n<Tasks>:
                        // S\n<Status>: <status text>". An empty subject drops both the colon and
                        // the subject, and a task without a case or customer leaves the first line
                        // empty.
                        string text = scheduler_task.c_incident_id?.customer_id?.full_name + "\n" +
                            TranslationManager.GetTranslation(TranslationType.TASKS) +
                                        (!string.IsNullOrEmpty(scheduler_task.subject) ? ": " + scheduler_task.subject : string.Empty) + "\n" +
                                        TranslationManager.GetTranslation(TranslationType.Status) + ": " +
                                        Do.AppointmentValues.GetAppointmentStatus(scheduler_task.completion_status);

                        // The tap opens the task page for the task's case and customer, not for
                        // the single task.
                        frame_header_tasks.AddLine(string.Empty, text)
                                          .GestureRecognizers.Add(new TapGestureRecognizer
                                          {
                                              Command = new Command(() => PushPage(new SchedulerTaskPage(scheduler_task.c_incident_id, scheduler_task.customer_id))) 
                                          });
                    }
                    frame_header_tasks.ShowFrameContent();
                    content.Children.Add(frame_header_tasks);
                }

                // Only open stocktakes are listed, each shown as start date and stock name; a tap
                // opens the stocktake page for that stock and stocktake.
                var stocktakes = StocktakeRepository.ObjectsToPushSync(ClosedStateType.Open);
                if (stocktakes.Any())
                {
                    var frameHeader_Stocktake = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.Inventories));
                    foreach (Do.stocktake stocktake in stocktakes)
                    {
                        frameHeader_Stocktake.AddLine(string.Empty, stocktake.start_date.ToDateFormat() + " " + stocktake.stock_id?.name)
                                             .GestureRecognizers
                                             .Add(new TapGestureRecognizer
                                                {
                                                    Command = new Command(() => PushPage(new Stock.StocktakePage(stocktake.stock_id, stocktake)))
                                                });
                    }
                    frameHeader_Stocktake.ShowFrameContent();
                    content.Children.Add(frameHeader_Stocktake);
                }

                // Each configuration line shows the optional execution date and the case
                // customer's name; the case itself is read without a null check.
                var osms = OsmRepository.ObjectsToPushSync(true);
                if (osms.Any())
                {
                    var frameHeader_Osm = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.DeliveryConfigurator));
                    foreach (Do.osm osm in osms)
                    {
                        // The execution date is optional, and a case without a customer leaves the
                        // customer's name empty.
                        frameHeader_Osm.AddLine(string.Empty, osm.execution_date?.ToDateFormat() + " " + osm.c_incident_id.customer_id?.address_id.full_name)
                                             .GestureRecognizers
                                             .Add(new TapGestureRecognizer
                                             {
                                                 Command = new Command(() => PushPage(new OsmWithoutTimeFlowPage(osm.c_incident_id,osm)))
                                             });
                    }
                    frameHeader_Osm.ShowFrameContent();
                    content.Children.Add(frameHeader_Osm);
                }

                // The images frame is created in all cases but is added to the page only when
                // there are files to push.
                var frameHeader_Images = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.Images));
                
                // ToList is used so the result can be counted twice below without running the
                // query again.
                var file_objs_to_push = FileRepository.ObjectsToPushSync()
                                                      .ToList();
                if (file_objs_to_push.Count > 0)
                {
                     foreach (Do.file file_obj in file_objs_to_push)
                     {
                          // Every pending file gets a line with its name, even when it has no file
                          // reference.
                          var stackLayoutItem = frameHeader_Images.AddLine(
                               string.Empty,
                               file_obj.name);

                          // Files without a reference keep a line with no tap target, since the
                          // carousel needs the reference to open.
                          var item_ref = FileRefRepository.GetFileRefObject(file_obj);

                          if (item_ref != null)
                          {
                              stackLayoutItem.GestureRecognizers
                                             .Add(new TapGestureRecognizer
                                             {
                                                 Command = new Command(() =>
                                                 {
                                                     // Each tap builds a new carousel page for this
                                                     // file's reference.
                                                     var photoCarouselViewPage = new Utilities.PhotoCarouselViewPage(
                                                              item_ref);
                                                     PushPage(photoCarouselViewPage);

                                                     // The delete handler is attached after the carousel
                                                     // is pushed and runs when the carousel reports a
                                                     // delete. It removes the physical file under the
                                                     // document path first, then removes both the file
                                                     // record and its reference in one write transaction,
                                                     // then rebuilds this page so the deleted image drops
                                                     // out of the list.
                                                     photoCarouselViewPage.OnDelete = fileRefObj =>
                                                     {
                                                          var nativeFunctions = DependencyService.Get<INativeFunctions>();
                                                          nativeFunctions.DeleteFileFromDoc(
                                                               System.IO.Path.Combine(
                                                                    CommonSettings.TELRIRIXMobilDocPath,
                                                                    fileRefObj.file_id.filename),
                                                               true);

                                                          using (var transaction = CommonSettings.DbRepository
                                                                   .BeginWrite())
                                                          {
                                                              // Daten im Repository löschen
                                                              CommonSettings.DbRepository.Remove(fileRefObj.file_id);
                                                              // The file record and its reference are committed
                                                              // together, so the database does not keep one
                                                              // without the other after a successful commit.
                                                              CommonSettings.DbRepository.Remove(fileRefObj);
                                                              transaction.Commit();
                                                          }

                                                          // Rebuilds this page behind the carousel; the new
                                                          // content takes effect when the user returns to it.
                                                          RenderPage();
                                                     };
                                                 })
                                             });
                        }
                   }
               }

               // Repeats the count test so the frame is added only when the loop above produced
               // lines.
               if (file_objs_to_push.Count > 0)
               {
                    frameHeader_Images.ShowFrameContent();
                    content.Children.Add(frameHeader_Images);
               }

                // A count of one means only the attention label was added, so a "None" label is
                // shown. If an exception was thrown earlier, this step is skipped.
                if (content.Children.Count <= 1)
                {
                    content.Children.Add(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.None)));
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged; execution continues to the Content assignment, so
                // the page shows the frames built before the failure.
                SaveErrorJournal.SaveError(ex.Message + "\n\n" + ex.StackTrace);
            }

            // Runs after both success and failure, replacing any earlier content with the newly
            // built layout.
            Content = new ScrollView { Content = content };
        }

        /// <summary>
        /// The title is set directly on the page.
        /// </summary>
        public override void RenderTitle(string title)
        {
            Title = title;
        }

        /// <summary>
        /// This page adds no toolbar items.
        /// </summary>
        public override void RenderToolbar()
        {
        }

        /// <summary>
        /// Rebuilding on each appearance picks up records that were synced, edited or deleted on a
        /// pushed detail page before returning here.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            RenderPage();
        }
    }
}
