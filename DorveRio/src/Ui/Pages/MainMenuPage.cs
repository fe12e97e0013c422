/*
 * Builds the side menu of the master-detail shell: a header showing the last logged-in user and
 * the app version, followed by a table of tappable cells. Each cell either replaces the detail
 * page or starts an action. Which cells appear depends on PermissionManager permissions and the
 * device debug mode. The scanner cells call ScannerProvider and show the result in an alert. The
 * sync cell counts pending local changes, may warn first, then opens SyncPage and registers a
 * callback that refreshes the list page under the current detail after a successful sync.
 */
using System;
using System.Linq;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.GPS;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Pages.EvaluationPage;
using DorveRio.Ui.Pages.SettingPage;
using DorveRio.Ui.Pages.Tile;
using DorveRio.Ui.Utilities;
using Xamarin.Forms;
using Calnotor.ERP.Shared;
using ZXing.Net.Mobile.Forms;

namespace DorveRio.Ui.Pages
{
    public class MainMenuPage : TELRIRIXContentPage
    {
        /// <summary>
        /// Renders the title, toolbar and content once, at construction, so the menu reflects the
        /// permissions and user at the time the page is created.
        /// </summary>
        public MainMenuPage()
        {
            // The menu page carries no title text of its own.
            RenderTitle(string.Empty);
            RenderToolbar();
            RenderPage();
        }

        /// <summary>
        /// Does nothing, and the base implementation is not called.
        /// </summary>
        public override void DisposePage()
        {
        }

