/*
 * Lists the scheduler appointments linked to one incident and lets the user open them or add new
 * ones. The constructor only sets the title and toolbar. RenderPage builds the list, and it runs
 * on every OnAppearing and again from the save or delete callbacks given to NewAppointmentPage, so
 * the list is rebuilt after any child page reports a change.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Pages.SchedulerPage;
using DorveRio.Ui.Utilities;
using System;
using System.Linq;
using Xamarin.Forms;
using Calnotor.ERP.Shared;

namespace DorveRio.Ui.Pages.TilePage
{
    public class CIncidentSchedulerPage : TELRIRIXContentPage
    {
        #region --Ui Elements

        /// <summary>
        /// Incident whose appointments are queried and which is handed to NewAppointmentPage for
        /// new entries; set by the constructor and cleared by DisposePage.
        /// </summary>
        c_incident m_CIncidentObject;

        #endregion

        #region --Constructor

        public CIncidentSchedulerPage(c_incident obj)
        {
            m_CIncidentObject = obj;

            RenderTitle(TranslationManager.GetTranslation(TranslationType.Scheduling));
            RenderToolbar();
        }

        #endregion

        #region --Public Methods

        public override void DisposePage()
        {
            m_CIncidentObject = null;
        }

        public override void RenderPage()
        {
            var layout = new StackLayout { Spacing = 5 };

            // Count() runs the query once to choose between the empty-state frame and the list;
            // the same IQueryable is then passed on to build the list layout.
            IQueryable<scheduler_appointment> list = RepositoryItem.SchedulerAppointment.AllForCIncident(m_CIncidentObject);

            if (list.Count() == 0)
            {
                var frame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Appointments), string.Empty, string.Empty);
                frame.AddView(new TELRIRIXLabel("", false, false) { Text = TranslationManager.GetTranslation(TranslationType.No_Appointments), FontAttributes = FontAttributes.Italic });
                frame.AddSeparator();
                layout.Children.Add(frame);
            }
            else
            {
                layout.Children.Add(AppointmentHelper.GetLayout(list, ShowAppointment));
            }

            // Content is replaced on every call, so repeated refreshes swap the layout instead of
            // stacking new ones.
            Content = new ScrollView { Content = layout };
        }

        public override void RenderToolbar()
        {
            // The add button appears only when both the feature flag and the NewScheduler
            // permission are set; otherwise the page only lets the user open existing
            // appointments.
            if (CommonSettings.FeatureManagerInstance.CanNewAppointment && PermissionManager.HasPermission(DeviceUserPermissions.NewScheduler))
            {
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Add), "control_toolbar_add.png", ShowNewSchedulerAdd, ToolbarItemOrder.Primary, 0));
            }
        }

        #endregion

        #region --Ui Methods

        public override void RenderTitle(string title)
        {
            Title = title;
        }

        #endregion

        #region --Events

        void ShowAppointment(object sender)
        {
            // The direct cast throws for a sender that is not a scheduler_appointment; a null
            // sender passes the cast and is ignored by the check below.
            var appointment = (scheduler_appointment)sender;

            if (appointment != null)
            {
                // An id of 0 marks an appointment that is not yet saved, so it opens in the
                // editor, and its delete callback rebuilds this list; saved appointments open in
                // SchedulerAppPage.
                if (appointment.id == 0)
                {
                    var page = new NewAppointmentPage(appointment, null, null);
                    PushPage(page);
                    page.DoDeleteStatus = (bool mooved) => { RenderPage(); };
                }
                else
                {
                    PushPage(new SchedulerAppPage(appointment));
                }
            }
        }

        void ShowNewSchedulerAdd()
        {
            var newSchedulerPage = new NewAppointmentPage(null, m_CIncidentObject, null);
            // The new-appointment page is shown as the detail page rather than pushed; its save
            // callback, set after it is shown, rebuilds the list so the new entry appears.
            CommonSettings.MasterDetailPage.ShowDetailPage(newSchedulerPage);
            newSchedulerPage.DoSaveStatus = (DateTime date) =>
             {
                 RenderPage();
             };
        }

        #endregion

        #region --Overrides

        protected override void OnAppearing()
        {
            base.OnAppearing();
            RenderPage();
        }

        #endregion
    }
}
