/*
 * Runs a Xamarin.Forms page that creates a new scheduler appointment or edits a passed one, with
 * selectors for category, service case, customer and resource, text fields, date and time pickers
 * and all-day and private flags. The constructor builds every control, presets the case or
 * customer selector from its arguments, then calls RenderTitle, RenderToolbar and RenderPage, so
 * all controls exist before RenderPage fills and lays them out. RenderPage either loads the passed
 * appointment's values or proposes a rounded start time and an end time derived by OnTimeChanged.
 * OnSaveButtonClicked validates the form, builds an appointment inside a write transaction, and
 * reports the start date through DoSaveStatus. OnDeleteButtonClicked asks for confirmation, may
 * remove the appointment, and reports the outcome through DoDeleteStatus.
 */
using System;
using DorveRio.Ui.Extensions;
using Xamarin.Forms;
using DorveRio.Ui.Component;
using Calnotor.ERP.Shared;
using DorveRio.BaseObjects.Translation;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Common;
using System.Reflection;
using Calnotor.TableObjects;
using DorveRio.Ui.Layout.Template;
using Calnotor.Common;
using Plugin.Media.Abstractions;
using Plugin.Media;

namespace DorveRio.Ui.Pages.SchedulerPage
{
    public class NewAppointmentPage : TELRIRIXContentPage
    {
        TELRIRIXSelectListObjectLayout<scheduler_category> m_SchedulerCategory;
        TELRIRIXSelectListObjectLayout<scheduler_resource> m_Resource;
        TELRIRIXSelectListObjectLayout<c_incident> m_CIncident;
        TELRIRIXSelectListObjectLayout<customer> m_Customer;
        /// <summary>
        /// Null when the page creates a new appointment; when set, RenderPage loads its values and
        /// saving writes the form back onto this same object instead of storing a new one.
        /// </summary>
        scheduler_appointment m_AppointmentObject;
        /// <summary>
        /// Customer passed to the constructor; on save it takes precedence over any other customer
        /// source.
        /// </summary>
        customer m_CustomerObject;
        TELRIRIXEntryLayout m_Subject;
        TELRIRIXEntryLayout m_City;
        TELRIRIXDatePickerLayout m_StartDate;
        TELRIRIXTimePickerLayout m_StartTime;
        TELRIRIXDatePickerLayout m_EndDate;
        TELRIRIXTimePickerLayout m_EndTime;
        TELRIRIXCheckBoxLayout m_IsAllDay;
        TELRIRIXCheckBoxLayout m_IsPrivate;
        TELRIRIXEditorLayout m_Editor;

        /// <summary>
        /// Called after a successful save with the date part of the saved start, before the page is
        /// popped.
        /// </summary>
        public Action<DateTime> DoSaveStatus;
        /// <summary>
        /// Called after a confirmed delete with true only if the appointment was removed; never
        /// called when the user cancels.
        /// </summary>
        public Action<Boolean> DoDeleteStatus;