        /// <summary>
        /// Assembles the whole menu as a ScrollView holding the user header stack and one table
        /// view with three sections, and assigns it to Content.
        /// </summary>
        public override void RenderPage()
        {
            // Shown as the user label when DeviceConfig has no last logged user.
            string username = "<ERROR>";

            var user = DeviceConfig.LastLoggedUser;
            if (user != null)
            {
                username = user.username;
            }

            var userView = new TELRIRIXRoundImage("user_silhouette.png", heightWidth: 30, imageText: username);

            var userinfoStack = new StackLayout
            {
                Padding = 0,
            };
            // Height of the spacer above the header separator: 20 on iOS, 10 on every other
            // platform.
            double topHeight = 10;
            if (CommonSettings.IsIOS)
            {
                topHeight = 20;
            }
            userinfoStack.Children.Add(new BoxView { HeightRequest = topHeight });
            userinfoStack.Children.Add(DataLayoutProvider.GetViewLineSeperator());

            // The leading space and the feature name prefix the version text, which is shown
            // italic and small.
            var lblVersion = new TELRIRIXLabel($" {CommonSettings.GetMobileFeatureName(true)}{VersionInfo.ShowableMobileVersion}", isItalic: true, isSmall: true);

            userinfoStack.Children.Add(lblVersion);
            userinfoStack.Children.Add(new TELRIRIXFrame
            {
                Content = userView,
                BorderColor = Color.Gray
            });

            var userView2 = new ViewCell
            {
                View = DataLayoutProvider.GetImageCellLayout(ImageSource.FromFile("menu_sync.png"), TranslationManager.GetTranslation(TranslationType.MainMenuPage_SyncButton))
            };
            // Sync goes through StartSync, which may divert to the open-record page instead of
            // syncing.
            userView2.Tapped += (a, b) => StartSync();
                        
            var menuUserSettings = new ViewCell
            {
                View = DataLayoutProvider.GetImageCellLayout(ImageSource.FromFile("menu_settings.png"), TranslationManager.GetTranslation(TranslationType.MainMenuPage_UserSettingsButton))
            };
            menuUserSettings.Tapped += (a, b) => CommonSettings.MasterDetailPage.ShowDetailPage(new SettingsPage());


            var menuWTSettings = new ViewCell
            {
                View = DataLayoutProvider.GetImageCellLayout(ImageSource.FromFile("menu_clock.png"), TranslationManager.GetTranslation(TranslationType.WorkTimeOverview))
            };
            menuWTSettings.Tapped += (a, b) => CommonSettings.MasterDetailPage.ShowDetailPage(new WorkTimeOverviewSettingsPage());
   

            var userNotes = new ViewCell
            {
                View = DataLayoutProvider.GetImageCellLayout(ImageSource.FromFile("menu_notes.png"), TranslationManager.GetTranslation(TranslationType.GlobaleVariablen_Plural))
            };
            userNotes.Tapped += (a, b) => CommonSettings.MasterDetailPage.ShowDetailPage(new UserNotesPage());

            var errolJournalCell = new ViewCell
            {
                View = DataLayoutProvider.GetImageCellLayout(ImageSource.FromFile("control_error.png"), TranslationManager.GetTranslation(TranslationType.ErrorJournal))
            };
            // The loading indicator is disposed when the using block exits. ShowDetailPage is not
            // awaited here, so the indicator closes as soon as the call returns rather than after
            // the page is shown.
            errolJournalCell.Tapped += (a, b) => {
                using (UserDialogs.Loading(TranslationType.Loading))
                {
                    CommonSettings.MasterDetailPage.ShowDetailPage(new ErrorJournalPage());
                }
            };


            var historyCell = new ViewCell
            {
                View = DataLayoutProvider.GetImageCellLayout(ImageSource.FromFile("control_history.png"), TranslationManager.GetTranslation(TranslationType.History))
            };
            historyCell.Tapped += (a, b) => CommonSettings.MasterDetailPage.ShowDetailPage(new UserHistoryOverviewSettingsPage());

            var syncListCell = new ViewCell
            {
                View = DataLayoutProvider.GetImageCellLayout(ImageSource.FromFile("control_sync.png"), TranslationManager.GetTranslation(TranslationType.OpenSyncListPage_PageTitle))
            };
            syncListCell.Tapped += (a, b) => CommonSettings.MasterDetailPage.ShowDetailPage(new OpenSyncListPage());

            // Without the CanSync permission this cell stays in the menu with the same tap target,
            // but its label becomes fixed literal text instead of a translation.
            if (!PermissionManager.HasPermission(DeviceUserPermissions.CanSync))
            {
                syncListCell.View = DataLayoutProvider.GetImageCellLayout(ImageSource.FromFile("control_sync.png"), "Geschlossene Erfassung");
            }


            var openRecordPage = new ViewCell
            {
                View = DataLayoutProvider.GetImageCellLayout(ImageSource.FromFile("control_open.png"), TranslationManager.GetTranslation(TranslationType.OpenRecordPage_PageTitle))
            };
            openRecordPage.Tapped += (a, b) => CommonSettings.MasterDetailPage.ShowDetailPage(new OpenRecordPage());
            var aboutCell = new ViewCell
            {
                View = DataLayoutProvider.GetImageCellLayout(ImageSource.FromFile("menu_about.png"), TranslationManager.GetTranslation(TranslationType.About))
            };
            aboutCell.Tapped += (a, b) => CommonSettings.MasterDetailPage.ShowDetailPage(new AboutPage());
            var logoutCell = new ViewCell
            {
                View = DataLayoutProvider.GetImageCellLayout(ImageSource.FromFile("menu_logout.png"), TranslationManager.GetTranslation(TranslationType.Ausloggen))
            };
            // Replaces the application's root page with a new navigation page around LoginPage, so
            // the whole master-detail shell is dropped rather than just the detail.
            logoutCell.Tapped += (a, b) =>
            {
                Application.Current.MainPage = new TELRIRIXNavigationPage(new LoginPage())
                {
                    BarBackgroundColor = Stylesheet.HeaderBackColor
                };
            };
            var qrcodeCell = new ViewCell
            {
                View = DataLayoutProvider.GetImageCellLayout(ImageSource.FromFile("menu_qr.png"), TranslationManager.GetTranslation(TranslationType.MainMenuPage_QrScannerButton))
            };
            qrcodeCell.Tapped += OnCellQrcodeTapped;
            var barcodeCell = new ViewCell
            {
                View = DataLayoutProvider.GetImageCellLayout(ImageSource.FromFile("menu_barcode.png"), TranslationManager.GetTranslation(TranslationType.MainMenuPage_BarcodeScannerButton))
            };
            barcodeCell.Tapped += OnCellBarcodeTapped;
            var syncHelpCell = new ViewCell
            {
                View = DataLayoutProvider.GetImageCellLayout(ImageSource.FromFile("sync_help_info.png"), TranslationManager.GetTranslation(TranslationType.MainMenuPage_SyncHelp))
            };
            syncHelpCell.Tapped += OnCellSyncHelpInfoTapped;

            #region TableViewStack

            // Cell order here is the display order. The sync cell needs CanSync, the settings cell
            // needs CanMakeEvaluations, and the remaining cells in this block are always added.
            var tableSection = new TableSection(TranslationManager.GetTranslation(TranslationType.MainMenuPage_Menu));

            if (PermissionManager.HasPermission(DeviceUserPermissions.CanSync))
            {
                tableSection.Add(userView2);
            }
            if (PermissionManager.HasPermission(DeviceUserPermissions.CanMakeEvaluations))
            {
                tableSection.Add(menuUserSettings);
            }
            
            tableSection.Add(menuWTSettings);
            tableSection.Add(syncListCell);
            tableSection.Add(openRecordPage);
            tableSection.Add(userNotes);
            // Error journal and history appear only when debug mode is Disabled, and the error
            // journal additionally needs CanMakeEvaluations.
            if (DeviceConfig.DebugMode == DebugModeConfigurationType.Disabled)
            {
                if (PermissionManager.HasPermission(DeviceUserPermissions.CanMakeEvaluations))
                {
                    tableSection.Add(errolJournalCell);
                }
                tableSection.Add(historyCell);
            }
            
            tableSection.Add(aboutCell);
            tableSection.Add(logoutCell);

            var qrSection = new TableSection(TranslationManager.GetTranslation(TranslationType.MainMenuPage_QR));
            qrSection.Add(qrcodeCell);
            qrSection.Add(barcodeCell);

            // The help section title is literal text, not passed through TranslationManager.
            var infoSection = new TableSection("Hilfe");
            infoSection.Add(syncHelpCell);

            // All three sections go into a single table view, in the order main menu, scanner,
            // help.
            var tableView = new TELRIRIXTableView(tableSection, qrSection, infoSection);
            #endregion

            var scrollStack = new StackLayout();
            scrollStack.Children.Add(userinfoStack);
            scrollStack.Children.Add(tableView);

            Content = new ScrollView
            {
                Content = scrollStack
            };
        }

