/*
 * Shows one scheduler appointment as a scrolling stack of titled frames and lets a user with the
 * scheduler permission change its category or switch its status between Booked and NotStarted. The
 * constructor stores the appointment, then sets the title, builds the toolbar and renders the
 * content, in that order, because the toolbar and the content both read the stored appointment.
 * Each of the three writes (category, book, unbook) changes the appointment and calls SaveObj
 * inside one repository write transaction, then commits. A category change re-renders this page in
 * place, while a status change hides the detail page through the shared master-detail page.
 */
using System;
using System.Linq;

using Calnotor;
using Calnotor.TableObjects;
using Calnotor.ERP.Shared;

using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Utilities;

using DorveRio.Do;
using DorveRio.Repositories;

namespace DorveRio.Ui.Pages.SchedulerPage
{
    /// <summary>
    /// Read-only view of one appointment, where the category can be changed and the appointment
    /// booked or unbooked if the user has the scheduler permission.
    /// </summary>
    public class SchedulerAppPage : TELRIRIXContentPage
    {
        /// <summary>
        /// The appointment every render and handler reads and changes; DisposePage sets it to null,
        /// so RenderPage, RenderToolbar and the handlers must not run after disposal.
        /// </summary>
        private scheduler_appointment m_Scheduler;

        public SchedulerAppPage(scheduler_appointment obj) : base()
        {
            // Must be assigned before RenderToolbar and RenderPage below, which both dereference
            // it; a null appointment fails there.
            m_Scheduler = obj;

            RenderTitle(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Planing));
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {
            m_Scheduler = null;
        }

        public override void RenderPage()
        {
            // The action text starts empty and is only filled in when the permission check below
            // passes, so without the permission no action text appears.
            var categoryFrame = new TELRIRIXTitleFrame(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Category), "", "");
            // Without a category the whole frame is hidden, so a missing category can never be set
            // from this page.
            if (m_Scheduler.scheduler_category_id != null)
            {
                // The permission is read each time the page renders, not once at construction.
                if (Common.PermissionManager.HasPermission(DeviceUserPermissions.WorkWithScheduler))
                {
                    categoryFrame.SetFrameActionText(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Change));
                    // Tapping opens a category list; this is wired only with the scheduler
                    // permission, otherwise the category is just displayed.
                    categoryFrame.GestureRecognizers.Add(new Xamarin.Forms.TapGestureRecognizer { Command = new Xamarin.Forms.Command(() => { OnCategoryChanged(); }) });
                }
                // The null check above guarantees scheduler_category_id is set when its name is
                // read here.
                categoryFrame.AddLabelLine(m_Scheduler.scheduler_category_id.name);
                categoryFrame.AddSeparator();
            }
            else
            {
                categoryFrame.IsVisible = false;
            }

