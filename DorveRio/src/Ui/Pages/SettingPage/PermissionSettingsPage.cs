/*
 * Shows one setting, whether network info access is enabled, and lets the user change it through a
 * popup list; a toolbar button checks location permission. The constructor fills the fields before
 * rendering, because RenderPage reads both the translated list and the label. The translated
 * labels and the enum values array share positions, and the popup callback uses that to turn the
 * chosen text back into the value stored in DeviceConfig.
 */
using System;
using System.Collections.Generic;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Extensions;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Ui.Component;
using DorveRio.Ui.Dialog;
using Xamarin.Forms;

namespace DorveRio.Ui.Pages.SettingPage
{
    public class PermissionSettingsPage : Extensions.TELRIRIXContentPage
    {
        /// <summary>
        /// Translated label for each value of EnabledDisableConfigurationType, at the same index as
        /// that value in m_EnabledDisabledConfigurationTypes; RenderPage fills it.
        /// </summary>
        private List<string> m_EnabledDisabledList;
        private Array m_EnabledDisabledConfigurationTypes;

        private TELRIRIXLabel m_AccessNetworkInfoLabel;

        public PermissionSettingsPage()
        {
            m_EnabledDisabledList = new List<string>();
            m_EnabledDisabledConfigurationTypes = Enum.GetValues(typeof(EnabledDisableConfigurationType));

            // Starts with the translation of the stored setting, so the frame shows the saved
            // choice before any tap.
            m_AccessNetworkInfoLabel = new TELRIRIXLabel(ConfigurationManager.GetConfigurationTranslation(DeviceConfig.AccessNetworkInfo), false, false);

            RenderTitle(TranslationManager.GetTranslation(TranslationType.Settings_PermissionSettingsTab));
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {
        }

        public override void RenderPage()
        {
            // Iterates in the order Enum.GetValues returned, which keeps list index i matching
            // enum value i.
            foreach (EnabledDisableConfigurationType configurationType in m_EnabledDisabledConfigurationTypes)
            {
                m_EnabledDisabledList.Add(ConfigurationManager.GetConfigurationTranslation(configurationType));
            }

            TELRIRIXTitleFrame network_info_frame = new TELRIRIXTitleFrame("Zugriff auf Netzwerk-Info erlaublen", TranslationManager.GetTranslation(TranslationType.GeneralUI_Value), "");
            network_info_frame.AddView(m_AccessNetworkInfoLabel);
            network_info_frame.AddSeparator();
            network_info_frame.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => OnAccessNetworkInfoFrameClicked())
            });

            StackLayout stack = new StackLayout { Spacing = 5 };
            stack.Children.Add(network_info_frame);

            base.Content = new ScrollView { Content = stack };
        }

        public override void RenderTitle(string title)
        {
            base.Title = title;
        }

        public override void RenderToolbar()
        {
            base.ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Settings_Check), "control_correct.png", TestPermission, priority: 1, order: ToolbarItemOrder.Primary));
        }

        private void OnAccessNetworkInfoFrameClicked()
        {
            StringListDialog select_dialog = new StringListDialog(m_EnabledDisabledList, false, false, "");
            base.Navigation.PushPopupAsync(select_dialog);
            // The chosen text is mapped back by its list position: if it is the second entry, the
            // second value of the enum array is cast to AccessNetworkInfoType and saved. This
            // needs txt to be one of the list entries. The native permission call runs before the
            // label and the setting change.
            select_dialog.SelectedText = (txt) =>
            {
                var d = DependencyService.Get<INativeFunctions>();
                d.GetNetWorkInfoPermission();
                m_AccessNetworkInfoLabel.Text = txt;
                DeviceConfig.AccessNetworkInfo = (AccessNetworkInfoType)m_EnabledDisabledConfigurationTypes.GetValue(m_EnabledDisabledList.IndexOf(txt));
            };
        }

        /// <summary>
        /// Requests location-when-in-use permission only when it is not already granted; an error
        /// is journaled only when the request result holds no entry for that permission.
        /// </summary>
        private async void TestPermission()
        {
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.LocationWhenInUse);
            if(status != PermissionStatus.Granted)
            {
                var requestResult = await CrossPermissions.Current.RequestPermissionsAsync(Permission.LocationWhenInUse);
                if (!requestResult.ContainsKey(Permission.LocationWhenInUse))
                    SaveErrorJournal.SaveError("Fehler in AccessNetworkInfoPermission. No Permission");
            }
        }
    }
}
