/*
 * Drives the app's login screen and the hand-off into the main application. The constructor loads
 * all users and companies from the repositories, builds the controls, and preselects the last used
 * company and the last logged-in user. Choosing a user sets the username label's Text and then its
 * BindingContext, and that change resolves the user object, sets the remember switch and may
 * pre-fill the PIN. A login compares the PIN, stores the remember flag and, outside demo mode, may
 * resync first. It then publishes the user through LoginHelper, reloads permissions, and either
 * restores a waiting page or installs a new master-detail navigation page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DorveRio.BaseObjects;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Dialog;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Pages.SettingPage;
using DorveRio.Ui.Pages.Tile;
using DorveRio.Ui.Utilities;
using Calnotor.ERP.Shared;

using DorveRio.Sync;
using Xamarin.Forms;
using Rg.Plugins.Popup.Extensions;

namespace DorveRio.Ui.Pages
{
    /// <summary>
    /// Login page holding the loaded users and companies, the selection made on screen, and an
    /// optional page to restore after a resume login.
    /// </summary>
    public class LoginPage : TELRIRIXContentPage
    {
        /// <summary>
        /// Filled in the same loop that fills the company picker, so both hold the companies in
        /// repository order; lookups still match by full_name text, not by index.
        /// </summary>
        private List<company> m_CompanyList;
        /// <summary>
        /// Used to turn the username shown in the label back into a user object; an empty list
        /// triggers the resync prompt.
        /// </summary>
        private List<user> m_UserList;

        private TELRIRIXEntryPickerLayout m_CompanyPicker;
        private StackLayout m_UsernameLayout;
        private TELRIRIXLabel m_UserLabel;
        private TELRIRIXEntry m_PinEntry;
        private TELRIRIXSwitch m_SavePasswordSwitch;
        private ProgressBar m_ProgressBar;
        private TELRIRIXButton m_LoginButton;
        private SubMenuToolBar m_SubMenu;

        /// <summary>
        /// Set by the username binding handler, the user selection page or the constructor's
        /// last-user restore; login is refused while it is null.
        /// </summary>
        private user m_SelectedUser;
        private company m_SelectedCompany;

        /// <summary>
        /// When resume mode is on and this is non-null, a successful login makes this page the main
        /// page instead of building a new master-detail page.
        /// </summary>
        private Page m_ShowPageAfterResume;
        private bool m_IsEnableOnResume;


        public LoginPage(bool isEnableOnResume = false, Page showPageAfterResume = null)
            : base()
        {
            // Runs before any control is created, ahead of the translated texts and style values
            // the controls below read.
            Fontsheet.SetMobilDefauftConfig();
            Common.Style.Translation.SetTranslation();

            CommonSettings.AutoTimeFrame.ResetAutoTimeObjects();

            m_CompanyList = new List<company>();
            m_UserList = new List<user>();

            m_IsEnableOnResume = isEnableOnResume;
            m_ShowPageAfterResume = showPageAfterResume;


            m_SubMenu = new SubMenuToolBar();

            m_SubMenu.IsVisible = true;
            m_UserLabel = new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.USERNAME), false, false) { HorizontalOptions = LayoutOptions.Start };

            // Every user selection sets Text first and BindingContext second, because this handler
            // compares the label's Text against the user list.
            m_UserLabel.BindingContextChanged += OnUsernameBindingContextChanged;

            m_UsernameLayout = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = {
                    m_UserLabel,
                    new Image() {
                        Source=ImageSource.FromFile("control_next_color.png"),
                        HeightRequest= Fontsheet.DefaultImgWidth,
                        WidthRequest=Fontsheet.DefaultImgWidth,
                        HorizontalOptions = LayoutOptions.EndAndExpand}
                }
            };

            // The tap is attached to the whole username row, label and arrow image together, and
            // opens the user selection list.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += ShowSelectListPage;
            m_UsernameLayout.GestureRecognizers.Add(tapGestureRecognizer);

            m_CompanyPicker = new TELRIRIXEntryPickerLayout(TranslationManager.GetTranslation(TranslationType.COMPANY), TranslationManager.GetTranslation(TranslationType.COMPANY), true);
            m_CompanyPicker.Picker.SelectedIndexChanged += OnCompanyPickerSelectedIndexChanged;
            m_PinEntry = new TELRIRIXEntry()
            {
                Placeholder = TranslationManager.GetTranslation(TranslationType.PIN),
                IsPassword = true,
                Keyboard = Keyboard.Numeric,
            };
            m_SavePasswordSwitch = new TELRIRIXSwitch(TranslationManager.GetTranslation(TranslationType.REMEMBER_PIN), false);
            //Scale Switch because it is high for Webapp Design
            m_SavePasswordSwitch.Switch.Scale = 0.9;

            m_ProgressBar = new ProgressBar() { Progress = 0, IsVisible = false };
            m_LoginButton = new TELRIRIXButton();
            m_LoginButton.SetButtonColor(Stylesheet.HeaderBackColor, Color.White);
            m_LoginButton.SetButtonText(TranslationManager.GetTranslation(TranslationType.PIN_LOGIN));
            m_LoginButton.Clicked += OnLoginButtonClicked;

            // Pressing the keyboard's completion key in the PIN field runs the same login path as
            // the button, with null event args.
            m_PinEntry.Completed += (s, e) =>
            {
                OnLoginButtonClicked(m_LoginButton, null);
            };

            m_UserList = RepositoryItem.UserItem.All().ToList();

            // A company whose address_id is null is added to the picker as a null item, keeping
            // list and picker the same length.
            foreach (var item in RepositoryItem.Company.All())
            {
                m_CompanyList.Add(item);
                m_CompanyPicker.Picker.Items.Add(item.address_id?.full_name);
            }
            // CheckUserList is async void and not awaited, so the constructor carries on while its
            // prompt may still be open.
            CheckUserList();
            CheckCompanyList();


            var LastUsedCompany = DeviceConfig.LastUsedCompany;
            if (LastUsedCompany != null)
            {
                // IndexOf returns -1 when the saved company's name is no longer in the picker,
                // which leaves nothing selected; a match raises SelectedIndexChanged, which sets
                // m_SelectedCompany.
                m_CompanyPicker.Picker.SelectedIndex = m_CompanyPicker.Picker.Items.IndexOf(LastUsedCompany.address_id?.full_name);
            }
            var LastLoggedUser = DeviceConfig.LastLoggedUser;
            // In demo mode with no remembered user, a fixed user id from the repository is used as
            // the preselected user.
            if (DeviceConfig.IsDemoModeActive && LastLoggedUser == null)
            {
                LastLoggedUser = RepositoryItem.UserItem.FindUserById(2);
            }
            if (LastLoggedUser != null)
            {
                // Setting BindingContext after Text triggers OnUsernameBindingContextChanged,
                // which sets the remember switch and may put a saved PIN into the entry.
                m_SelectedUser = LastLoggedUser;
                m_UserLabel.Text = m_SelectedUser.username;
                m_UserLabel.BindingContext = m_SelectedUser.username;
            }

            Utils.HideNotificationMessage(5);
            this.BackgroundImageSource = "telririx_background.png";
            RenderTitle(string.Empty);
            RenderPage();

        }

        /// <summary>
        /// Drops references to the lists and most controls; the sub menu, username row and label,
        /// and the selected user and company are kept.
        /// </summary>
        public override void DisposePage()
        {
            m_CompanyList = null;
            m_UserList = null;
            m_CompanyPicker = null;
            m_PinEntry = null;
            m_SavePasswordSwitch = null;
            m_ProgressBar = null;
            m_LoginButton = null;

        }

        /// <summary>
        /// Uses controls the constructor must already have created; rebuilding replaces the whole
        /// page content.
        /// </summary>
        public override void RenderPage()
        {
            var loginFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.LOGIN), string.Empty, "")
            {
                Padding = new Thickness(20, 20)
            };

            // Rows appear top to bottom in argument order: username row, PIN, a 5-unit spacer,
            // remember switch, an empty filler, login button, another spacer and the progress bar.
            loginFrame.AddLayout(
                    DataLayoutProvider.GetViewWithIcon("control_username.png", m_UsernameLayout),
                    DataLayoutProvider.GetViewWithIcon("control_lock.png", m_PinEntry),
                    new StackLayout() { Children = { new BoxView() { HeightRequest = 5 } } },

                    m_SavePasswordSwitch,
                    DataLayoutProvider.GetEmptyComponent(),
                    new StackLayout() { Children = { m_LoginButton } },
                    new StackLayout() { Children = { new BoxView() { HeightRequest = 5 } } },
                    new StackLayout() { Children = { m_ProgressBar } }
                );

            var content = new StackLayout()
            {
                Padding = 0,
                Spacing = 0,
                Children = {
                    m_SubMenu,
                    new ScrollView()
                    {
                        Content=new StackLayout() {
                            Padding = new Thickness(40,10,40,10),
                            Spacing=15,
                            Children =
                            {
                                new Image() { Source=ImageSource.FromFile("telririx_logo.png"),HorizontalOptions=LayoutOptions.CenterAndExpand},
                                loginFrame
                            }
                        }
                    }

                }
            };

            this.Content = content;
        }
        /// <summary>
        /// Renders the toolbar.
        /// </summary>
        public override void RenderToolbar()
        {
            // Both menus are cleared first because this runs on every appearance and after a user
            // resync, so items would otherwise pile up.
            this.ToolbarItems.Clear();
            m_SubMenu.ClearMenu();

            // In demo mode only the delete-demo-data entry and the about entry are offered;
            // settings, user resync and the edition switch appear only outside demo mode.
            if (DeviceConfig.IsDemoModeActive)
            {
                m_SubMenu.IsVisible = true;
                m_SubMenu.AddSubMenu(TranslationManager.GetTranslation(TranslationType.DELETE_DEMO_DATA), () => DeleteDefaultData(), true);
            }
            else
            {
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.SETTINGS), "menu_settings.png", () =>
                {
                    PushPage(new ConnectionSettingsPage(false));
                }, ToolbarItemOrder.Primary, 0));

                m_SubMenu.AddSubMenu(TranslationManager.GetTranslation(TranslationType.RESYNC_USERS), () => ReSyncUsersBtnClick(), true);

                if (FeatureManager.Instance.IsInternalSalesEdition)
                {
                    m_SubMenu.AddSubMenu("TELRIRIX-Mobil Edition", () => ShowIsInternalSalesEditionSelect(), true);
                }
            }
            // The about entry is added in both modes, always as the last sub-menu entry.
            m_SubMenu.AddSubMenu(TranslationManager.GetTranslation(TranslationType.ABOUT_THIS_INFO), () => PushPage(new AboutPage()), false);
        }
        /// <summary>
        /// Called when [appearing].
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            //Only Focus when Last User has Save Password = false
            if (DeviceConfig.LastLoggedUser != null)
            {
                // The PIN field gets focus only when the remembered user has not saved a PIN, so a
                // pre-filled PIN is not put in front of the keyboard.
                var LastUsedUser = DeviceConfig.LastLoggedUser;
                if (LastUsedUser != null && LastUsedUser.savepin == false)
                {
                    m_PinEntry.Focus();
                }
            }
            // The title is rebuilt on each appearance so it reflects the current feature edition
            // and version.
            RenderTitle(CommonSettings.GetMobileFeatureName(false) + VersionInfo.ShowableMobileVersion);
            RenderToolbar();
        }

        private void OnUsernameBindingContextChanged(object sender, EventArgs e)
        {
            // The PIN is cleared first, so a user without a saved PIN never inherits the previous
            // user's PIN.
            m_PinEntry.Text = string.Empty;
            // Every user is checked and no loop exits early, so with duplicate usernames the last
            // match wins; with no match the previous m_SelectedUser stays and the PIN stays empty.
            foreach (var item in m_UserList)
            {
                if (item.username == m_UserLabel.Text)
                {
                    m_SelectedUser = item;
                    m_SavePasswordSwitch.Switch.IsToggled = m_SelectedUser.savepin;
                    if (m_SelectedUser.savepin)
                    {
                        // Example: selecting a user whose savepin is true and pin is "1234" turns
                        // the switch on and puts "1234" into the entry.
                        m_PinEntry.Text = m_SelectedUser.pin;
                    }
                }
            }
        }

        private void ShowSelectListPage(object sender, EventArgs e)
        {
            // Opens a single-list selection page over all users from the user repository, rendered
            // with the user template.
            var select_page = new SelectListPage<user>(TranslationManager.GetTranslation(TranslationType.USERNAME), RepositoryItem.UserItem, UserTemplate.GetUserTemplate, false, false, false);

            PushPage(select_page);

            // The close callback is attached after the push and runs when the page closes; it
            // takes the first selected item and ignores a close with no selection.
            select_page.PageClose = () =>
            {
                if (select_page.SelectedObjects.Count > 0)
                {
                    var objects = select_page.SelectedObjects;

                    m_SelectedUser = objects.First().Item;

                    m_UserLabel.Text = m_SelectedUser.username;
                    m_UserLabel.BindingContext = m_SelectedUser.username;
                }
            };
        }


        /// <summary>
        /// Finds the company whose full_name equals the selected picker text and keeps the first
        /// match.
        /// </summary>
        private void OnCompanyPickerSelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (var item in m_CompanyList)
            {
                if (item.address_id?.full_name == m_CompanyPicker.Picker.Items[m_CompanyPicker.Picker.SelectedIndex])
                {
                    m_SelectedCompany = item;
                    return;
                }
            }
        }

        /// <summary>
        /// Prompts only when no users are stored; DisplayAlert returns true for the first button,
        /// so only that answer starts a user resync.
        /// </summary>
        private async void CheckUserList()
        {
            if (m_UserList.Count == 0 && await DisplayAlert(TranslationManager.GetTranslation(TranslationType.HINT), TranslationManager.GetTranslation(TranslationType.NO_USER_FOUND_SYNC), TranslationManager.GetTranslation(TranslationType.YES), TranslationManager.GetTranslation(TranslationType.OK)))
            {
                await Resync.ReSyncUsers(this, false);
            }
        }

        private void CheckCompanyList()
        {
            var count = m_CompanyList.Count;

        }

        private async void OnLoginButtonClicked(object sender, EventArgs e)
        {
            // With no user chosen the login stops at an error alert, before any PIN check.
            if (m_SelectedUser == null)
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.ERROR), TranslationManager.GetTranslation(TranslationType.SELECT_USERNAME), TranslationManager.GetTranslation(TranslationType.OK));
                return;
            }
            else if (m_SelectedUser != null && m_SelectedUser.pin == m_PinEntry.Text)
            {
                // The remember flag is written inside a write transaction so the change to the
                // stored user object is persisted when Commit runs.
                using (var trans = CommonSettings.DbRepository.BeginWrite())
                {
                    m_SelectedUser.savepin = m_SavePasswordSwitch.Switch.IsToggled;
                    trans.Commit();
                }

                if (!DeviceConfig.IsDemoModeActive)
                {
                    var lVers = DeviceConfig.LastLoginVersion;
                    if (!string.IsNullOrEmpty(lVers))
                    {
                        var lVersion = new Version(lVers);
                    }
                    else
                    {
                        var lVersion = new Version(0, 0, 0);
                    }
                    // On mobile versions whose minor number is below 4, a notice is shown and
                    // users are resynced with mobile data; if that resync reports failure, login
                    // stops before any config is written.
                    if (VersionInfo.MobileVersion.Minor < 4)
                    {
                        await DisplayAlert("Version Änderung", "ACHTUNG: die Version hat sich geändert, es werden nun die notwendigen Daten vom Server geladen.\n\nDiese Version von TELRIRIX-Mobil benötigt mindestens die TELRIRIX-Control 4.1 Version 1.2.12.", "OK");
                        if (!(await Resync.ReSyncUsers(this, true)))
                        {
                            return;
                        }
                    }
                    // Records the version in three parts, for example 1.3.7, and the login time,
                    // only outside demo mode.
                    DeviceConfig.LastLoginVersion = VersionInfo.MobileVersion.ToString(3);
                    DeviceConfig.LastLoginDate = DateTime.Now;
                }

                // The user and allowed companies are published before the permission store is
                // cleared and reloaded.
                LoginHelper.SetConfigData(m_SelectedUser);

                UserPermissionRepository.RemovePermission();
                PermissionManager.Load();
                // A resume login returns here, skipping the demo registration date, the data
                // cleanup and the creation of a new master-detail page.
                if(m_IsEnableOnResume && m_ShowPageAfterResume != null)
                {
                    Application.Current.MainPage = m_ShowPageAfterResume;
                    return;
                }

                if (DeviceConfig.IsDemoModeActive)
                {
                    // The demo registration date is written once, on the first demo login, and
                    // kept after that.
                    if (!DeviceConfig.RegistrationDate.HasValue)
                    {
                        DeviceConfig.RegistrationDate = DateTimeOffset.Now;
                    }
                }

                LoginHelper.RemoveUnNecessaryData();

                // On UWP the progress bar animates to 0.99 over 435 ms before the main page is
                // swapped on the main thread; elsewhere a loading dialog is shown while the new
                // pages are built.
                if (CommonSettings.IsUWP)
                {
                    m_ProgressBar.IsVisible = true;
                    await m_ProgressBar.ProgressTo(0.99, 435, Easing.CubicInOut);

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        CommonSettings.MasterDetailPage = new MasterDetail();
                        Application.Current.MainPage = new TELRIRIXNavigationPage(CommonSettings.MasterDetailPage);

                    });
                }
                else
                {

                    using (UserDialogs.Loading(TranslationType.PROGRESS_PROCEED))
                    {
                        // Waits 100 ms while the loading overlay is displayed before building the
                        // master-detail page.
                        await Task.Delay(100);
                        CommonSettings.MasterDetailPage = new MasterDetail();
                        Application.Current.MainPage = new TELRIRIXNavigationPage(CommonSettings.MasterDetailPage);
                    }
                }


            }
            else
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.ERROR), TranslationManager.GetTranslation(TranslationType.INVALID_USERNAME_PIN), TranslationManager.GetTranslation(TranslationType.OK));
            }
        }

        private async void ShowIsInternalSalesEditionSelect()
        {
            if (FeatureManager.Instance.IsInternalSalesEdition)
            {
                // Offers three fixed edition names; the callback is attached after the popup is
                // pushed and maps the chosen text to the matching feature set.
                var dialog = new StringListDialog(new[] { "Enterprise", "Profi", "Standard" }, false, false, "TELRIRIX-Mobil Edition - " + TranslationManager.GetTranslation(TranslationType.CHOOSE));
                await Navigation.PushPopupAsync(dialog);
                dialog.SelectedText = (txt) =>
                {
                    if (txt == "Enterprise")
                    {
                        FeatureManager.Instance.ChangeAndLoad(MobileFeatures.ENTERPRISE);
                    }
                    else if (txt == "Profi")
                    {
                        FeatureManager.Instance.ChangeAndLoad(MobileFeatures.PROFI);
                    }
                    else if (txt == "Standard")
                    {
                        FeatureManager.Instance.ChangeAndLoad(MobileFeatures.STANDARD);
                    }
                    // Runs for any returned text, including one matching none of the three names,
                    // in which case the features are left unchanged and only the title is redrawn.
                    RenderTitle(CommonSettings.GetMobileFeatureName(false) + VersionInfo.ShowableMobileVersion);
                };
            }
        }

        /// <summary>
        /// After a successful resync the title is refreshed; the toolbar is rebuilt only in the
        /// internal sales edition, the only case with the edition entry.
        /// </summary>
        private async void ReSyncUsersBtnClick()
        {
            if (await Resync.ReSyncUsers(this))
            {
                RenderTitle(CommonSettings.GetMobileFeatureName(false) + VersionInfo.ShowableMobileVersion);
                if (FeatureManager.Instance.IsInternalSalesEdition)
                {
                    RenderToolbar();
                }
            }
        }

        /// <summary>
        /// Returns true only when device authorization reports AUTHORIZED; demo mode, an
        /// authorization error message or any other state gives false after an alert.
        /// </summary>
        private async Task<bool> ReSyncUsers(bool isLoadMobileData = false)
        {
            if (DeviceConfig.IsDemoModeActive)
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.ERROR), TranslationManager.GetTranslation(TranslationType.ACTION_FORBIDDEN_DEMO_DATA_ACTIVE), TranslationManager.GetTranslation(TranslationType.AB));
                return false;
            }
            using (UserDialogs.Loading(TranslationType.PROGRESS_PROCEED))
            {

                // The short delay comes before the synchronous authorization call, while the
                // loading dialog is open.
                await Task.Delay(50);


                string msg = string.Empty;
                // The out message carries the error text; when it is empty, the alert text comes
                // from the authorization state, or a connection hint is shown when mobile data is
                // loaded.
                var state = DataSynchronizer.DeviceAuthorization(out msg);

                if (state == DeviceAuthorizationState.AUTHORIZED)
                {
                    // With isLoadMobileData true a successful authorization shows no message, so a
                    // calling flow can continue silently.
                    if (isLoadMobileData == false)
                    {

                        if (CommonSettings.IsUWP)
                        {
                            UserDialogs.ShowMessage(TranslationType.GET_LOGIN_DATA_OK);
                           
                        }
                        else
                        {
                            await DisplayAlert(TranslationManager.GetTranslation(TranslationType.INFO), AuthorizationSyncState.GetAuthorizationSyncStateMessage(state, true), TranslationManager.GetTranslation(TranslationType.AB));
                        }
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(msg))
                    {
                        if (isLoadMobileData == false)
                        {
                            await DisplayAlert(TranslationManager.GetTranslation(TranslationType.INFO), AuthorizationSyncState.GetAuthorizationSyncStateMessage(state, true), TranslationManager.GetTranslation(TranslationType.AB));
                        }
                        else
                        {
                            await DisplayAlert(TranslationManager.GetTranslation(TranslationType.INFO), "Server nicht erreichbar?\nÜberprüfen Sie bitte die Gerät-Verbindungseinstellungen.", TranslationManager.GetTranslation(TranslationType.AB));
                        }
                        return false;
                    }
                    else
                    {
                        await DisplayAlert(TranslationManager.GetTranslation(TranslationType.INFO), msg, TranslationManager.GetTranslation(TranslationType.AB));                     
                        return false;
                    }

                }
            }
            return true;
        }

        /// <summary>
        /// Asks for confirmation first; only a yes answer clears the demo data, and that call also
        /// closes the app.
        /// </summary>
        private async void DeleteDefaultData()
        {
            if (!await DisplayAlert(TranslationManager.GetTranslation(TranslationType.ERROR), "Musterdaten: " + TranslationManager.GetTranslation(TranslationType.DEMO_MODE_DATA_DELETE_INFO), TranslationManager.GetTranslation(TranslationType.YES), TranslationManager.GetTranslation(TranslationType.NO)))
            {
                return;
            }

            using (UserDialogs.Loading(TranslationType.PROGRESS_PROCEED))
            {
                await Task.Delay(50);

                Repository.Default.ClearDefaultData.ClearDataAndCloseApp();
            }
        }
    }

    /// <summary>
    /// Static steps shared by the login flow: publishing the logged-in user to the config stores
    /// and removing stale data.
    /// </summary>
    public static class LoginHelper
    {
        public static void SetConfigData(user loginUser)
        {
            //Do Settings are in a different Dll
            ResourceNames.Repository = CommonSettings.DbRepository;
            // The same user object is stored both in the global data and in the device config, the
            // latter read back as the last logged user on the next start.
            Do.ConfigGlobalData.LastLoggedUser = loginUser;
            Do.ConfigGlobalData.MobilDocPath = CommonSettings.TELRIRIXMobilDocPath;
            DeviceConfig.LastLoggedUser = loginUser;
            // The first call gets every company the user may use; the second narrows that list, so
            // the order of the two lines matters.
            CommonSettings.AllAllowedCompany = RepositoryItem.Company.GetUserAllowedCompany();
            CommonSettings.AllowedCompany = RepositoryItem.Company.GetUserAllowedCompany(CommonSettings.AllAllowedCompany);
        }

        /// <summary>
        /// Deletes temporary files through the platform service, then old error journal entries,
        /// then documents of objects that were deleted.
        /// </summary>
        public static void RemoveUnNecessaryData()
        {
            DependencyService.Get<INativeFunctions>().DeleteFileFromTmp();

            ErrorJournalHelper.DeleteOldData();

            FileRefRepository.DeleteDocFromDeletedObject();
        }
    }
}
