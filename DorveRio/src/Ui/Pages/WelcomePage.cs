/*
 * Shows the first-run welcome screen and sends the user either into real setup or into demo mode.
 * The constructor prepares fonts and translations, builds the two action buttons and renders the
 * page. RenderPage lays out the logo, contact cells, version and buttons inside a scroll view. The
 * start button leaves demo mode, clearing the demo data after confirmation, and opens the setup
 * assistant. The demo button either creates demo data and opens settings in setup mode or, when
 * demo mode is already on, replaces the whole navigation with the login page.
 */
using System;
using System.IO;
using Acr.UserDialogs;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Sync;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Pages.SettingPage;
using DorveRio.Ui.Pages.TilePage;
using DorveRio.Repository;
using DorveRio.Repository.Default;
using DorveRio.Repositories;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DorveRio.Ui.Pages
{
    public class WelcomePage : TELRIRIXContentPage
    {
        private TELRIRIXButton m_StartButton;
        private TELRIRIXButton m_DemoButton;
        private TELRIRIXLabel m_TitleLabel;

        public WelcomePage()
        {
            NavigationPage.SetHasBackButton(this, false);
            NavigationPage.SetHasNavigationBar(this, false);

            // Font defaults and translations are set up before any GetTranslation call below reads
            // the button and label texts.
            Fontsheet.SetMobilDefauftConfig();
            Common.Style.Translation.SetTranslation();

            BackgroundImageSource = "telririx_background.png";

            m_StartButton = new TELRIRIXButton();
            m_StartButton.SetButtonColor(Stylesheet.ActionNormalColor, Color.White);
            m_StartButton.SetButtonText(TranslationManager.GetTranslation(TranslationType.SetupAssistant_Start));
            m_StartButton.Clicked += OnStartButtonClicked;

            m_DemoButton = new TELRIRIXButton();
            m_DemoButton.SetButtonColor(Stylesheet.ActionNormalColor, Color.White);
            m_DemoButton.SetButtonText(TranslationManager.GetTranslation(TranslationType.SetupAssistant_Demo));
            m_DemoButton.Clicked += OnDemoButtonClicked;

            m_TitleLabel = new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.SetupAssistant_Setting), true, true);
            m_TitleLabel.TextColor = Stylesheet.HeaderLineColor;

            // Rendering runs at the end of the constructor, after both buttons exist, because
            // RenderPage places them in the layout.
            RenderTitle(string.Empty);
            RenderToolbar();
            RenderPage();
        }

        /// <summary>
        /// Drops the control references. RenderPage places m_StartButton and m_DemoButton into the
        /// layout, so it should not run after this.
        /// </summary>
        public override void DisposePage()
        {
            m_StartButton = null;
            m_DemoButton = null;
            m_TitleLabel = null;
        }

        public override void RenderPage()
        {
            // Each contact cell opens the browser, the mail app or the dialer on tap. The
            // OpenAsync tasks are started without being awaited.
            var websiteCell = DataLayoutProvider.GetImageCellLayout("menu_about.png", "www.company.example");
            websiteCell.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() => { Browser.OpenAsync(new Uri("http://www.company.example/")); })
            });
            var emailCell = DataLayoutProvider.GetImageCellLayout("control_mail.png", "support@company.example");
            emailCell.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() => { Launcher.OpenAsync(new Uri("mailto:support@company.example")); })
            });
            var telephoneCell = DataLayoutProvider.GetImageCellLayout("control_telephone_handset.png", "00000/0000-00");
            telephoneCell.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() => { Launcher.OpenAsync(new Uri("tel:00000/0000-00")); })
            });
            // The version text is the translated label followed by VersionInfo.DisplayVersion.
            var versionCell = DataLayoutProvider.GetImageCellLayout("menu_settings.png", string.Format(TranslationManager.GetTranslation(TranslationType.CommonSettingsVersion) + ": " + VersionInfo.DisplayVersion));

            // Spacers and line separators group the frame into the setup text, the contact details
            // with the version, and the two buttons.
            var titleFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.SetupAssistant_Title), string.Empty, "");
            titleFrame.AddLayout(new StackLayout()
                {
                    Children = {
                        new TELRIRIXLabel("", false, false)
                        {
                            Text = TranslationManager.GetTranslation(TranslationType.SetupAssistant_Setting)
                        }
                    }
                }, 
                DataLayoutProvider.GetEmptyComponent(),
                new StackLayout()
                {
                    Children = {DataLayoutProvider.GetLineSeperator() }
                },
                DataLayoutProvider.GetEmptyComponent(),
                websiteCell,
                emailCell,
                telephoneCell,
                versionCell,
                DataLayoutProvider.GetEmptyComponent(),
                new StackLayout()
                {
                    Children = {DataLayoutProvider.GetLineSeperator() }
                },
                DataLayoutProvider.GetEmptyComponent(),
                new StackLayout()
                {
                    Children = {m_StartButton}
                },
                new StackLayout()
                {
                    Children = {m_DemoButton}
                });

            // The whole page scrolls, with the logo centred above the frame.
            Content = new ScrollView()
            {
                Content = new StackLayout()
                {
                    Children = {
                        new Image()
                        {
                            Source = ImageSource.FromFile("telririx_logo.png"),
                            HorizontalOptions =  LayoutOptions.CenterAndExpand
                        },
                        DataLayoutProvider.GetEmptyComponent(), 
                        titleFrame
                    },
                    Spacing = 20,
                    Padding = 35
                }
            };
        }

        public override void RenderToolbar()
        {
        }

        public override void RenderTitle(string title)
        {
            Title = title;
        }

        /// <summary>
        /// async void event handler. With demo mode on, the user must confirm that the demo data
        /// will be deleted.
        /// </summary>
        private async void OnStartButtonClicked(object sender, EventArgs e)
        {
            if (DeviceConfig.IsDemoModeActive == true)
            {
                var isOk = await DisplayAlert(TranslationManager.GetTranslation(TranslationType.HeaderInfo), "Musterdaten: " + TranslationManager.GetTranslation(TranslationType.MessageInfoDataDeleted), TranslationManager.GetTranslation(TranslationType.Yes), TranslationManager.GetTranslation(TranslationType.No));
                // Declining leaves demo mode and its data untouched and stays on this page.
                if (isOk == false)
                    return;

                // The short delay lets the loading dialog appear before
                // ClearDefaultData.ClearDefault runs synchronously.
                using (UserDialogs.Loading(TranslationType.LoadingData))
                {
                    await System.Threading.Tasks.Task.Delay(50);
                    ClearDefaultData.ClearDefault();
                }
            }

            // Reached after confirmation or when demo mode was already off. The flag is cleared
            // before the setup assistant is pushed.
            DeviceConfig.IsDemoModeActive = false;
            PushPage(new SetupAssistantPage());
        }

        /// <summary>
        /// Default data is created only when demo mode is off. With demo mode already on, the
        /// existing demo data is kept and the user goes straight to login.
        /// </summary>
        private void OnDemoButtonClicked(object sender, EventArgs e)
        {
            if (DeviceConfig.IsDemoModeActive == true)
            {
                // Replacing MainPage discards the current navigation stack instead of pushing onto
                // it.
                Application.Current.MainPage = new TELRIRIXNavigationPage(new LoginPage())
                {
                    BarBackgroundColor = Stylesheet.HeaderBackColor
                };
            }
            else
            {
                // The import is logged first. Then the demo flag is set before default data and
                // permissions are created and the settings page opens in setup and demo mode.
                UserHistoryManager.LogJob(UserHistoryJobs.Import, "DefaultData");
                DeviceConfig.IsDemoModeActive = true;
                DefaultData.Create();
                DefaultPermissions.Create();
                PushPage(new CommonSettingsPage(isSetupModeActive: true, isDemoModeActive: true));
            }
        }
    }
}
