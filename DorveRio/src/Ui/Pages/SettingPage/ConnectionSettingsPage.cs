/*
 * Builds the connection settings page, where the user edits a public server host and, optionally,
 * a separate private host and network name used when Wi-Fi is active. Each value lives both in a
 * label and in DeviceConfig, and every edit dialog writes the two together, so the labels mirror
 * the stored configuration. Host entries are normalized to "address:port", with 8089 as the
 * default port. A checkbox shows or hides the private frames and controls when the private values
 * are cleared, which differs between setup mode and normal use. In setup mode a Next button
 * requires a public host and then continues to registration.
 */
using Xamarin.Forms;

using DorveRio.Ui.Dialog;
using DorveRio.BaseObjects.Translation;
using DorveRio.Objects;
using DorveRio.Common;
using Rg.Plugins.Popup.Extensions;
using DorveRio.Ui.Component;
using System;
using DorveRio.Ui.Layout;
using DeviceConfig = DorveRio.Common.DeviceConfig;

namespace DorveRio.Ui.Pages.SettingPage
{
    public class ConnectionSettingsPage : Extensions.TELRIRIXContentPage
    {
        #region Attributes

        /// <summary>
        /// Labels start with the stored DeviceConfig values and are kept in step with them by the
        /// edit handlers.
        /// </summary>
        private TELRIRIXLabel m_PublicHostLabel;
        private TELRIRIXLabel m_PrivateHostLabel;
        private TELRIRIXLabel m_PrivateNetNameLabel;

        /// <summary>
        /// Decides whether a Next toolbar item exists, and whether unchecking the Wi-Fi box clears
        /// the private values at once or only on Next.
        /// </summary>
        private bool m_IsSetupMode;

        /// <summary>
        /// Kept as fields so OnCheckBoxClicked can toggle their visibility.
        /// </summary>
        private TELRIRIXTitleFrame m_PrivateHostFrame;
        private TELRIRIXTitleFrame m_PrivateHostNameFrame;
        private TELRIRIXCheckBox m_ShowWifiFrame;
        #endregion