        /// <summary>
        /// Does nothing, so this page adds no toolbar items.
        /// </summary>
        public override void RenderToolbar()
        {
        }

        /// <summary>
        /// On UWP the scan result arrives through the UWPScan callback, which is assigned after
        /// ScanUWPAsync has been awaited. On the other platforms the awaited ScanAsync result is
        /// shown directly, and a null or empty result shows no alert.
        /// </summary>
        private async void OnCellBarcodeTapped(object sender, EventArgs e)
        {
            var resultTxt = string.Empty;
            if (CommonSettings.IsUWP)
            {
                await ScannerProvider.ScanUWPAsync();
                ScannerProvider.UWPScan = new Action<string>(txt => DisplayAlert(TranslationManager.GetTranslation(TranslationType.MainMenuPage_BarcodeScannerButton), txt, TranslationManager.GetTranslation(TranslationType.OK)));

            }
            else
            {
                resultTxt = await ScannerProvider.ScanAsync();
                if (!string.IsNullOrEmpty(resultTxt))
                {
                    await DisplayAlert(TranslationManager.GetTranslation(TranslationType.MainMenuPage_BarcodeScannerButton), resultTxt, TranslationManager.GetTranslation(TranslationType.OK));
                }
            }
        }

        /// <summary>
        /// Uses the same flow and the same barcode-scanner title as OnCellBarcodeTapped, both for
        /// the UWP callback and for the direct result on the other platforms.
        /// </summary>
        private async void OnCellQrcodeTapped(object sender, EventArgs e)
        {
            var resultTxt = string.Empty;
            if (CommonSettings.IsUWP)
            {
                await ScannerProvider.ScanUWPAsync();

                ScannerProvider.UWPScan = txt => {
                    DisplayAlert(TranslationManager.GetTranslation(TranslationType.MainMenuPage_BarcodeScannerButton), txt, TranslationManager.GetTranslation(TranslationType.OK));
                };                
            }
            else
            {
                resultTxt = await ScannerProvider.ScanAsync();
                if (!string.IsNullOrEmpty(resultTxt))
                {
                    await DisplayAlert(TranslationManager.GetTranslation(TranslationType.MainMenuPage_BarcodeScannerButton), resultTxt, TranslationManager.GetTranslation(TranslationType.OK));
                }
            }
        }

        

