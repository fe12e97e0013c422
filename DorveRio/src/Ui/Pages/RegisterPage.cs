/*
 * Registration screen with one button that sends an authorization request for the device, plus a
 * progress bar and a status label. A click disables the button, plays a short progress animation,
 * then queries DataSynchronizer.DeviceAuthorization the same way
 * DeviceAuthorizationCheck.CheckAuthorization does. A pending or unregistered device re-enables
 * the button with a retry caption and an explanatory status text, while a registered device opens
 * SyncPage. The constructor creates the controls before RenderPage, which places them into the
 * layout.
 */
using System;

using Xamarin.Forms;

using DorveRio.Ui.Component;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Extensions;
using DorveRio.Common;
using DorveRio.Sync;
using Calnotor.ERP.Shared;
using DorveRio.Ui.Dialog;
using System.Threading.Tasks;
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Ui.Pages
{
    public class RegisterPage : TELRIRIXContentPage
    {
        /// <summary>
        /// Kept as fields because the click handler updates them after construction.
        /// </summary>
        private TELRIRIXButton m_RegisterButton = null;
        private ProgressBar m_ProgressBar = null;
        private TELRIRIXLabel m_StatusLabel = null;

        /// <summary>
        /// The controls must exist before RenderPage runs, because the layout adds these field
        /// instances as children; rendering first would hand the layout null controls.
        /// </summary>
        public RegisterPage()
        {
            this.m_RegisterButton = new TELRIRIXButton();
            this.m_RegisterButton.SetButtonColor(Stylesheet.ActionNormalColor, Color.White);
            this.m_RegisterButton.SetButtonText(TranslationManager.GetTranslation(TranslationType.Page_RegisterAgainTitle));
            this.m_RegisterButton.Clicked += OnRegisterButtonClicked;

            this.m_ProgressBar = new ProgressBar { Progress = 0.0 };
            this.m_StatusLabel = new TELRIRIXLabel("", false, false) { Text = String.Empty };

            this.BackgroundImageSource = "telririx_background.png";

            this.RenderTitle(TranslationManager.GetTranslation(TranslationType.Page_RegisterTitle));
            this.RenderToolbar();
            this.RenderPage();
        }

        /// <summary>
        /// Only drops the page's references to its controls. The click handler dereferences all
        /// three fields, so it must not run after this.
        /// </summary>
        public override void DisposePage()
        {
            this.m_RegisterButton = null;
            this.m_ProgressBar = null;
            this.m_StatusLabel = null;
        }

        public override void RenderPage()
        {   
            var infoframe = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Page_RegisterTitle), String.Empty);
            StackLayout buttonlayout = new StackLayout
            {
                Children =
                {
                    DataLayoutProvider.GetEmptyComponent(),

                    new StackLayout
                    {
                        Children = { this.m_RegisterButton }
                    },

                    DataLayoutProvider.GetEmptyComponent(),

                    new StackLayout
                    {
                        Children = { this.m_ProgressBar }
                    },

                    new StackLayout
                    {
                        Children = { this.m_StatusLabel }
                    }
                }
            };

            infoframe.AddLayout(buttonlayout);


            var scroll = new ScrollView();
            scroll.Content = new StackLayout
            {
                Spacing = 20,
                Padding = 35,

                Children =
                {
                    new Image { Source = ImageSource.FromFile("telririx_logo.png"), HorizontalOptions = LayoutOptions.CenterAndExpand },

                    DataLayoutProvider.GetEmptyComponent(),

                    infoframe
                }
            };


            this.Content = scroll;

        }

        public override void RenderTitle(String title)
        {
            this.Title = title;
        }

        public override void RenderToolbar()
        {
        }

        async void OnRegisterButtonClicked(object sender, EventArgs e)
        {
            // Log Job
            UserHistoryManager.LogJob(UserHistoryJobs.Register, String.Empty);

            this.m_StatusLabel.Text = TranslationManager.GetTranslation(TranslationType.Page_RegisterOnlineWaitText);
            // The button stays disabled until the request finishes, so a second tap cannot start a
            // parallel request; every handled state below enables it again.
            this.m_RegisterButton.IsEnabled = false;

            // Awaiting the animation delays the authorization request by about 681 ms. The bar
            // then jumps back to 0 instead of showing real progress.
            await this.m_ProgressBar.ProgressTo(0.99, 681, Easing.Linear);
            this.m_ProgressBar.Progress = 0.0;

            String msg = String.Empty;
            DeviceAuthorizationState? device_state = DeviceAuthorizationState.WaitForAuthorization;

            if (!CommonSettings.IsUWP)
            {
                using (var ld = UserDialogs.Loading(TranslationType.SyncReSyncAllText))
                {
                    // Yields briefly so the loading overlay can appear before the synchronous call
                    // holds the UI thread.
                    await Task.Delay(50);
                    device_state = DataSynchronizer.DeviceAuthorization(out msg);
                }
            }
            else
                device_state = DataSynchronizer.DeviceAuthorization(out msg); //synchron für UWP

            // An error message is shown first, but the switch below still runs on the returned
            // state.
            if (!String.IsNullOrEmpty(msg))
                await this.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), msg, TranslationManager.GetTranslation(TranslationType.Ok));

            // WaitForAuthorization and NotYetRegistered both allow another attempt and differ only
            // in the status text. Registered re-enables the button and pushes a fresh SyncPage.
            switch (device_state)
            {
                case DeviceAuthorizationState.WaitForAuthorization:
                    this.m_RegisterButton.IsEnabled = true;
                    this.m_RegisterButton.Text = TranslationManager.GetTranslation(TranslationType.Page_RegisterAgainButton);
                    this.m_StatusLabel.Text = TranslationManager.GetTranslation(TranslationType.Page_RegisterWaitForReleaseText);
                    break;

                case DeviceAuthorizationState.NotYetRegistered:
                    this.m_RegisterButton.IsEnabled = true;
                    this.m_RegisterButton.Text = TranslationManager.GetTranslation(TranslationType.Page_RegisterAgainButton);
                    this.m_StatusLabel.Text = TranslationManager.GetTranslation(TranslationType.Page_RegisterNoDataText);
                    break;

                case DeviceAuthorizationState.Registered:
                    {
                        this.m_RegisterButton.IsEnabled = true;

                        SyncPage syncPage = new SyncPage(true);
                        this.PushPage(syncPage);
                    }
                    break;

                default:
                    // Any other state, including a null result, raises an exception naming the
                    // state, and the button then stays disabled.
                    throw new Exception(device_state.ToString() + " is not handled.");
            }
        }
    }
}