        public NewAppointmentPage(scheduler_appointment appointmentObj = null,
            c_incident cincidentObj = null,
            customer customerObj = null)
        {
            // Both references are kept because RenderPage, RenderToolbar and save all branch on
            // whether an appointment or customer was passed.
            m_AppointmentObject = appointmentObj;
            m_CustomerObject = customerObj;
            m_SchedulerCategory = new TELRIRIXSelectListObjectLayout<scheduler_category>(TranslationManager.GetTranslation(TranslationType.Category),
                                                                                                 TranslationManager.GetTranslation(TranslationType.Missing),
                                                                                                 TranslationManager.GetTranslation(TranslationType.Category), true);
            m_SchedulerCategory.SetSelectListPageInfo(RepositoryItem.SchedulerCategory, SchedulerCategoryTemplate.GetTemplate(), null, null);

            m_CIncident = new TELRIRIXSelectListObjectLayout<c_incident>(TranslationManager.GetTranslation(TranslationType.CIncidentId),
                                                                           TranslationManager.GetTranslation(TranslationType.Missing),
                                                                           TranslationManager.GetTranslation(TranslationType.Reference), true);
            m_CIncident.SetSelectListPageInfo(RepositoryItem.CIncident, CIncidentTemplate.GetSelectableCIncidentTemplate, null, null);

            // Reuses the service-case label and reference texts; the customer selector starts
            // hidden and replaces the case selector only in the customer-only cases below.
            m_Customer = new TELRIRIXSelectListObjectLayout<customer>(TranslationManager.GetTranslation(TranslationType.CIncidentId),
                                                                           TranslationManager.GetTranslation(TranslationType.Missing),
                                                                           TranslationManager.GetTranslation(TranslationType.Reference), true);
            m_Customer.SetSelectListPageInfo(RepositoryItem.Customer, CustomerTemplate.GetSelectableCustomerTemplate, null, null);
            m_Customer.IsVisible = false;

            // Precedence of the optional arguments is appointment, then service case, then
            // customer; a later argument is ignored once an earlier one is non-null.
            if (appointmentObj != null)
            {
                if (appointmentObj.c_incident_id != null)
                {
                    // The display text is the case's customer name, so the case must carry a
                    // customer; the selector is then passed false through SetToUnEnabled, the
                    // value ShowEnableTime uses for time pickers when all-day is checked.
                    m_CIncident.SetSelectedObject(appointmentObj.c_incident_id, appointmentObj.c_incident_id.customer_id.full_name);
                    m_CIncident.SetToUnEnabled(false);
                }
                else if (appointmentObj.customer_id != null)
                {
                    // An appointment without a case but with a customer swaps the visible
                    // selector: the customer selector is shown and the case selector hidden.
                    m_Customer.SetSelectedObject(appointmentObj.customer_id, appointmentObj.customer_id.full_name);
                    m_Customer.SetToUnEnabled(false);
                    m_Customer.IsVisible = true;
                    m_CIncident.IsVisible = false;
                }
            }
            else if (cincidentObj != null)
            {
                m_CIncident.SetSelectedObject(cincidentObj, cincidentObj.customer_id.full_name);
                m_CIncident.SetToUnEnabled(false);
            }
            else if (customerObj != null)
            {
                m_Customer.SetSelectedObject(customerObj, customerObj.full_name);
                m_Customer.SetToUnEnabled(false);
                m_Customer.IsVisible = true;
                m_CIncident.IsVisible = false;
            }

            m_Subject = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Subject),
                                           Keyboard.Text, "", "");
            m_City = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Location),
                                           Keyboard.Text, "", "");
            m_StartDate = new TELRIRIXDatePickerLayout(TranslationManager.GetTranslation(TranslationType.StartDate),
                                                  string.Empty, true);
            m_EndDate = new TELRIRIXDatePickerLayout(TranslationManager.GetTranslation(TranslationType.EndDate),
                                                string.Empty, true);
            m_IsAllDay = new TELRIRIXCheckBoxLayout(TranslationManager.GetTranslation(TranslationType.IsAllDay));
            // Tapping the all-day box re-evaluates whether the time pickers are usable; the
            // handler only runs after construction, when both time pickers already exist.
            m_IsAllDay.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => {
                    ShowEnableTime();
                })
            });
            m_IsPrivate = new TELRIRIXCheckBoxLayout(TranslationManager.GetTranslation(TranslationType.IsPrivate));
            m_StartTime = new TELRIRIXTimePickerLayout(TranslationManager.GetTranslation(TranslationType.StartTime),
                                                  string.Empty, true);
            // Only the start picker gets this callback, so changing the start can push the end
            // time forward, but changing the end never moves the start.
            m_StartTime.OnRightLabelChanged = OnTimeChanged;
            m_EndTime = new TELRIRIXTimePickerLayout(TranslationManager.GetTranslation(TranslationType.EndTime),
                                                string.Empty, true);
            m_Resource = new TELRIRIXSelectListObjectLayout<scheduler_resource>(TranslationManager.GetTranslation(TranslationType.AssignedTo),
                                                                           TranslationManager.GetTranslation(TranslationType.Missing),
                                                                           TranslationManager.GetTranslation(TranslationType.Assigned), true);
            m_Resource.SetSelectListPageInfo(RepositoryItem.SchedulerResource, SchedulerResourceTemplate.GetSchedulerResourceTemplate, null, null);

            // The 250 is passed to the description editor layout as given.
            m_Editor = new TELRIRIXEditorLayout(TranslationManager.GetTranslation(TranslationType.Description), 250);

            RenderTitle(TranslationManager.GetTranslation(TranslationType.NewAppointment));
            RenderToolbar();
            RenderPage();
        }

        /// <summary>
        /// Drops references to controls and the appointment; calling RenderPage or saving
        /// afterwards would dereference these null fields.
        /// </summary>
        public override void DisposePage()
        {
            m_Resource = null;
            m_CIncident = null;
            m_AppointmentObject = null;
            m_Subject = null;
            m_City = null;
            m_StartDate = null;
            m_StartTime = null;
            m_EndDate = null;
            m_EndTime = null;
            m_IsAllDay = null;
            m_Editor = null;
        }

        public override void RenderPage()
        {
            // For an existing appointment the case or customer selection is set again here,
            // repeating the constructor's setup with the same values.
            if(m_AppointmentObject != null)
            {
                if (m_AppointmentObject.scheduler_category_id != null)
                {
                    m_SchedulerCategory.SetSelectedObject(m_AppointmentObject.scheduler_category_id, m_AppointmentObject.scheduler_category_id.name);
                }

                if (m_AppointmentObject.c_incident_id != null)
                {
                    m_CIncident.SetSelectedObject(m_AppointmentObject.c_incident_id, m_AppointmentObject.c_incident_id.customer_id.full_name);
                }
                else if (m_AppointmentObject.customer_id != null)
                {
                    m_Customer.SetSelectedObject(m_AppointmentObject.customer_id, m_AppointmentObject.customer_id.full_name);
                }

                m_Subject.SetTextValue(m_AppointmentObject.subject);
                m_City.SetTextValue(m_AppointmentObject.location);
                // Stored dates are read through their DateTime part and converted to local time
                // before filling the pickers, so the picker shows the device's local date and
                // clock time.
                m_StartDate.SetDatePickerText(m_AppointmentObject.start_date.DateTime.ToLocalTime());
                m_StartTime.SetTimePickerText(m_AppointmentObject.start_date.DateTime.ToLocalTime().TimeOfDay);
                m_EndDate.SetDatePickerText(m_AppointmentObject.end_date.DateTime.ToLocalTime());
                m_EndTime.SetTimePickerText(m_AppointmentObject.end_date.DateTime.ToLocalTime().TimeOfDay);
                m_IsAllDay.SetCheckedValue(m_AppointmentObject.is_all_day);
                m_IsPrivate.SetCheckedValue(m_AppointmentObject.is_private);
                m_Editor.SetEditorText(m_AppointmentObject.description);
                // Must follow SetCheckedValue so the time pickers match the loaded all-day flag.
                ShowEnableTime();

                // resource_ids is a comma-wrapped list such as ",5,"; only the first id is shown,
                // and a null lookup result leaves the selector with a null name.
                IdCommaTextList resourceList = new IdCommaTextList(m_AppointmentObject.resource_ids);
                if(resourceList.GetItems().Count > 0)
                {
                    scheduler_resource selectedResource = RepositoryItem.SchedulerResource.GetResourcesFromId(resourceList.GetItems()[0]);
                    m_Resource.SetSelectedObject(selectedResource, selectedResource?.name);
                }
            } else
            {
                // New appointment: preselect the resource linked to the last logged-in user's
                // address, if both exist.
                m_SchedulerCategory.SetRightLabelText(TranslationManager.GetTranslation(TranslationType.Missing));

                if (DeviceConfig.LastLoggedUser.address_id != null)
                {
                    scheduler_resource schedulerResource = RepositoryItem.SchedulerResource.GetResourceFromAddress(DeviceConfig.LastLoggedUser.address_id);
                    if (schedulerResource != null)
                    {
                        m_Resource.SetSelectedObject(schedulerResource, schedulerResource.name);
                    }
                }

                // Proposes a start on the next half hour with at least a quarter hour of lead:
                // 14:50 gives 15:30, 14:20 gives 15:00, and 14:05 gives 14:30; at 23:50 the modulo
                // wraps the hour to 00:30.
                TimeSpan now = DateTime.Now.ToLocalTime().TimeOfDay;
                if (now.Minutes > 45)
                {
                    m_StartTime.SetTimePickerText(new TimeSpan((now.Hours + 1) % 24, 30, 0));
                }
                else if (now.Minutes > 15)
                {
                    m_StartTime.SetTimePickerText(new TimeSpan((now.Hours + 1) % 24, 00, 0));
                } else
                {       
                    m_StartTime.SetTimePickerText(new TimeSpan(now.Hours, 30, 0));
                }

                // Called by hand because setting the picker text here is not relied on to fire
                // OnRightLabelChanged; it derives the end time from the proposed start.
                OnTimeChanged(m_StartTime, m_StartTime.GetSelectedTimeSpan());
            }

            // Fields appear in this fixed top-to-bottom order; the hidden one of the case and
            // customer selectors still occupies its slot.
            StackLayout semanticContentStackLayout = new StackLayout
            {
                Children = {
                    m_SchedulerCategory,
                    m_CIncident,
                    m_Customer,
                    m_Subject,
                    m_City,
                    m_StartDate,
                    m_EndDate,
                    m_IsAllDay,
                    m_IsPrivate,
                    m_StartTime,
                    m_EndTime,
                    m_Resource,
                    m_Editor
                }
            };

            // Wrapping the stack in a ScrollView keeps the lower fields reachable on small
            // screens.
            Content = new ScrollView { Content = semanticContentStackLayout };
        }

        public override void RenderToolbar()
        {
            // The delete item is added only for a passed appointment whose id is zero; the save
            // item's last argument is then 1 instead of 0.
            if(m_AppointmentObject != null && m_AppointmentObject.id == 0)
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Delete), "control_deletebasket.png", OnDeleteButtonClicked, ToolbarItemOrder.Primary, 0));
            ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Save), "control_save.png", OnSaveButtonClicked, ToolbarItemOrder.Primary, m_AppointmentObject == null ? 0 : 1));
        }

        public override void RenderTitle(String title)
        {
            Title = title;
        }

        /// <summary>
        /// Checked all-day passes false to both time pickers, unchecked passes true; it reads only
        /// the checkbox, so it can be called at any time after construction.
        /// </summary>
        void ShowEnableTime()
        {
            if (m_IsAllDay.IsChecked)
            {
                m_StartTime.SetToUnEnabled(false);
                m_EndTime.SetToUnEnabled(false);
            } else
            {
                m_StartTime.SetToUnEnabled(true);
                m_EndTime.SetToUnEnabled(true);
            }
        }

        /// <summary>
        /// Keeps the end at least roughly 45 minutes after the start: when the end is earlier than
        /// start plus 45 minutes it is snapped with the same rounding as the default start, for
        /// example start 10:50 gives end 11:30, 10:20 gives 11:00, and 10:10 gives 10:30.
        /// </summary>
        void OnTimeChanged(object sender, TimeSpan newTime)
        {
            // The cast throws if a non-time-picker sender is passed; events from any picker other
            // than the start picker are ignored.
            if((TELRIRIXTimePickerLayout)sender == m_StartTime)
            {
                if(m_EndTime.GetSelectedTimeSpan() < newTime.Add(new TimeSpan(0 /*hours*/, 45, 0 /*seconds*/)))
                {
                    if (newTime.Minutes > 45)
                    {
                        m_EndTime.SetTimePickerText(new TimeSpan((newTime.Hours + 1) % 24, 30, 0));
                    }
                    else if (newTime.Minutes > 15)
                    {
                        m_EndTime.SetTimePickerText(new TimeSpan((newTime.Hours + 1) % 24, 00, 0));
                    }
                    else
                    {
                        m_EndTime.SetTimePickerText(new TimeSpan(newTime.Hours, 30, 0));
                    }
                }
            }
        }

        void OnSaveButtonClicked()
        {
            // Validation runs in order subject, time range, resource, and stops at the first
            // failure with an alert, leaving the page open.
            c_incident c_incident = m_CIncident.GetSelectedObject();
            string subject = m_Subject.GetTextValue().Trim();

            if (string.IsNullOrEmpty(subject))
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), TranslationManager.GetTranslation(TranslationType.MissingField) + TranslationManager.GetTranslation(TranslationType.Subject), TranslationManager.GetTranslation(TranslationType.Ok));
                return;
            }

            // Time order is compared only within the day, ignoring the chosen dates, and only when
            // the appointment is not all-day.
            if(!m_IsAllDay.IsChecked)
            {
                // Start Time Check
                if(m_StartTime.GetSelectedTimeSpan() > m_EndTime.GetSelectedTimeSpan())
                {
                    DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), TranslationManager.GetTranslation(TranslationType.StartTimeBiggerEndTime), TranslationManager.GetTranslation(TranslationType.Ok));
                    return;
                }
            }
          
            scheduler_resource resource = m_Resource.GetSelectedObject();
            if (resource == null)
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), TranslationManager.GetTranslation(TranslationType.MissingField) + TranslationManager.GetTranslation(TranslationType.AssignedTo), TranslationManager.GetTranslation(TranslationType.Ok));
                return;
            }
            // Formats the resource id for the XML form; resource_ids below stores the same id
            // wrapped in commas, the shape RenderPage later parses.
            string resourceId = string.Format("{0}", resource?.id);
            // An explicitly passed customer takes precedence over the customer of the selected
            // service case, then the customer shown in the selector.
            customer appointmentCustomer = m_CustomerObject != null ? m_CustomerObject : (c_incident?.customer_id ?? m_Customer.GetSelectedObject());

            // The new object starts with picker dates only, Free availability and id 0; the timed
            // case below overwrites start, end and availability.
            scheduler_appointment schedulerAppointmentObj = new scheduler_appointment
            {
                id = 0,
                appointment_type = SchedulerAppointmentType.OneTimeEvent,
                scheduler_category_id = m_SchedulerCategory.GetSelectedObject(),
                c_incident_id = c_incident,
                customer_id = appointmentCustomer,
                completion_status = SchedulerCompletionStatusType.Scheduled,
                availability_status = SchedulerAvailabilityStatusType.Free,
                start_date = m_StartDate.GetSelectedDate(),
                end_date = m_EndDate.GetSelectedDate(),
                is_all_day = m_IsAllDay.IsChecked,
                subject = subject,
                location = m_City.GetTextValue(),
                description = m_Editor.GetEditorText(),
                is_private = m_IsPrivate.IsChecked,
                resource_ids = $",{resource?.id},",
                resource_ids_xml = "<ResourceIds>\r\n" + "<ResourceId Type=\"System.Int64\" Value=\"" + resourceId + "\" />\r\n" + "</ResourceIds>",
                original_start_date = m_StartDate.GetSelectedDate(),
                original_end_date = m_EndDate.GetSelectedDate()
            };

            // Combines each picker's date with its clock time, seconds zeroed; the end time comes
            // from a value in seconds, so 37800 becomes 10:30.
            if(!m_IsAllDay.IsChecked)
            {
                TimeSpan startTime = m_StartTime.GetSelectedTimeSpan();
                schedulerAppointmentObj.start_date = new DateTime(m_StartDate.GetSelectedDate().Year,
                                                 m_StartDate.GetSelectedDate().Month,
                                                 m_StartDate.GetSelectedDate().Day,
                                                 startTime.Hours,
                                                 startTime.Minutes, 0);

                TimeSpan endTime = TimeSpan.FromSeconds(m_EndTime.GetSelectedTime());
                schedulerAppointmentObj.end_date = new DateTime(m_EndDate.GetSelectedDate().Year,
                                                   m_EndDate.GetSelectedDate().Month,
                                                   m_EndDate.GetSelectedDate().Day,
                                                   endTime.Hours, endTime.Minutes, 0);


                // Timed appointments are marked Busy, while all-day ones keep Free from the
                // initializer.
                schedulerAppointmentObj.availability_status = SchedulerAvailabilityStatusType.Busy;
            }

            // Every database write for the save happens inside this transaction and takes effect
            // only with the Commit at its end.
            using (ITableTransaction transaction = CommonSettings.DbRepository.BeginWrite())
            {
                if (m_AppointmentObject == null)
                {
                    CommonSettings.DbRepository.SaveObj(schedulerAppointmentObj);
                } else
                {
                    // Editing copies the form onto the passed object instead of saving the new
                    // one; appointment_type and completion_status are not copied, and the original
                    // dates are reset to the new start and end.
                    m_AppointmentObject.id = 0;
                    m_AppointmentObject.scheduler_category_id = schedulerAppointmentObj.scheduler_category_id;
                    m_AppointmentObject.c_incident_id = schedulerAppointmentObj.c_incident_id;
                    m_AppointmentObject.customer_id = schedulerAppointmentObj.customer_id;
                    m_AppointmentObject.availability_status = schedulerAppointmentObj.availability_status;
                    m_AppointmentObject.start_date = schedulerAppointmentObj.start_date;
                    m_AppointmentObject.end_date = schedulerAppointmentObj.end_date;
                    m_AppointmentObject.is_all_day = schedulerAppointmentObj.is_all_day;
                    m_AppointmentObject.subject = schedulerAppointmentObj.subject;
                    m_AppointmentObject.location = schedulerAppointmentObj.location;
                    m_AppointmentObject.description = schedulerAppointmentObj.description;
                    m_AppointmentObject.is_private = schedulerAppointmentObj.is_private;
                    m_AppointmentObject.resource_ids = schedulerAppointmentObj.resource_ids;
                    m_AppointmentObject.resource_ids_xml = schedulerAppointmentObj.resource_ids_xml;
                    m_AppointmentObject.original_start_date = schedulerAppointmentObj.start_date;
                    m_AppointmentObject.original_end_date = schedulerAppointmentObj.end_date;
                }

                transaction.Commit();
            }

            // Reported from the freshly built object, which holds the same start as the copied
            // values in both branches.
            DoSaveStatus?.Invoke(schedulerAppointmentObj.start_date.Date);
            PopPage();
        }

        /// <summary>
        /// The confirmation dialog is awaited, so everything after it runs only once the user
        /// answers; cancelling leaves the page open and fires no callback.
        /// </summary>
        async void OnDeleteButtonClicked()
        {
            Boolean result = await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Delete),
                                                TranslationManager.GetTranslation(TranslationType.AskDeleteAppointmentQuestion),
                                TranslationManager.GetTranslation(TranslationType.Accept),
                                TranslationManager.GetTranslation(TranslationType.Cancel));

            if (result)
            {
                Boolean d_out = false;
                if(m_AppointmentObject != null)
                {
                    // Removal happens only for an id of zero, the same condition under which
                    // RenderToolbar adds the delete item; otherwise d_out stays false.
                    if (m_AppointmentObject.id == 0)
                    {
                        using (ITableTransaction transaction = CommonSettings.DbRepository.BeginWrite())
                        {
                            CommonSettings.DbRepository.Remove(m_AppointmentObject);
                            transaction.Commit();
                            d_out = true;
                        }
                    }
                }

                // Confirmed deletes always notify the caller and close the page, whether or not
                // anything was removed.
                DoDeleteStatus?.Invoke(d_out);
                PopPage();
            }
        }
    }
}
