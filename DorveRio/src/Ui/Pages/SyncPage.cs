/*
 * Builds a page that runs a data synchronization with the server, lists the items still waiting to
 * be sent, shows progress and the result, and offers a re-sync of chosen tables. The constructor
 * creates the controls and then calls RenderTitle, RenderToolbar and RenderPage in that order.
 * RenderToolbar and RenderPage read the demo-mode flag and m_IsSyncAfterRegistration to decide
 * what appears. A full sync starts in OnSyncButtonClicked, and a partial re-sync starts from the
 * toolbar item through ResyncData, whose popup callbacks call DoResyncData. Both paths use a
 * DataSynchronizer, send its progress to ShowSyncStatus on the main thread, and then either report
 * success, call AfterSync and close the page, or re-enable the controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorveRio.Ui.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using DorveRio.Ui.Component;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Dialog;
using DorveRio.Sync;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using DorveRio.Repository.Default;
using DorveRio.Objects;
using Calnotor.TableObjects;
using DorveRio.Do;
using DorveRio.Repositories;
using Image = Xamarin.Forms.Image;
using DeviceConfig = DorveRio.Common.DeviceConfig;

namespace DorveRio.Ui.Pages
{
    public class SyncPage : TELRIRIXContentPage
    {
        /// <summary>
        /// Starts the full sync. It is disabled while a sync runs, and ResyncData reads its
        /// IsEnabled to refuse a re-sync during that time.
        /// </summary>
        TELRIRIXButton m_SyncButton;
        /// <summary>
        /// Only animated on the UWP path of OnSyncButtonClicked, and reset to 0 there before the
        /// sync itself starts.
        /// </summary>
        ProgressBar m_ProgressBar;
        /// <summary>
        /// Shows the per-table progress text from ShowSyncStatus and is reset to the idle status
        /// text when a full sync ends.
        /// </summary>
        TELRIRIXLabel m_StatusLabel;
        /// <summary>
        /// Its IsChecked value is passed as the second argument to DataSynchronizer.Sync. It gets
        /// isSyncAfterRegistration as its second constructor argument.
        /// </summary>
        TELRIRIXCheckBox m_WithArticleCheckBox;
        /// <summary>
        /// Selects the post-registration flow: no pending list, no re-sync toolbar item, and after
        /// a successful sync the app goes to the login page instead of popping this page.
        /// </summary>
        bool m_IsSyncAfterRegistration;
        SubMenuToolBar m_SubMenu;

        /// <summary>
        /// Called with true after a successful full sync or re-sync, just before PopPage. It is not
        /// called on failure or on the post-registration path.
        /// </summary>
        public Action<bool> AfterSync;

        /// <summary>
        /// Controls are created before the Render calls because RenderPage places these same
        /// instances into the layout.
        /// </summary>
        public SyncPage(bool isSyncAfterRegistration = false)
        {
            m_SubMenu = new SubMenuToolBar();

            m_SyncButton = new TELRIRIXButton
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,                
            };
            m_SyncButton.SetButtonColor(Common.Stylesheet.ActionNormalColor, Color.White);
            m_SyncButton.SetButtonText(BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_SyncPage_Sync38));

            // In demo mode the button is greyed out and gets no Clicked handler, so tapping it
            // does nothing. The demo check inside OnSyncButtonClicked only matters if that method
            // is called some other way.
            if (DeviceConfig.IsDemoModeActive)
            {
                m_SyncButton.SetButtonColor(Color.LightGray, Color.Black);

            }
            else
            {
                m_SyncButton.Clicked += OnSyncButtonClicked;
            }

            m_ProgressBar = new ProgressBar()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Progress = 0
                };

            // The text is a translated caption. HorizontalOptions pushes the box to the end of its
            // row.
            m_WithArticleCheckBox = new TELRIRIXCheckBox(BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_SyncPageWithArticle_Alerte40), isSyncAfterRegistration, true){
                HorizontalOptions = LayoutOptions.EndAndExpand,                
            };

            m_StatusLabel = new TELRIRIXLabel(BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_SyncPage_Status41));

            // Must be assigned before RenderToolbar and RenderPage run below, since both branch on
            // it.
            m_IsSyncAfterRegistration = isSyncAfterRegistration;

            BackgroundImageSource = "telririx_background.png";

            // Title first, then toolbar, then content. RenderPage replaces Content, so calling it
            // again rebuilds the whole layout from the existing control instances.
            RenderTitle(BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_SyncPage_Title));
            RenderToolbar();
            RenderPage();
        }

        /// <summary>
        /// Only these three references are cleared. Any sync callback still posted to the main
        /// thread after this would dereference them.
        /// </summary>
        public override void DisposePage()
        {
            m_SyncButton = null;
            m_ProgressBar = null;
            m_StatusLabel = null;
        }

        /// <summary>
        /// Assembles the content: a logo, an optional list of pending items, and a frame holding
        /// the sync button, the checkbox, the progress bar and the status label.
        /// </summary>
        public override void RenderPage()
        {
            StackLayout MainStackLayout = new StackLayout
            {
                Padding = 0,
                HeightRequest = 200,
                Spacing = 0
            };
            // Stays false in demo mode and after registration, so the pending list is never shown
            // in those cases.
            bool isView = false;

            if (!m_IsSyncAfterRegistration && !DeviceConfig.IsDemoModeActive)
            {
                    var items = SyncObjectList.GetSyncListObject();
                    // RecycleElement reuses cells while scrolling, so each cell gets its text only
                    // through the binding to TextItem, not from a fixed value.
                    var listView = new ListView(ListViewCachingStrategy.RecycleElement)
                    {
                        SeparatorColor = Common.Stylesheet.SeperatorColor,
                        HasUnevenRows = true,
                        InputTransparent = false,
                        IsGroupingEnabled = false,
                        ItemTemplate = new DataTemplate(() =>
                        {
                            var label = new TELRIRIXLabel("") { VerticalOptions = LayoutOptions.Center };
                            label.SetBinding(Label.TextProperty, "TextItem");

                            var cell = new ViewCell()
                            {
                                View = new StackLayout
                                {
                                    VerticalOptions = LayoutOptions.Center,
                                    Padding = 15,
                                    Spacing = 0,
                                    Orientation = StackOrientation.Horizontal,
                                    Children = { label }
                                }
                            };
                            return cell;
                        })
                    };
                    // A list is shown only if there is at least one item. Its box is 200 high by
                    // default and shrinks to 130 for up to two items: 2 items give 130, 3 give
                    // 200.
                    isView = items.Count > 0;
                    if (items.Count <= 2)
                    {
                        MainStackLayout.HeightRequest = 130;
                    }

                    listView.ItemsSource = items;
                    // A plain string header, which ListView renders with its default header
                    // template.
                    listView.Header = "Daten an Server zu übertragen.";
                    MainStackLayout.Children.Add(listView);
            }
            TELRIRIXTitleFrame titleFrame = new TELRIRIXTitleFrame(BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_SyncPage_Title), string.Empty, "");


            // Visual order top to bottom: spacer, sync button, spacer, checkbox, a 10-unit gap,
            // progress bar, status label.
            StackLayout headerFrame = new StackLayout
            {
                Children = 
                {   DataLayoutProvider.GetEmptyComponent(),
                    m_SyncButton,
                    DataLayoutProvider.GetEmptyComponent(),
                    m_WithArticleCheckBox,
                    new BoxView { HeightRequest = 10 }, 
                    m_ProgressBar,m_StatusLabel}
            };

            // A spacer above the title frame, hidden when the pending list is shown so the list
            // sits directly inside the frame.
            StackLayout headerFrame1 = DataLayoutProvider.GetEmptyComponent();
            // With items, the list goes into the title frame between two spacers and before the
            // sync controls. Without items, MainStackLayout is hidden and never added.
            if (isView)
            {
                headerFrame1.IsVisible = false;
                titleFrame.AddLayout(DataLayoutProvider.GetEmptyComponent());
                titleFrame.AddLayout(MainStackLayout);
                titleFrame.AddLayout(DataLayoutProvider.GetEmptyComponent());
            }
            else
            {
                MainStackLayout.IsVisible = false;
            }

            titleFrame.AddLayout(headerFrame);

            // The sub-menu stays outside the ScrollView so it does not scroll away with the
            // content.
            Content = new StackLayout
            {
                Padding = 0,
                Spacing = 0,
                Children = { m_SubMenu, 
                             new ScrollView 
                                 { Content = new StackLayout
                                             { Padding = 35, 
                                               Spacing =20,
                                               Children = { 
                                                   new Image { Source = ImageSource.FromFile("telririx_logo.png"), HorizontalOptions = LayoutOptions.CenterAndExpand},                                                   
                                                   headerFrame1,
                                                   titleFrame
                                               }
                                             } 
                                 }
                           }                
            };
        }

        /// <summary>
        /// Demo mode gets a visible sub-menu entry for deleting the sample data. Otherwise the
        /// re-sync toolbar item is added, unless this page follows a registration.
        /// </summary>
        public override void RenderToolbar()
        {
            if (DeviceConfig.IsDemoModeActive)
            {
                m_SubMenu.IsVisible = true;
                m_SubMenu.AddSubMenu(BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_MainPage_DeleteSampleData_DeleteDemoData219), DeleteDefaultData);
            }
            else
            {
                if (!m_IsSyncAfterRegistration)
                {
                    // ResyncData is the activation action. The icon file and the priority 1 are
                    // passed straight to ToolbarItem.
                    this.ToolbarItems.Add(new ToolbarItem("Stammdaten neu synchronisieren", "control_sync.png", ResyncData, ToolbarItemOrder.Primary, 1));
                }                
            }
        }

        /// <summary>
        /// Asks for confirmation and, if the user agrees, clears the sample data through
        /// ClearDefaultData.ClearDataAndCloseApp while a loading dialog is shown.
        /// </summary>
        private async void DeleteDefaultData()
        {
            var response = await DisplayAlert(BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Hint52), "Musterdaten: " +
                BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_MainPage_DeleteSampleData_Alert205),
                BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Yes53),
                BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_No54));
            if (!response) return;

            // The loading dialog is disposed when the using block ends. The 50 ms delay yields to
            // the UI loop before the synchronous clear call runs, so the dialog can appear first.
            using (var d = UserDialogs.Loading(TranslationType.Mobile_Generic_Wait206))
            {
                await Task.Delay(50);
                ClearDefaultData.ClearDataAndCloseApp();
            }
        }

        /// <summary>
        /// Re-fetches the given table types. With withDeleteAll the local rows are removed as well
        /// as the stored sync data; without it only the sync data is removed, so the rows are
        /// fetched again on top of what exists. It returns at once: the work is posted to the main
        /// thread.
        /// </summary>
        private void DoResyncData(List<Type> list, bool withDeleteAll)
        {

            Common.UserHistoryManager.LogJob(Common.UserHistoryJobs.Sync, "Re-Synchronisation");

            var synchronizer = new DataSynchronizer();
            // The synchronizer may report from a worker thread, so every update is posted to the
            // main thread before ShowSyncStatus touches the label.
            synchronizer.ProgressChanged = (info =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    ShowSyncStatus(info);

                });
            });
            var error_msg = string.Empty;
            var start_time = DateTimeOffset.Now;

            // Everything below runs later on the main thread, so the caller, the popup callbacks,
            // regains control before the fetch starts.
            Device.BeginInvokeOnMainThread(async () =>
            {
                bool ok = false;
                try
                {
                    if (withDeleteAll)
                    {
                        // For each type, the stored sync data is removed and the table is cleared
                        // inside a transaction, so FetchList treats these tables as empty and
                        // fetches them fully.
                        foreach (var item in list)
                        {
                            DorveRio.Repositories.SyncDataRepository.RemoveSyncData(item);
                            Common.ClearDBData.ClearWithTransaction(item);
                        }
                        // Selecting customer without c_incident also drops the incident sync data
                        // and appends c_incident to the fetch. For example, {customer} becomes
                        // {customer, c_incident}. The incident rows themselves are not cleared,
                        // because the append happens after the loop, and the caller's list object
                        // is changed in place.
                        if(list.IndexOf(typeof(customer)) > -1 && list.IndexOf(typeof(c_incident)) <= -1)
                        {
                            DorveRio.Repositories.SyncDataRepository.RemoveSyncData(typeof(c_incident));
                            list.Add(typeof(c_incident));
                        }
                    }
                    else
                    {
                        foreach (var item in list)
                        {
                            DorveRio.Repositories.SyncDataRepository.RemoveSyncData(item);
                        }
                    }
                    // The controls are disabled only after the local deletes. If a delete throws,
                    // the catch below runs with the controls still enabled.
                    m_SyncButton.IsEnabled = false;
                    m_WithArticleCheckBox.IsEnabled = false;
                    ok = false;
                    // On UWP FetchList runs on the UI thread and blocks it. Other platforms run it
                    // with Task.Run and await the result, which keeps the UI responsive and lets
                    // progress updates get through.
                    if (CommonSettings.IsUWP)
                    {
                        ok = synchronizer.FetchList(out error_msg,list);
                    }
                    else
                    {
                        ok = await Task.Run(() => synchronizer.FetchList(out error_msg, list));
                    }
                }
                catch (Exception ex)
                {
                    SaveErrorJournal.SaveError("synchronizer.FetchList: " + ex.Message);
                }
                if (ok)
                {
                    // The success message adds the start time and the end time, both formatted
                    // with ToFullDateFormat.
                    await DisplayAlert(BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Information41),
                       BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Syncing_SynchronizeDataCorrectly_End_Title153) + "\nstart=" + start_time.ToFullDateFormat() + "\nend=" + DateTimeOffset.Now.ToFullDateFormat(),
                        BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Ok45));

                    AfterSync?.Invoke(true);
                    PopPage();
                }
                else
                {
                    if (!string.IsNullOrEmpty(error_msg))
                    {
                        await DisplayAlert(BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Information41),
                           error_msg,
                            BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Ok45));
                    }
                    else
                    {
                        await DisplayAlert(BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Information41),
                           "Fehler bei der Synchronisation\nFehler Unbekannt",
                            BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Ok45));
                    }
                    // The user can retry after a failure: the controls are re-enabled and the
                    // button gets a translated text.
                    m_SyncButton.IsEnabled = true;
                    m_WithArticleCheckBox.IsEnabled = true;
                    m_SyncButton.Text = BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Syncing_SynchronizeData_Finished_Sync158);
                }
            });
        }

        /// <summary>
        /// Opens a popup listing the table names. Its two callbacks call DoResyncData, either
        /// keeping the local rows (save) or deleting them first (delete).
        /// </summary>
        private async void ResyncData()
        {
            // Ignored while a full or partial sync is running, which is the only time the button
            // is disabled.
            if (!m_SyncButton.IsEnabled)
                return;
            var dialog = new StringListDialog(TableListHelper.GetTableStringList(), true, true);
            dialog.SetInfoText("Bitte wählen Sie die Programmteile zum neu synchronisieren aus.");
            dialog.SetSaveButtonText("Neu synchronisieren");
            dialog.SetDeleteButtonText("Löschen & neu synchronisieren");
            // The callbacks are assigned after the await, so they take effect once the popup has
            // been pushed.
            await Navigation.PushPopupAsync(dialog);
            

            // TableListHelper maps the selected names back to table types. With an empty selection
            // nothing happens and the popup stays open. A "No" answer in the alert also leaves the
            // popup open.
            dialog.SaveClose = async () =>
            {
                var list = TableListHelper.GetTableTypeList(dialog.SelectedItems);
                var synchronizer = new DataSynchronizer();

                if (list.Count > 0)
                {
                    var response = await DisplayAlert(BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Hint52), "Wollen Sie die Synchronisation neu starten?\nBeachten Sie dass die ausgewählte Programmteile aus TELRIRIX-Control neu geholt werden.",
                    BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Yes53),
                    BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_No54));

                    if (!response)
                        return;

                    Common.UserHistoryManager.LogJob(Common.UserHistoryJobs.Sync, "Re-Synchronisation");
                    dialog.Hide();
                    DoResyncData(list, false);
                }

            };
            // Same flow as SaveClose, but with a stronger warning and withDeleteAll set to true,
            // so local rows are removed before the fetch.
            dialog.DoDelete = async () =>
            {
                var list = TableListHelper.GetTableTypeList(dialog.SelectedItems);
                var synchronizer = new DataSynchronizer();

                if (list.Count > 0)
                {
                    var response = await DisplayAlert(BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Hint52), "Wollen Sie die Synchronisation neu starten?\nBeachten Sie dass alle Daten aus TELRIRIX-Mobil gelöscht und aus TELRIRIX-Control neu geholt werden.\n\nDiese Synchronisation kann je nach der Gerät-Kapazität länger dauern.",
                    BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Yes53),
                    BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_No54));

                    if (!response)
                        return;
                    Common.UserHistoryManager.LogJob(Common.UserHistoryJobs.Sync, "Löschen & Re-Synchronisation");
                    dialog.Hide();
                    DoResyncData(list, true);
                }

            };
        }

        /// <summary>
        /// After confirmation, deletes every scheduler resource and category row and then removes
        /// the sync data for scheduler_category, scheduler_resource and scheduler_resource_user, so
        /// these tables are fetched again.
        /// </summary>
        private async void DeleteSchedulerResource()
        {
            var response = await DisplayAlert(BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Hint52), "Möchten Sie die Planeinheiten bzw. Kategorien wirklich neu synchronisieren?",
            BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Yes53),
            BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_No54));
            if (response)
            {
                using (var d = UserDialogs.Loading(TranslationType.Mobile_Generic_Wait206))
                {
                    await Task.Delay(50);
                    var resources = RepositoryItem.SchedulerResource.All();
                    var categories = RepositoryItem.SchedulerCategory.All();
                    // All removals are committed in one write transaction. The sync data is
                    // removed only after the commit.
                    using (ITableTransaction transaction = CommonSettings.DbRepository.BeginWrite())
                    {
                        foreach (var item in resources)
                        {
                            CommonSettings.DbRepository.Remove(item);
                        }
                        foreach (var item in categories)
                        {
                            CommonSettings.DbRepository.Remove(item);
                        }
                        transaction.Commit();
                    }
                    SyncDataRepository.RemoveSyncData(typeof(scheduler_category));
                    SyncDataRepository.RemoveSyncData(typeof(scheduler_resource));
                    SyncDataRepository.RemoveSyncData(typeof(scheduler_resource_user));
                }
            }

        }


        /// <summary>
        /// Builds text such as "3 von 12: customer". When ObjectCount is above 0, the rate is
        /// rounded to two decimals and appended: 41.666 per second and 250 objects give " (41.67
        /// pro Sek. / 250 Gesamt)".
        /// </summary>
        private void ShowSyncStatus(DorveRio.Sync.SyncProgressInfo info)
        {
            var text = info.TableIndex + " von " + info.TableCount + ": " + info.Table;
            if (info.ObjectCount > 0)
            {
                text += " (" + Math.Round(info.ObjectsPerSecond, 2) + " pro Sek. / " + info.ObjectCount + " Gesamt)";
            }
            m_StatusLabel.Text = text;
        }

        /// <summary>
        /// Runs a full sync. It is refused in demo mode and when no registration date is set. It
        /// reports the result, then either goes to the login page (after registration) or calls
        /// AfterSync and pops the page.
        /// </summary>
        public async void OnSyncButtonClicked(object sender, EventArgs e)
        {
            if (DeviceConfig.IsDemoModeActive)
            {
                await DisplayAlert(BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Hint52), BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_SyncPage_Sync_011214), BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Ok45));
                return;
            }

            // The sync job is logged before the registration check, so a refused attempt is still
            // recorded.
            Common.UserHistoryManager.LogJob(Common.UserHistoryJobs.Sync, "");

            if (DeviceConfig.RegistrationDate == null)
            {
                await DisplayAlert(BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Error42), BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Synchronisation_MoveBeforeSync_Error_Message374), BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Ok45));
                return;
            }

            // Captured here so the success message can show how long the sync took, from the tap
            // to the end.
            var start_time = DateTimeOffset.Now;
            var synchronizer = new DataSynchronizer();
            synchronizer.ProgressChanged = (info =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    ShowSyncStatus(info);

                });
            });
            var error_msg = string.Empty;

            // The UI changes and the sync run in a posted main-thread callback, so the handler
            // returns before the sync begins.
            Device.BeginInvokeOnMainThread(async () =>
            {

                m_StatusLabel.Text = BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Synchronisation_RefreshData587);
                m_SyncButton.SetButtonText(BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Wait206));
                m_SyncButton.IsEnabled = false;
                m_WithArticleCheckBox.IsEnabled = false;
                bool ok = false;
                try
                {
                    // On UWP the bar is animated to 0.99 over 578 ms and reset to 0, and then Sync
                    // runs on the UI thread. Other platforms run Sync with Task.Run and leave the
                    // bar at its current value.
                    if (CommonSettings.IsUWP)
                    {
                        await m_ProgressBar.ProgressTo(0.99, 578, Easing.Linear);
                        m_ProgressBar.Progress = 0;
                        ok = synchronizer.Sync(out error_msg, m_WithArticleCheckBox.IsChecked);

                    }
                    else
                    {
                        ok = await Task.Run(() => synchronizer.Sync(out error_msg, m_WithArticleCheckBox.IsChecked));

                    }

                }
                catch (Exception ex)
                {
                    SaveErrorJournal.SaveError("OnSyncButtonClicked: " + error_msg + "\n" + ex.Message);
                }

                // ok with a non-empty error_msg still counts as success: the message is shown as
                // information and the flow continues with navigation.
                if (ok)
                {
                    if (string.IsNullOrEmpty(error_msg))
                    {
                        var items = SyncObjectList.GetSyncListObject();
                        // If OpenSyncCount is above 0 after the list is rebuilt, a warning that
                        // not all data was synchronized replaces the success message with its
                        // timestamps.
                        if (SyncObjectList.OpenSyncCount > 0)
                        {
                            await DisplayAlert(BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Information41),
                            "Alle Daten wurden nicht synchronisiert. Bitte prüfen Sie die Daten in Einstellung/Zum synchronisieren",
                            BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Ok45));
                        }
                        else
                        {
                            await DisplayAlert(BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Information41),
                            BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Syncing_SynchronizeDataCorrectly_End_Title153) + "\nstart=" + start_time.ToFullDateFormat() + "\nend=" + DateTimeOffset.Now.ToFullDateFormat(),
                            BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Ok45));
                        }
                    }
                    else
                    {
                        await DisplayAlert(BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Information41), error_msg, BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Ok45));
                    }

                    // After registration, a hint is shown and MainPage is replaced with a new
                    // navigation page holding a LoginPage. AfterSync is not called on this path.
                    if (m_IsSyncAfterRegistration)
                    {
                        await DisplayAlert(BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Information41),
                        BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Registration_CorrectlyRegister_Hint568),
                        BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Ok45));
                        Application.Current.MainPage = new TELRIRIXNavigationPage(new LoginPage(false))
                        {
                            BarBackgroundColor = DorveRio.Common.Stylesheet.HeaderBackColor,
                        };
                    }
                    else
                    {
                        AfterSync?.Invoke(true);
                        PopPage();
                    }
                }
                else
                {
                    // Failure re-enables the controls, writes error_msg to the error journal and
                    // shows it under an error title.
                    m_SyncButton.IsEnabled = true;
                    m_WithArticleCheckBox.IsEnabled = true;
                    m_SyncButton.Text = BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Syncing_SynchronizeData_Finished_Sync158);
                    SaveErrorJournal.SaveError(error_msg);
                    await DisplayAlert(BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Error42), error_msg, BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_Generic_Ok45));
                }
                // Runs after both branches, including after PopPage or after MainPage was
                // replaced, and resets the button and status texts to their idle values.
                m_SyncButton.SetButtonText(BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_SyncPage_Sync38));
                m_StatusLabel.Text = BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Mobile_SyncPage_Status41);
            });
        }



    }
}
