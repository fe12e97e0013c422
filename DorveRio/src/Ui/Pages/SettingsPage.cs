/*
 * Settings hub with five tappable frames that lead to the general, connection, GPS and other
 * settings pages and to a full data wipe. RenderPage builds every frame once from the constructor,
 * and each frame's TapGestureRecognizer pushes a new page instance on every tap. The wipe path
 * asks for confirmation, then for a typed keyword. Only on a match does it clear table data,
 * resynchronize users and show SyncPage.
 */
using DorveRio.Common;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Pages.SettingPage;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Calnotor;
using Calnotor.ERP.Shared;
using DorveRio.Sync;
using DorveRio.Ui.Dialog;
using Rg.Plugins.Popup.Extensions;
using Forms9Patch;
using DorveRio.BaseObjects.Translation;
using DorveRio.Repository.Default;

namespace DorveRio.Ui.Pages
{
    public class SettingsPage : TELRIRIXContentPage
    {
        public SettingsPage()
        {
            this.RenderTitle(TranslationManager.GetTranslation(TranslationType.Menu_Settings));
            this.RenderToolbar();
            this.RenderPage();
        }

        /// <summary>
        /// Nothing to release: the page keeps no fields, and its frames live only in Content.
        /// </summary>
        public override void DisposePage()
        {        }

        public override void RenderPage()
        {
            // All four entry rows share the same icon, empty subtitle and size, and differ only in
            // the translated caption.
            var layoutGeneral = DataLayoutProvider.GetImageCellLayout(ImageSource.FromFile("menu_settings.png"), TranslationManager.GetTranslation(TranslationType.Page_General_SettingsTitle), String.Empty, ImageSizeType.Normal);
            layoutGeneral.Padding = 5;

            var layoutConnection = DataLayoutProvider.GetImageCellLayout(ImageSource.FromFile("menu_settings.png"), TranslationManager.GetTranslation(TranslationType.Page_Connection_SettingsTitle), String.Empty, ImageSizeType.Normal);
            layoutConnection.Padding = 5;

            var layoutGPS = DataLayoutProvider.GetImageCellLayout(ImageSource.FromFile("menu_settings.png"), TranslationManager.GetTranslation(TranslationType.Page_Integration_Settings_GpsViaken), String.Empty, ImageSizeType.Normal);
            layoutGPS.Padding = 5;

            var layoutOther = DataLayoutProvider.GetImageCellLayout(ImageSource.FromFile("menu_settings.png"),
                                                                     TranslationManager.GetTranslation(TranslationType.Other_Settings),
                                                                     String.Empty,
                                                                     ImageSizeType.Normal);
            layoutOther.Padding = 5;

            // The second argument is a fixed string here; only the other-settings frame below
            // computes it.
            var settingFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.GeneralSettings), "3");
            settingFrame.AddLayout(layoutGeneral);
            settingFrame.AddSeparator();
            settingFrame.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => 
            {
                PushPage(new CommonSettingsPage(false,false));
            }) });

            var connectionFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.ConnectionSettings), "3");
            connectionFrame.AddLayout(layoutConnection);
            connectionFrame.AddSeparator();
            connectionFrame.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() =>
            {
                PushPage(new ConnectionSettingsPage(false));
            }) });

            var gPSFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Page_Integration_Settings_Gps), "1");
            gPSFrame.AddLayout(layoutGPS);
            gPSFrame.AddSeparator();
            // Visible only for Profi/Enterprise.
            gPSFrame.IsVisible = CommonSettings.FeatureManagerInstance.IsProfiOrEnterprise();
            // The tap handler is attached even when the frame is hidden; its visibility alone
            // keeps it out of reach for other editions.
            gPSFrame.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() =>
            {
                PushPage(new GpsSettingsPage());
            }) });

            // The string for the other-settings frame is 6, plus 4 for Profi or Enterprise, plus 1
            // when ToPdfService is available. For example, an Enterprise device with ToPdfService
            // gives 11, and a device with neither gives 6.
            var count = 6;
            if (CommonSettings.FeatureManagerInstance.IsProfiOrEnterprise())
                count += 4;
            if (ToPdfService.IsAvailable)
                count += 1;
            var otherFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.OtherSettings), $"{count}");
            otherFrame.AddLayout(layoutOther);
            otherFrame.AddSeparator();
            otherFrame.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() =>
            {
                PushPage(new OtherSettingsPage());
            }) });

            // Hidden in demo mode, so a demo session cannot reach the wipe.
            var deleteFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Settings_DeleteAllData), "", String.Empty)
            {
                IsVisible = !DeviceConfig.IsDemoModeActive
            };
            deleteFrame.AddLayout(DataLayoutProvider.GetImageCellLayout(ImageSource.FromFile("menu_settings.png"), TranslationManager.GetTranslation(TranslationType.Settings_DeleteAllDataText), String.Empty, ImageSizeType.Normal));
            deleteFrame.AddSeparator();
            // DeleteAllData is async void, so the command returns at once and the dialogs run on
            // their own.
            deleteFrame.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { DeleteAllData(); }) });

            var layout = new StackLayout
            {
                Spacing = 5,
                Children =
                {
                    settingFrame,
                    connectionFrame,
                    gPSFrame,
                    otherFrame,
                    deleteFrame
                }
            };
            var result = new ScrollView
            {
                Content = layout
            };

            this.Content = result;
        }

        public override void RenderToolbar()
        {
        }

        // -------------------------------- helper ------------------------------------------------

        private async void DeleteAllData()
        {
            // DisplayAlert with accept and cancel buttons yields true only for accept, so
            // cancelling ends here without any change.
            if (await this.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Title_Warning), TranslationManager.GetTranslation(TranslationType.DeleteAllDataReSyncRequiredText), TranslationManager.GetTranslation(TranslationType.Ok_Button), TranslationManager.GetTranslation(TranslationType.Cancel_Button)))
            {
                TextInputDialog dialog = new TextInputDialog(String.Empty, Keyboard.Text, false);
                dialog.SetRedInfoText(TranslationManager.GetTranslation(TranslationType.TypeResyncInfoText));

                await this.Navigation.PushPopupAsync(dialog, true);
                // The typed text is handled only in this callback.
                dialog.DoGetText = new Action<String>(async text =>
                {
                    // The input is lowercased and trimmed, while the translated keyword is only
                    // lowercased, both with the current culture. For example, typed "  ReSync "
                    // matches a keyword "resync", while empty or any other text silently does
                    // nothing.
                    if (!String.IsNullOrEmpty(text) && text.ToLower().Trim() == TranslationManager.GetTranslation(TranslationType.Resync).ToLower())
                    {
                        // Table data is cleared first, then users are resynced, and both finish
                        // before SyncPage opens.
                        ClearDefaultData.ClearTableData();

                        // Log Job
                        UserHistoryManager.LogJob(UserHistoryJobs.Sync, "Re-Synchronisation/All");

                        await Resync.ReSyncUsers(this, false);

                        SyncPage syncPage = new SyncPage(true);
                        // SyncPage replaces the detail page of the app's master-detail layout
                        // rather than being pushed onto this page's navigation stack.
                        await CommonSettings.MasterDetailPage.ShowDetailPage(syncPage);
                    }
                });
            }
        }
    }
}
