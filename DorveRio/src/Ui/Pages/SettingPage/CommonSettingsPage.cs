/*
 * Builds a settings page where the user picks language, font size and font family from translated
 * lists. The constructor snapshots each configuration enum's values into arrays. RenderPage then
 * turns those values into translated string lists in the same order and lays out one tappable
 * frame per setting. Tapping a frame opens a StringListDialog over that list. The chosen text is
 * shown in the frame's label and mapped back by position to the enum value stored in DeviceConfig.
 * In setup mode the toolbar offers a Next button that either goes to the login page or continues
 * to connection settings.
 */
using Plugin.Media;
using Rg.Plugins.Popup.Extensions;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Ui.Component;
using DorveRio.Ui.Dialog;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace DorveRio.Ui.Pages.SettingPage
{
    public class CommonSettingsPage : Extensions.TELRIRIXContentPage
    {
        #region attributes
        /// <summary>
        /// Enum values in declaration order; entry i here corresponds to entry i of the matching
        /// string list, which is how a chosen text is turned back into a value.
        /// </summary>
        private Array m_LanguageConfigurationTypes;
        private Array m_FontSizeConfigurationTypes;
        private Array m_FontFamilyConfigurationTypes;
        private Array m_BackColorConfigurationTypes;
        /// <summary>
        /// Translated display texts, empty until RenderPage fills them.
        /// </summary>
        private List<string> m_LanguageList;
        private List<string> m_FontSizeList;
        private List<string> m_FontFamilyList;
        private List<string> m_BackColorList;

        /// <summary>
        /// Each label shows the translation of the current value and is updated in place when the
        /// user picks a new one.
        /// </summary>
        private TELRIRIXLabel m_LanguageLabel;
        private TELRIRIXLabel m_FontSizeLabel;
        private TELRIRIXLabel m_FontFamilyLabel;

        /// <summary>
        /// Set only through the constructor and read by RenderToolbar to decide which Next action,
        /// if any, is offered.
        /// </summary>
        private bool m_IsSetupActive;
        private bool m_IsDemoMode;

        #endregion

        public CommonSettingsPage(bool isSetupModeActive, bool isDemoModeActive)
        {
            // Init lists
            m_LanguageConfigurationTypes = Enum.GetValues(typeof(LanguageConfigurationType));
            m_FontSizeConfigurationTypes = Enum.GetValues(typeof(FontSizeConfigurationType));
            m_FontFamilyConfigurationTypes = Enum.GetValues(typeof(FontFamilyConfigurationType));
            m_BackColorConfigurationTypes = Enum.GetValues(typeof(BackColorConfigurationType));
            m_LanguageList = new List<string>();
            m_FontSizeList = new List<string>();
            m_FontFamilyList = new List<string>();
            m_BackColorList = new List<string>();

            // Init labels
            m_LanguageLabel = new TELRIRIXLabel("", false, false) { Text = ConfigurationManager.GetConfigurationTranslation(DeviceConfig.Language) };
            m_FontSizeLabel = new TELRIRIXLabel("", false, false) { Text = ConfigurationManager.GetConfigurationTranslation(DeviceConfig.FontSize) };
            m_FontFamilyLabel = new TELRIRIXLabel("", false, false) { Text = ConfigurationManager.GetConfigurationTranslation(DeviceConfig.FontFamily) };

            // Init flags
            m_IsSetupActive = isSetupModeActive;
            m_IsDemoMode = isDemoModeActive;

            RenderTitle(TranslationManager.GetTranslation(TranslationType.Settings));
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {
            m_LanguageConfigurationTypes = null;
            m_FontSizeConfigurationTypes = null;
            m_FontFamilyConfigurationTypes = null;
            m_BackColorConfigurationTypes = null;
            m_LanguageLabel = null;
            m_FontSizeLabel = null;
            m_FontFamilyLabel = null;
        }

        public override void RenderPage()
        {
            //Fill Language string list
            foreach (LanguageConfigurationType lct in m_LanguageConfigurationTypes)
            {
                m_LanguageList.Add(ConfigurationManager.GetConfigurationTranslation(lct));
            }
            foreach (FontSizeConfigurationType fsct in m_FontSizeConfigurationTypes)
            {
                m_FontSizeList.Add(ConfigurationManager.GetConfigurationTranslation(fsct));
            }
            foreach (FontFamilyConfigurationType fsct in m_FontFamilyConfigurationTypes)
            {
                m_FontFamilyList.Add(ConfigurationManager.GetConfigurationTranslation(fsct));
            }

            // Create title frames
            TELRIRIXTitleFrame languageFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Language), TranslationManager.GetTranslation(TranslationType.ClickToEdit), "");
            languageFrame.AddView(m_LanguageLabel);
            languageFrame.AddSeparator();
            // Language frame tap gesture handling
            languageFrame.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() => OnLanguageFrameClicked())
            });

            TELRIRIXTitleFrame fontSizeFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.FontSize), TranslationManager.GetTranslation(TranslationType.ClickToEdit), "");
            fontSizeFrame.AddView(m_FontSizeLabel);
            fontSizeFrame.AddSeparator();
            // FontSize frame tap gesture handling
            fontSizeFrame.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() => OnFontSizeFrameClicked())
            });
            TELRIRIXTitleFrame fontFamilyFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.FontFamily), TranslationManager.GetTranslation(TranslationType.ClickToEdit), "");
            fontFamilyFrame.AddView(m_FontFamilyLabel);
            fontFamilyFrame.AddSeparator();
            // FontFamily frame tap gesture handling
            fontFamilyFrame.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() => OnFontFamilyFrameClicked())
            });

            StackLayout layout = new StackLayout()
            {
                Children =
                    {
                        languageFrame,
                        fontSizeFrame,
                        fontFamilyFrame
                    },
                Spacing = 5
            };

            Content = new ScrollView { Content = layout };
        }

        public override void RenderToolbar()
        {
            // Only setup mode gets a toolbar item; outside it the page has no Next button.
            if (m_IsSetupActive)
            {
                // In demo mode Next skips connection settings and goes straight to SaveSetting;
                // otherwise ConnectionSettingsPage is pushed in setup mode.
                if (m_IsDemoMode)
                {
                    ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Next), "control_next.png", () =>
                    {
                        SaveSetting();
                    }, ToolbarItemOrder.Primary, priority: 1));
                }
                else
                {
                    ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Next), "control_next.png", () =>
                    {
                        PushPage(new ConnectionSettingsPage(true));
                    }, ToolbarItemOrder.Primary, priority: 1));
                }
            }
        }

        public override void RenderTitle(string title)
        {
            Title = title;
        }

        #region Event handling

        /// <summary>
        /// The three handlers follow one pattern: open a list dialog, then attach a callback that
        /// updates both the label and DeviceConfig.
        /// </summary>
        private void OnFontFamilyFrameClicked()
        {
            StringListDialog popup = new StringListDialog(m_FontFamilyList);
            Navigation.PushPopupAsync(popup);
            // The callback is attached after the push and is the only place the choice is applied;
            // if it never fires, nothing is stored.
            popup.SelectedText = (txt) =>
            {
                m_FontFamilyLabel.Text = txt;
                // IndexOf finds the chosen text's position, which selects the enum value at the
                // same position; if two values shared a translation, the first of them would be
                // chosen.
                DeviceConfig.FontFamily = (FontFamilyConfigurationType)m_FontFamilyConfigurationTypes.GetValue(m_FontFamilyList.IndexOf(txt));
            };
        }

        private void OnFontSizeFrameClicked()
        {
            StringListDialog popup = new StringListDialog(m_FontSizeList);
            Navigation.PushPopupAsync(popup);
            popup.SelectedText = (txt) =>
            {
                m_FontSizeLabel.Text = txt;
                DeviceConfig.FontSize = (FontSizeConfigurationType)m_FontSizeConfigurationTypes.GetValue(m_FontSizeList.IndexOf(txt));
            };
        }

        private void OnLanguageFrameClicked()
        {
            StringListDialog popup = new StringListDialog(m_LanguageList);
            Navigation.PushPopupAsync(popup);
            popup.SelectedText = (txt) =>
            {
                m_LanguageLabel.Text = txt;
                DeviceConfig.Language = (LanguageConfigurationType)m_LanguageConfigurationTypes.GetValue(m_LanguageList.IndexOf(txt));
            };
        }

        private void OnBackColorFrameClicked()
        {
        }

        /// <summary>
        /// Makes a new navigation page around LoginPage the application's main page, so the setup
        /// pages are no longer on the navigation stack.
        /// </summary>
        private void SaveSetting()
        {
            Application.Current.MainPage = new Extensions.TELRIRIXNavigationPage(new LoginPage(false)) { BarBackgroundColor = Stylesheet.HeaderBackColor };
        }
        #endregion
    }
}
