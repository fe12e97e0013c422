/*
 * Shows a form for creating or editing a scheduler_task whose parent is either a c_incident or a
 * customer. The constructor builds every input control and only then calls RenderTitle,
 * RenderToolbar and RenderPage, because those read the controls and the model fields. RenderPage
 * fills the controls from an existing task or from defaults, locks and shows the parent selector
 * that was given, and stacks everything in a scroll view. Saving checks the input, builds a task
 * from the controls and, inside one write transaction, either stores it as new or copies its
 * values onto the task passed in. Deleting asks for confirmation first; both actions then run
 * their callback and close the page.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Calnotor;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;

using DorveRio.Ui.Component;
using DorveRio.Ui.Component.Layout;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Extensions;

using DorveRio.Do;

namespace DorveRio.Ui.Pages.SchedulerPage
{
    /// <summary>
    /// The three model fields passed to the constructor decide which branch RenderPage,
    /// RenderToolbar and OnSaveButtonClicked take.
    /// </summary>
    public class NewSchedulerTaskPage : TELRIRIXContentPage
    {
        /// <summary>
        /// Selector for the parent c_incident; it is shown by default and hidden in RenderPage when
        /// only a customer was given.
        /// </summary>
        private TELRIRIXSelectListObjectLayout<c_incident> m_CIncident;
        /// <summary>
        /// Customer selector; it stays hidden unless RenderPage gets a customer and no c_incident,
        /// and its value is read only on save.
        /// </summary>
        private TELRIRIXSelectListObjectLayout<customer> m_Customer;
        private TELRIRIXEntryLayout m_Subject;
        private TELRIRIXDatePickerLayout m_StartDate;
        private TELRIRIXDatePickerLayout m_EndDate;
        private TELRIRIXEditorLayout m_Editor;
        private TELRIRIXSelectListObjectLayout<scheduler_resource> m_OwnerResource;
        private TELRIRIXStringPickerLayout m_Importance;

        /// <summary>
        /// Constructor arguments kept for the page's life: the c_incident or customer locks the
        /// matching selector, and a non-null scheduler_task switches the page into edit mode.
        /// </summary>
        private c_incident m_CIncidentObject;
        private customer m_CustomerObject;
        private scheduler_task m_SchedulerTaskObject;

        /// <summary>
        /// Optional callbacks for the opener: DoSaveStatus runs after the save commits,
        /// DoDeleteStatus after the delete is confirmed, each just before the page is popped.
        /// </summary>
        public Action DoSaveStatus;
        public Action DoDeleteStatus;

        /// <summary>
        /// cincidentObj may be null, and then customerObj names the parent; schedulerTaskObj is
        /// null for a new task.
        /// </summary>
        public NewSchedulerTaskPage(c_incident cincidentObj, customer customerObj = null, scheduler_task schedulerTaskObj = null) : base()
        {
            m_CIncidentObject = cincidentObj;
            m_CustomerObject = customerObj;
            m_SchedulerTaskObject = schedulerTaskObj;

            m_CIncident = new TELRIRIXSelectListObjectLayout<c_incident>(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.CIncident), DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Select), DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.NoSelection));
            m_CIncident.SetSelectListPageInfo(Repositories.RepositoryItem.CIncident, CIncidentTemplate.GetSelectableCIncidentTemplate, null);

            m_Customer = new TELRIRIXSelectListObjectLayout<customer>(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.CIncident), DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Select), DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.NoSelection));
            m_Customer.SetSelectListPageInfo(Repositories.RepositoryItem.Customer, CustomerTemplate.GetSelectableCustomerTemplate, null);
            // Starts hidden so a new page shows only the c_incident selector; RenderPage swaps
            // visibility when a customer is the parent.
            m_Customer.IsVisible = false;

            m_Subject = new TELRIRIXEntryLayout(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Subject), Xamarin.Forms.Keyboard.Text, "");

            m_StartDate = new TELRIRIXDatePickerLayout(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.BeginDate), string.Empty);
            m_EndDate = new TELRIRIXDatePickerLayout(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.DueDate), string.Empty);

            m_OwnerResource = new TELRIRIXSelectListObjectLayout<scheduler_resource>(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Resource), DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Select), DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Owner));
            m_OwnerResource.SetSelectListPageInfo(Repositories.RepositoryItem.SchedulerResource, SchedulerResourceTemplate.GetSchedulerResourceTemplate, null);

            m_Importance = new TELRIRIXStringPickerLayout(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Importance), DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Select));
            // Preselects the translated Normal label, then adds one entry per
            // SchedulerTaskImportanceType value; on save the chosen text is turned back into the
            // enum by the same helper class, so the labels must map back.
            m_Importance.SetText(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Normal));
            foreach (SchedulerTaskImportanceType importance in Calnotor.Common.Enums.Enumerate<SchedulerTaskImportanceType>())
            {
                m_Importance.AddText(Ui.Utilities.HelpClass.HelperClass.GetStringSchedulerTaskImportanceType(importance));
            }

            m_Editor = new TELRIRIXEditorLayout(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Description), 250);

            // Runs last because RenderPage and RenderToolbar read the controls and model fields
            // set above.
            RenderTitle(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Task));
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {

        }

        public override void RenderPage()
        {
            if (m_SchedulerTaskObject != null)
            {
                m_Subject.SetTextValue(m_SchedulerTaskObject.subject);
                // The nullable dates are cast to DateTimeOffset, so an edited task must have both
                // start_date and due_date set; only the date part is shown.
                m_StartDate.SetDatePickerText(((DateTimeOffset)m_SchedulerTaskObject.start_date).Date);
                m_EndDate.SetDatePickerText(((DateTimeOffset)m_SchedulerTaskObject.due_date).Date);
                m_Importance.SetText(Ui.Utilities.HelpClass.HelperClass.GetStringSchedulerTaskImportanceType(m_SchedulerTaskObject.importance));
                // Uses the related resource's name as the display text, so
                // owner_scheduler_resource_id must be set on an edited task.
                m_OwnerResource.SetSelectedObject(m_SchedulerTaskObject.owner_scheduler_resource_id, m_SchedulerTaskObject.owner_scheduler_resource_id.name);
                m_Editor.SetEditorText(m_SchedulerTaskObject.description);
            }
            else
            {
                // New task: the owner defaults to the resource found for the logged-in user's
                // address, when there is one; otherwise the owner stays unselected.
                if (Common.DeviceConfig.LastLoggedUser.address_id != null)
                {
                    var resource = Repositories.RepositoryItem.SchedulerResource.GetResourceFromAddress(Common.DeviceConfig.LastLoggedUser.address_id);
                    if (resource != null)
                    {
                        m_OwnerResource.SetSelectedObject(resource, resource.name);
                    }
                }
                m_Importance.SetText(Ui.Utilities.HelpClass.HelperClass.GetStringSchedulerTaskImportanceType(SchedulerTaskImportanceType.Normal));
            }

            // A given c_incident wins over a customer; its selector shows the full_name of the
            // c_incident's customer.
            if (m_CIncidentObject != null)
            {
                m_CIncident.SetSelectedObject(m_CIncidentObject, m_CIncidentObject.customer_id.full_name);
                m_CIncident.SetToUnEnabled(false, false);
            }
            else if (m_CustomerObject != null)
            {
                m_Customer.SetSelectedObject(m_CustomerObject, m_CustomerObject.full_name);
                m_Customer.SetToUnEnabled(false, false);
                m_Customer.IsVisible = true;
                m_CIncident.IsVisible = false;
            }

            // Both selectors are always added, and IsVisible alone decides which one is seen; the
            // ScrollView wraps the stack so that the whole form can scroll.
            Xamarin.Forms.StackLayout stackLayout = new Xamarin.Forms.StackLayout { Padding = new Xamarin.Forms.Thickness(0), Spacing = 0 };
            stackLayout.Children.Add(m_CIncident);
            stackLayout.Children.Add(m_Customer);
            stackLayout.Children.Add(m_Subject);
            stackLayout.Children.Add(m_StartDate);
            stackLayout.Children.Add(m_EndDate);
            stackLayout.Children.Add(m_Importance);
            stackLayout.Children.Add(m_OwnerResource);
            stackLayout.Children.Add(m_Editor);

            Content = new Xamarin.Forms.ScrollView { Content = stackLayout };
        }

        public override void RenderToolbar()
        {
            // Remove appears only for a passed task whose id is 0, the same condition that guards
            // the removal in OnDeleteButtonClicked.
            if (m_SchedulerTaskObject != null && m_SchedulerTaskObject.id == 0)
            {
                ToolbarItems.Add(new Xamarin.Forms.ToolbarItem(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Remove), "control_deletebasket.png", OnDeleteButtonClicked, Xamarin.Forms.ToolbarItemOrder.Primary, 0));
            }
            // Save takes priority 0 for a new task and 1 when a passed task may put Remove ahead
            // of it.
            ToolbarItems.Add(new Xamarin.Forms.ToolbarItem(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Save), "control_save.png", OnSaveButtonClicked, Xamarin.Forms.ToolbarItemOrder.Primary, m_SchedulerTaskObject == null ? 0 : 1));
        }

        private void OnSaveButtonClicked()
        {
            // Either selector satisfies the parent check; the error text names the c_incident in
            // both cases.
            var cincidentObj = m_CIncident.GetSelectedObject();
            var customerObj = m_Customer.GetSelectedObject();
            if (cincidentObj == null && customerObj == null)
            {
                DisplayAlert(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Error), DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.MissingInput) + DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.CIncident), DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Back));
                return;
            }

            // Trimming makes a subject of only spaces count as empty, and the trimmed text is what
            // gets stored.
            string subject = m_Subject.GetTextValue().Trim();
            if (string.IsNullOrEmpty(subject))
            {
                DisplayAlert(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Error), DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.MissingInput) + DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Subject), DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Back));
                return;
            }
            var importance = Ui.Utilities.HelpClass.HelperClass.GetSchedulerTaskImportanceType(m_Importance.GetSelectedText());
            // The owner is not checked; whatever the selector returns is stored.
            var schedulerResource = m_OwnerResource.GetSelectedObject();
            // Customer precedence: the customer passed to the constructor wins, then the selected
            // c_incident's customer_id, and only when no c_incident is selected the customer
            // selector's value. Example: opened with only a c_incident, customer is
            // cincidentObj.customer_id and ref_table becomes "c_incident".
            var customer = m_CustomerObject == null ? (cincidentObj != null ? cincidentObj.customer_id : customerObj) : m_CustomerObject;

            // A fresh task with id 0 and NotStarted status; importance is stored as the enum's
            // ToString text in importance_helper.
            scheduler_task tmpTask = new scheduler_task
            {
                id = 0,
                c_incident_id = cincidentObj,
                customer_id = customer,
                ref_table = m_CustomerObject == null ? "c_incident" : "customer",
                completion_status = SchedulerCompletionStatusType.NotStarted,
                start_date = (DateTimeOffset?)m_StartDate.GetSelectedDate(),
                due_date = (DateTimeOffset?)m_EndDate.GetSelectedDate(),
                importance_helper = importance.ToString(),
                subject = subject,
                description = m_Editor.GetEditorText(),
                owner_scheduler_resource_id = schedulerResource
            };

            // Both branches run inside one write transaction, which is committed below.
            using (var trans = Common.CommonSettings.DbRepository.BeginWrite())
            {
                // New task: tmpTask itself is saved.
                if (m_SchedulerTaskObject == null)
                {
                    Common.CommonSettings.DbRepository.SaveObj<scheduler_task>(tmpTask);
                }
                else
                {
                    // Edit: the values are copied field by field onto the passed object instead of
                    // saving tmpTask, so the caller's instance shows the change; completion_status
                    // is not copied, so an edited task keeps its current status.
                    m_SchedulerTaskObject.id = 0;
                    m_SchedulerTaskObject.c_incident_id = tmpTask.c_incident_id;
                    m_SchedulerTaskObject.customer_id = tmpTask.customer_id;
                    m_SchedulerTaskObject.ref_table = tmpTask.ref_table;
                    m_SchedulerTaskObject.start_date = tmpTask.start_date;
                    m_SchedulerTaskObject.due_date = tmpTask.due_date;
                    m_SchedulerTaskObject.importance_helper = tmpTask.importance_helper;
                    m_SchedulerTaskObject.subject = tmpTask.subject;
                    m_SchedulerTaskObject.description = tmpTask.description;
                    m_SchedulerTaskObject.owner_scheduler_resource_id = tmpTask.owner_scheduler_resource_id;
                }
                trans.Commit();
            }

            // Runs only after the commit; the page then closes.
            DoSaveStatus?.Invoke();
            PopPage();
        }

        /// <summary>
        /// An async void handler, so the toolbar action returns at once while the dialog waits for
        /// the user's answer.
        /// </summary>
        private async void OnDeleteButtonClicked()
        {
            // The two-button DisplayAlert resolves to true only when Yes is chosen.
            var confirm = await DisplayAlert(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Remove), DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.ConfirmDelete), DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Yes), DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Cancel));
            if (confirm)
            {
                // If there is no passed task with id 0, nothing is removed, but a confirmed delete
                // still fires DoDeleteStatus and closes the page.
                if (m_SchedulerTaskObject != null && m_SchedulerTaskObject.id == 0)
                {
                    using (var trans = Common.CommonSettings.DbRepository.BeginWrite())
                    {
                        Common.CommonSettings.DbRepository.Remove(m_SchedulerTaskObject);
                        trans.Commit();
                    }
                }

                DoDeleteStatus?.Invoke();
                PopPage();
            }
        }
    }
}