        /// <summary>
        /// Opens a carousel showing the sync help image, titled with the sync help translation, on
        /// top of the current navigation.
        /// </summary>
        private void OnCellSyncHelpInfoTapped(object sender, EventArgs e)
        {
            var photoCarouselViewPage = new PhotoCarouselViewPage("sync_help.png", TranslationManager.GetTranslation(TranslationType.MainMenuPage_SyncHelp));

            //get the navigation to the page
            PushPage(photoCarouselViewPage);
        }

        /// <summary>
        /// Counts local records still waiting to be pushed across four repositories. For example, 2
        /// time flows + 0 orders + 1 article booking + 0 stocktakes = 3, and any count above zero
        /// triggers the data-loss warning.
        /// </summary>
        private async void StartSync()
        {
            var count = TimeFlowRepository.NewOrModified().Count()
                    + SOrderRepository.ObjectsToPushSync().Count()
                    + RepositoryItem.ArticleBooking.ObjectsToPushSync().Count()
                    + StocktakeRepository.ObjectsToPushSync().Count();

            // With nothing pending, no dialog is shown and activateSync stays false, so sync
            // starts directly.
            var activateSync = false;
            if (count > 0)
            {
                activateSync = await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Warning), TranslationManager.GetTranslation(TranslationType.SyncStartDataLossWarning), TranslationManager.GetTranslation(TranslationType.SyncStartDataLossConfirmationYes), TranslationManager.GetTranslation(TranslationType.SyncStartDataLossConfirmationNo));
            }
            // DisplayAlert returns true for its accept button, which here is the "yes"
            // confirmation text. Choosing it opens OpenRecordPage and skips sync; choosing the
            // other button continues to SyncPage.
            if (activateSync)
            {
                await CommonSettings.MasterDetailPage.ShowDetailPage(new OpenRecordPage());
                return;
            }
            var syncPage = new SyncPage();

            await CommonSettings.MasterDetailPage.ShowDetailPage(syncPage);

            // The callback is assigned after the sync page has been shown, and nothing in it runs
            // unless the sync reports hasSync as true.
            syncPage.AfterSync = hasSync =>
            {
                if (hasSync)
                {
                    // Everything below, including the GPS cleanup, happens only when the detail
                    // page is a PageController.
                    var masterDetailpage = CommonSettings.MasterDetailPage.Detail as PageController;
                    if (masterDetailpage != null)
                    {
                        AddressContactRepository.RemoveErrorContact();
                        // This is a direct cast, so a current page that is not an
                        // TELRIRIXNavigationPage throws here instead of being skipped.
                        var navigationPage = (TELRIRIXNavigationPage)masterDetailpage.CurrentPage;

                        // The root page types are checked in this order: appointment list,
                        // incident list, scheduler list. The first match is refreshed, and the
                        // calendar is refreshed only when none of them match and the appointment
                        // calendar is enabled.
                        var appMainListPage = navigationPage.RootPage as AppointmentMainListPage;
                        if (appMainListPage != null)
                        {
                            appMainListPage.UpdateItemList();
                        }
                        else
                        {
                            var cIncidentMainListPage = navigationPage.RootPage as CIncidentMainListPage;
                            if (cIncidentMainListPage != null)
                            {
                                cIncidentMainListPage.UpdateItemList();
                            }
                            else
                            {
                                var schedulerMainListPage = navigationPage.RootPage as SchedulerTaskMainListPage;
                                if (schedulerMainListPage != null)
                                {
                                    schedulerMainListPage.UpdateItemList();
                                }
                                else if (DeviceConfig.ShowAppointmentCalenderType == AppointmentShowingType.Enabled)
                                {
                                    var calendarPage = navigationPage.RootPage as CalendarPage;
                                    if (calendarPage != null)
                                    {
                                        calendarPage.UpdateCalendarView();
                                    }
                                }
                            }                                
                        }
                        // Deletes the stored sync GPS data after a successful sync, whichever root
                        // page was refreshed.
                        GPSTracking.DeleteSyncGPSData();
                    }
                }
            };
        }
    }
}
