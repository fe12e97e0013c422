/*
 * Shows one customer's scheduler appointments and lets the user open them or add new ones. The
 * constructor stores the customer, then renders the title, the toolbar and the body. RenderPage
 * rebuilds the whole Content from the repository on every call, so the callbacks from the
 * new-appointment page just call it again to refresh the list. Taps on a list entry reach
 * ShowAppointment, which picks the page to open from the appointment's id.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Pages;
using DorveRio.Ui.Pages.SchedulerPage;
using DorveRio.Ui.Utilities;
using Xamarin.Essentials;

namespace DorveRio.Ui.Pages.TilePage
{
    public class CustomerSchedulerPage : TELRIRIXContentPage
    {
        /// <summary>
        /// Customer whose appointments are listed. It is set in the constructor and set to null by
        /// DisposePage.
        /// </summary>
        private customer m_CustomerObj;

        public CustomerSchedulerPage(customer obj)
        {
            m_CustomerObj = obj;
            RenderTitle(TranslationManager.GetTranslation(TranslationType.Adressen_Appointments));
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {
            m_CustomerObj = null;
        }

        public override void RenderPage()
        {
            var layout = new StackLayout()
            {
                Spacing = 5
            };

            var l_Appointments = RepositoryItem.SchedulerAppointment.AllForCustomer(m_CustomerObj);
            // An empty result shows an italic placeholder inside an information frame instead of
            // the list.
            if (l_Appointments.Count() == 0)
            {
                var frame2 = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Information), string.Empty);
                frame2.AddView(new TELRIRIXLabel()
                {
                    Text = TranslationManager.GetTranslation(TranslationType.NoAppointment),
                    FontAttributes = FontAttributes.Italic
                });

                frame2.AddSeparator();
                layout.Children.Add(frame2);
            } else
            {
                layout.Children.Add(AppointmentHelper.GetLayout(l_Appointments, ShowAppointment));
            }

            Content = new ScrollView()
            {
                Content = layout
            };
        }

        public override void RenderTitle(string title) => Title = title;

        public override void RenderToolbar()
        {
            // The add button appears only when the feature is enabled and the device user may
            // write in the schedule. Both conditions are checked once, when the toolbar is built.
            if (CommonSettings.FeatureManagerInstance.CanNewAppointment && PermissionManager.HasPermission(Calnotor.ERP.Shared.DeviceUserPermissions.c_DutCanWriteInSchedule))
            {
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.AddAppointment), "control_toolbar_add.png", ShowNewSchedulerAdd, ToolbarItemOrder.Primary));
            }
        }

        private void ShowNewSchedulerAdd()
        {
            var l_AddPage = new NewAppointmentPage(null, null, m_CustomerObj);
            CommonSettings.MasterDetailPage.ShowDetailPage(l_AddPage);

            // When the new page reports a save, this list is rebuilt so the added appointment
            // appears.
            l_AddPage.DoSaveStatus = (date) =>
            {
                RenderPage();
            };
        }

        private void ShowAppointment(object sender)
        {
            // A direct cast: a null sender reaches the check below, and a sender of any other type
            // throws.
            var item = (scheduler_appointment)sender;

            if (item == null)
                return;

            // An id of 0 is handled as an appointment that is not stored yet, so it opens in the
            // new-appointment editor. Any other id opens the detail page.
            if (item.id == 0)
            {
                //NEW Appointment
                var ilPage = new NewAppointmentPage(item, null, null);
                PushPage(ilPage);
                ilPage.DoDeleteStatus = (mooved) =>
                {
                    RenderPage();
                };
            }
            else
            {
                PushPage(new SchedulerAppPage(item));
            }
        }
    }
}