            var generalFrame = new TELRIRIXTitleFrame(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.General), string.Empty, "");
            // The shared appointment helper fills this frame from the appointment, so the general
            // details match other places that call the same helper.
            Ui.Utilities.AppointmentHelper.RenderAppointmentInfoFrame(generalFrame, m_Scheduler, false);

            var dateFrame = new TELRIRIXTitleFrame(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Date), string.Empty, "");
            dateFrame.AddLabelLine(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.AllDay), Common.Utils.MergeBoolean(m_Scheduler.is_all_day, BaseObjects.Translation.TranslationType.Yes, BaseObjects.Translation.TranslationType.No));
            // Start and end are written with the same full date format, so both lines read alike.
            dateFrame.AddLabelLine(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.StartDate), Common.Extensions.ToFullDateFormat(m_Scheduler.start_date));
            dateFrame.AddLabelLine(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.EndDate), Common.Extensions.ToFullDateFormat(m_Scheduler.end_date));
            dateFrame.AddSeparator();

            var resourceFrame = new TELRIRIXTitleFrame(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Assigned), string.Empty, "");
            // Shows the resource_full_name text stored on the appointment itself, with no lookup
            // of a resource record.
            resourceFrame.AddView(new TELRIRIXLabel(m_Scheduler.resource_full_name));
            resourceFrame.AddSeparator();

            var subjectFrame = new TELRIRIXTitleFrame(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Subject), string.Empty, "");
            subjectFrame.AddView(new TELRIRIXLabel(m_Scheduler.subject));
            subjectFrame.AddSeparator();

            var descriptionFrame = new TELRIRIXTitleFrame(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.AppointmentDescription), string.Empty, "");
            descriptionFrame.AddView(new TELRIRIXLabel(m_Scheduler.description));
            descriptionFrame.AddSeparator();

            // The banner is created on every render and hidden below when not booked, so the stack
            // always holds the same children in the same order.
            var headerStateInfo = new TELRIRIXHeaderStateInfo(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Booked));
            // The "Booked" banner is shown only while the status text equals Booked. This matches
            // the toolbar, which treats Booked as the booked state.
            if (m_Scheduler.completion_status_helper != SchedulerCompletionStatusType.Booked.ToString())
            {
                headerStateInfo.IsVisible = false;
            }

            // The order of these adds is the order on screen; children with IsVisible false, such
            // as a hidden banner or category frame, take no space.
            Xamarin.Forms.StackLayout stackLayout = new Xamarin.Forms.StackLayout { Spacing = 5 };
            stackLayout.Children.Add(headerStateInfo);
            stackLayout.Children.Add(categoryFrame);
            stackLayout.Children.Add(subjectFrame);
            stackLayout.Children.Add(generalFrame);
            stackLayout.Children.Add(dateFrame);
            stackLayout.Children.Add(resourceFrame);
            stackLayout.Children.Add(descriptionFrame);

            // Assigning a new ScrollView discards the previous content tree, which is what lets a
            // second RenderPage call replace the whole view.
            Content = new Xamarin.Forms.ScrollView { Content = stackLayout };
        }

        public override void RenderTitle(string title)
        {
            // Sets the page title directly from the given text.
            Title = title;
        }

        /// <summary>
        /// Only one of book or unbook is offered, chosen by comparing the stored status text with
        /// the Booked name.
        /// </summary>
        public override void RenderToolbar()
        {
            // Without the permission no toolbar item is added, so the page offers no way to change
            // status.
            if (Common.PermissionManager.HasPermission(DeviceUserPermissions.WorkWithScheduler))
            {
                if (m_Scheduler.completion_status_helper == SchedulerCompletionStatusType.Booked.ToString())
                {
                    // Both the unbook and the book item use order 1 and only one of them is ever
                    // added, so they never compete for a slot.
                    ToolbarItems.Add(new Xamarin.Forms.ToolbarItem(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.UnBooked), "control_unbook.png", UnBookScheduler, Xamarin.Forms.ToolbarItemOrder.Primary, 1));
                }
                else
                {
                    ToolbarItems.Add(new Xamarin.Forms.ToolbarItem(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Book), "control_book.png", BookScheduler, Xamarin.Forms.ToolbarItemOrder.Primary, 1));
                }
            }
        }

        private void OnCategoryChanged()
        {
            // The list page shows records from the category repository with the category template;
            // the three false flags and null are passed through to the list page unchanged.
            var select_page = new SelectListPage<scheduler_category>(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Category), RepositoryItem.SchedulerCategory, SchedulerCategoryTemplate.GetTemplate(), false, false, false, null);
            // The page is pushed before PageClose is assigned; the callback only has to be in
            // place before the user closes the list.
            PushPage(select_page);
            // The selection is handled when the list page closes; closing with nothing selected
            // leaves the appointment unchanged.
            select_page.PageClose = new Action(() =>
            {
                if (select_page.SelectedObjects.Count > 0)
                {
                    // Only the first selected category is used; any further selections are
                    // ignored.
                    var selCategory = select_page.SelectedObjects.First().Item;

                    using (var trans = Common.CommonSettings.DbRepository.BeginWrite())
                    {
                        // The new category is assigned inside the open transaction, so the change
                        // and the save are committed together.
                        m_Scheduler.scheduler_category_id = selCategory;
                        // SaveObj gets true here, as in both status handlers.
                        Common.CommonSettings.DbRepository.SaveObj<scheduler_appointment>(m_Scheduler, true);
                        trans.Commit();
                    }

                    // RenderPage builds a new content tree, so the updated category replaces the
                    // whole view.
                    RenderPage();
                }
            });
        }

        /// <summary>
        /// After a confirmed status change the detail page is closed instead of re-rendered, so the
        /// toolbar is never left showing the old action.
        /// </summary>
        private async void BookScheduler()
        {
            // Cancelling the dialog leaves the appointment and the page untouched.
            var confirm = await DisplayAlert(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Planing), DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.ConfirmBooked), DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Yes), DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Cancel));
            if (confirm)
            {
                using (var trans = Common.CommonSettings.DbRepository.BeginWrite())
                {
                    // Only completion_status is set; the page's banner and toolbar are not
                    // rebuilt, since the page is hidden next.
                    m_Scheduler.completion_status = SchedulerCompletionStatusType.Booked;
                    Common.CommonSettings.DbRepository.SaveObj(m_Scheduler, true);
                    trans.Commit();
                }
                // Hides the detail through the shared master-detail page instead of popping this
                // page.
                Common.CommonSettings.MasterDetailPage.HideDetailPage();
            }
        }

        private async void UnBookScheduler()
        {
            // Same confirmation flow as booking, with the unbook confirmation text; cancelling
            // changes nothing.
            var confirm = await DisplayAlert(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Planing), DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.ConfirmUnBooked), DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Yes), DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Cancel));
            if (confirm)
            {
                using (var trans = Common.CommonSettings.DbRepository.BeginWrite())
                {
                    // Unbooking returns the status to NotStarted; no other state is restored.
                    m_Scheduler.completion_status = SchedulerCompletionStatusType.NotStarted;
                    // Saved with the same call and flag as the booking path, inside the open
                    // transaction.
                    Common.CommonSettings.DbRepository.SaveObj(m_Scheduler, true);
                    trans.Commit();
                }
                // As with booking, the detail page is hidden right after the commit.
                Common.CommonSettings.MasterDetailPage.HideDetailPage();
            }
        }
    }
}