        public ConnectionSettingsPage(bool isSetupModeActive)
        {
            // Init labels
            m_PublicHostLabel = new TELRIRIXLabel(DeviceConfig.PublicServerHost, true, false);
            m_PrivateHostLabel = new TELRIRIXLabel(DeviceConfig.PrivateServerHost, true, false);
            m_PrivateNetNameLabel = new TELRIRIXLabel(DeviceConfig.PrivateServerNetName, true, false);

            // Init flag
            m_IsSetupMode = isSetupModeActive;

            m_ShowWifiFrame = new TELRIRIXCheckBox("Abweichende Verbindungsdaten bei aktivem WLAN verwenden.");
            m_PrivateHostFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.PrivateServerHostName), TranslationManager.GetTranslation(TranslationType.ClickToEdit), "");
            m_PrivateHostNameFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.PrivateServerNetName), TranslationManager.GetTranslation(TranslationType.ClickToEdit), "");
            RenderTitle(TranslationManager.GetTranslation(TranslationType.Connections));
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {
            m_PublicHostLabel = null;
            m_PrivateHostLabel = null;
        }

        public override void RenderPage()
        {
            TELRIRIXTitleFrame framePublicHost = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.PublicServerHostName), TranslationManager.GetTranslation(TranslationType.ClickToEdit), "");

            // Create framePublicHost
            framePublicHost.AddView(m_PublicHostLabel);
            framePublicHost.AddSeparator();

            // FrameServerHostName tap gesture handling
            framePublicHost.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() => OnPublicHostFrameClicked())
            });


            // A stored private host means the Wi-Fi option is in use, so the box starts checked
            // and both private frames start visible; a null or empty host starts them hidden.
            bool showWifi = !string.IsNullOrEmpty(DeviceConfig.PrivateServerHost);
            if (showWifi)
                m_ShowWifiFrame.SetChecked();

            m_ShowWifiFrame.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() => OnCheckBoxClicked())
            });

            //init frames
            m_PrivateHostFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.PrivateServerHostName), TranslationManager.GetTranslation(TranslationType.ClickToEdit), "");
            m_PrivateHostFrame.AddViews(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.PrivateServerHostNameExample), false, false), DataLayoutProvider.GetEmptyComponent());
            m_PrivateHostFrame.AddView(m_PrivateHostLabel);
            m_PrivateHostFrame.AddSeparator();
            m_PrivateHostFrame.IsVisible = showWifi;
            m_PrivateHostFrame.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() => OnPrivateHostFrameClicked())
            });


            m_PrivateHostNameFrame.AddViews(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.PrivateServerNetNameExample), false, false), DataLayoutProvider.GetEmptyComponent());
            m_PrivateHostNameFrame.AddView(m_PrivateNetNameLabel);
            m_PrivateHostNameFrame.AddSeparator();

            m_PrivateHostNameFrame.IsVisible = showWifi;

            m_PrivateHostNameFrame.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() => OnPrivateNetNameFrameClicked())
            });

            // Shows the device's current IP address, Wi-Fi name and device name, read once when
            // the page is rendered.
            TELRIRIXTitleFrame framePhoneInfo = new TELRIRIXTitleFrame("Aktuelle Netzwerk-Info", "", "")
            { VerticalOptions = LayoutOptions.EndAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand};
            framePhoneInfo.AddViews(new TELRIRIXLabel("IP-Adresse:   \t" + DependencyService.Get<INativeFunctions>().GetCurrentIPAddress(), false, false),
                new TELRIRIXLabel("WLAN-Name: \t" + DependencyService.Get<INativeFunctions>().GetCurrentWifiSSID(), false, false),
                new TELRIRIXLabel("Gerätename: \t" + DependencyService.Get<INativeFunctions>().GetDeviceName(), false, false),
                new BoxView() { HeightRequest = 10 });

            StackLayout layout = new StackLayout()
            {
                Children =
                {
                    framePublicHost, new BoxView(){ HeightRequest = 20},
                    m_ShowWifiFrame,
                    DataLayoutProvider.GetViewLineSeperator(),
                    m_PrivateHostFrame,
                    m_PrivateHostNameFrame,
                    framePhoneInfo
                },
                Spacing = 5
            };

            // Place dynamic data forms inside stack layout
            Content = new ScrollView { Content = layout };
        }

        public override void RenderTitle(string title)
        {
            Title = title;
        }

        /// <summary>
        /// Renders the page toolbar items.
        /// </summary>
        public override void RenderToolbar()
        {
            // Outside setup mode no toolbar item is added.
            if (m_IsSetupMode)
            {
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Next), "control_next.png", () =>
                {
                    OnNextButtonClicked();
                }, ToolbarItemOrder.Primary, priority: 1));

                Utils.HideNotificationMessage(5);
            }
        }

        #region Event handling
        static string NormalizeIPAndPort(string text)
        {
            text = text.Trim();
            string ipAddress = string.Empty;
            int port = 8089;
            string[] tokens = text.Split(new char[] { ':' });
            if (tokens.Length <= 2)
            {
                if (tokens.Length == 2)
                {
                    // A failed parse leaves port at 0, which the port < 1 test also catches,
                    // restoring 8089.
                    if (!int.TryParse(tokens[1], out port) || port < 1)
                        port = 8089;
                }
            }

            ipAddress = tokens[0];
            // Invariant culture keeps the formatted port independent of the device's culture
            // settings.
            text = ipAddress + ":" + port.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return text;
        }

        private async void OnPrivateHostFrameClicked()
        {
            TextInputDialog dialog = new TextInputDialog(m_PrivateHostLabel.Text, Keyboard.Text);
            await Navigation.PushPopupAsync(dialog);
            dialog.DoGetText = (text) =>
            {
                // Only non-blank input is normalized, because normalizing an empty string would
                // produce ":8089"; blank input is stored as entered.
                if (!string.IsNullOrWhiteSpace(text))
                {
                    text = NormalizeIPAndPort(text);
                    m_PrivateHostLabel.Text = text;
                    DeviceConfig.PrivateServerHost = text;
                }
                else
                {
                    m_PrivateHostLabel.Text = text;
                    DeviceConfig.PrivateServerHost = text;
                }
            };
        }

        private async void OnPrivateNetNameFrameClicked()
        {
            // If the label text is null, the dialog is prefilled with the SSID of the currently
            // connected Wi-Fi.
            TextInputDialog dialog = new TextInputDialog(m_PrivateNetNameLabel.Text ?? DependencyService.Get<INativeFunctions>().GetCurrentWifiSSID(), Keyboard.Text);
            await Navigation.PushPopupAsync(dialog);
            dialog.DoGetText = (text) =>
            {
                // The network name is stored as typed, without trimming or validation, and may be
                // empty.
                m_PrivateNetNameLabel.Text = text;
                DeviceConfig.PrivateServerNetName = text;
            };
        }

        private async void OnPublicHostFrameClicked()
        {
            TextInputDialog dialog = new TextInputDialog(m_PublicHostLabel.Text, Keyboard.Text);
            await Navigation.PushPopupAsync(dialog);
            dialog.DoGetText = (text) =>
            {
                if (!string.IsNullOrWhiteSpace(text))
                {
                    text = NormalizeIPAndPort(text);
                    m_PublicHostLabel.Text = text;
                    DeviceConfig.PublicServerHost = text;
                }
                else
                {
                    m_PublicHostLabel.Text = text;
                    DeviceConfig.PublicServerHost = text;
                }
            };
        }

        private async void OnNextButtonClicked()
        {
            // Checking the label is enough because this page writes the label and
            // DeviceConfig.PublicServerHost together.
            if (string.IsNullOrEmpty(m_PublicHostLabel.Text))
            {
                // With an empty host the alert is shown and the page stays; nothing is stored or
                // pushed.
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), TranslationManager.GetTranslation(TranslationType.PublicServerHostName) + " darf nicht leer sein.", TranslationManager.GetTranslation(TranslationType.Close));
            }
            else
            {
                // In setup mode turning the Wi-Fi option off does not discard the private values.
                // They are cleared only here, when the user confirms with Next.
                if (!m_ShowWifiFrame.IsChecked)
                {
                    m_PrivateHostLabel.Text = "";
                    DeviceConfig.PrivateServerHost = "";
                    m_PrivateNetNameLabel.Text = "";
                    DeviceConfig.PrivateServerNetName = "";
                }

                // Registration is pushed only after the private values have been settled above.
                PushPage(new RegisterPage());
            }
        }

        private void OnCheckBoxClicked()
        {
            // Mirrors the checkbox state in the visibility of both private frames.
            if (m_ShowWifiFrame.IsChecked)
            {
                m_PrivateHostFrame.IsVisible = true;
                m_PrivateHostNameFrame.IsVisible = true;
            }
            else
            {
                m_PrivateHostFrame.IsVisible = false;
                m_PrivateHostNameFrame.IsVisible = false;
                // Outside setup mode, unchecking clears the private host and network name at once,
                // in both the labels and DeviceConfig. In setup mode they survive until Next, so
                // checking the box again brings them back.
                if (!m_IsSetupMode)
                {
                    m_PrivateHostLabel.Text = "";
                    DeviceConfig.PrivateServerHost = "";
                    m_PrivateNetNameLabel.Text = "";
                    DeviceConfig.PrivateServerNetName = "";
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Offers the same normalization as the page's private helper for use outside the page; that
    /// helper's comment traces worked examples.
    /// </summary>
    public static class ConnectionInfo
    {
        /// <summary>
        /// Returns IP Address AND port address, in format : "IP:port"
        /// Returns correctly formed address even if user enters something like: " 10.1.2.3:3789"
        /// </summary>
        public static string NormalizeIPAndPort(string text)
        {
            text = text.Trim();
            string ipAddress = string.Empty;
            int port = 8089;
            string[] tokens = text.Split(new char[] { ':' });
            if (tokens.Length <= 2)
            {
                if (tokens.Length == 2)
                {
                    if (!int.TryParse(tokens[1], out port) || port < 1)
                        port = 8089;
                }
            }

            ipAddress = tokens[0];
            text = ipAddress + ":" + port.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return text;
        }
    }
}
