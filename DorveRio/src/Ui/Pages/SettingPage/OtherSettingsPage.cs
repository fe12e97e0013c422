/*
 * Builds a settings screen of tappable rows, where each row shows the current value of one device
 * setting and lets the user pick a new value from a popup list. The constructor reads the values
 * of four enums and creates one label per setting holding the translated current value. It then
 * calls RenderTitle, RenderToolbar and RenderPage. RenderPage turns each enum's values into a
 * parallel list of translated strings and wires each row's tap to a handler. Each handler opens a
 * StringListDialog over one of those lists and, on selection, writes the enum value at the same
 * position back to DeviceConfig, usually updating the row's label too.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Rg.Plugins.Popup.Extensions;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Ui.Component;
using DorveRio.Ui.Dialog;
using DorveRio.Ui.Extensions;
using Xamarin.Forms;
using Calnotor.ERP.Shared;

namespace DorveRio.Ui.Pages.SettingPage
{
    /// <summary>
    /// Settings page for miscellaneous device options. Its state is the enum-value arrays, the
    /// matching translated string lists, and one label per setting row.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class OtherSettingsPage : TELRIRIXContentPage
    {
        /// <summary>
        /// Values of EnabledDisableConfigurationType, in the order Enum.GetValues returns them
        /// (sorted by underlying value). The string list filled from it in RenderPage follows the
        /// same order, so index i in one names the same option in the other.
        /// </summary>
        private Array m_EnabledDisabledConfigurationTypes;
        /// <summary>
        /// Value array of DeleteDatabaseTrashConfigurationType. Its index order is paired with
        /// m_DeleteDatabaseList.
        /// </summary>
        private Array m_DeleteDatabaseConfigurationTypes;
        /// <summary>
        /// Value array of FutureAppointmentConfigurationType. Its index order is paired with
        /// m_FutureAppointmentList.
        /// </summary>
        private Array m_FutureAppointmentConfigurationTypes;
        /// <summary>
        /// Value array of AppointmentShowingType. Its index order is paired with
        /// m_AppointmentShowingList.
        /// </summary>
        private Array m_AppointmentShowingTypes;
        /// <summary>
        /// Translated texts of the enabled/disabled options, shown as dialog choices. Most rows
        /// share this list and map the chosen text back through
        /// m_EnabledDisabledConfigurationTypes.
        /// </summary>
        private List<string> m_EnabledDisabledList;
        /// <summary>
        /// Translated delete-database options. They are read by OnDeletemodeFrameClicked.
        /// </summary>
        private List<string> m_DeleteDatabaseList;
        /// <summary>
        /// Translated future-appointment options. They are read by AppointmentFrameClicked.
        /// </summary>
        private List<string> m_FutureAppointmentList;
        /// <summary>
        /// Translated calendar-display options. They are read by
        /// AppointmentShowCalenderFrameClicked.
        /// </summary>
        private List<string> m_AppointmentShowingList;
        /// <summary>
        /// Row labels start with the translated current value of their setting. The selection
        /// callbacks overwrite Text so the row reflects the new choice right away.
        /// </summary>
        private TELRIRIXLabel m_DebugModeLabel;
        private TELRIRIXLabel m_TaskModeLabel;
        private TELRIRIXLabel m_LoginModeLabel;
        private TELRIRIXLabel m_PictureModeLabel;
        private TELRIRIXLabel m_PrintArticlesLabel;
        private TELRIRIXLabel m_TimeFlowPrintPdfLabel;
        private TELRIRIXLabel m_DeleteDatabaseLabel;
        private TELRIRIXLabel m_FutureAppointmentLabel;
        private TELRIRIXLabel m_AutoTimeLabel;
        private TELRIRIXLabel m_AppointmentShowCalendarLabel;
        private TELRIRIXLabel m_ScanningTorchModeLabel;
        private TELRIRIXLabel m_TimeFlowOverlapModeLabel; 

        /// <summary>
        /// Order matters here: the arrays, labels and empty lists must exist before RenderPage
        /// runs, because RenderPage fills the lists and adds the labels to frames.
        /// </summary>
        public OtherSettingsPage()
        {
            // Enum.GetValues returns a new array each time. Keeping these arrays in fields lets
            // the selection callbacks turn a list index back into an enum value.
            m_EnabledDisabledConfigurationTypes = Enum.GetValues(typeof(EnabledDisableConfigurationType));
            m_DeleteDatabaseConfigurationTypes = Enum.GetValues(typeof(DeleteDatabaseTrashConfigurationType));
            m_FutureAppointmentConfigurationTypes = Enum.GetValues(typeof(FutureAppointmentConfigurationType));
            m_AppointmentShowingTypes = Enum.GetValues(typeof(AppointmentShowingType));

            // The label shows the translation of the setting's value at construction time. It is
            // not refreshed unless a handler sets Text.
            m_DebugModeLabel = new TELRIRIXLabel
                               {Text = ConfigurationManager.GetConfigurationTranslation(DeviceConfig.DebugMode)};
            // Shows the current scheduler task setting. This row's visibility is decided in
            // RenderPage.
            m_TaskModeLabel = new TELRIRIXLabel
                              {Text = ConfigurationManager.GetConfigurationTranslation(DeviceConfig.SchedulerTaskMode)};
            m_LoginModeLabel = new TELRIRIXLabel
                               {
                                   Text = ConfigurationManager.GetConfigurationTranslation(DeviceConfig
                                       .LoginAfterAppResume)
                               };
            m_PictureModeLabel = new TELRIRIXLabel
                                 {
                                     Text = ConfigurationManager.GetConfigurationTranslation(DeviceConfig
                                         .SavePicturesInGalery)
                                 };
            // Shows whether articles appear in the time flow report.
            m_PrintArticlesLabel = new TELRIRIXLabel
                                   {
                                       Text = ConfigurationManager.GetConfigurationTranslation(DeviceConfig
                                           .ShowArticlesInTimeFlowReport)
                                   };
            m_TimeFlowPrintPdfLabel = new TELRIRIXLabel
                                      {
                                          Text = ConfigurationManager.GetConfigurationTranslation(DeviceConfig
                                              .TimeFlowPrintPdfReport)
                                      };
            // Shows the current delete-database-trash setting. This value is chosen from its own
            // list rather than the enabled/disabled one.
            m_DeleteDatabaseLabel = new TELRIRIXLabel
                                    {
                                        Text = ConfigurationManager.GetConfigurationTranslation(DeviceConfig
                                            .DeleteDatabaseTrash)
                                    };
            // Shows the current future-appointment setting. This value is chosen from its own list
            // rather than the enabled/disabled one.
            m_FutureAppointmentLabel = new TELRIRIXLabel
                                       {
                                           Text = ConfigurationManager.GetConfigurationTranslation(DeviceConfig
                                               .FutureAppointment)
                                       };
            m_AutoTimeLabel = new TELRIRIXLabel
                              {
                                  Text = ConfigurationManager.GetConfigurationTranslation(DeviceConfig.ShowAutoTime)
                              };
            // This label and the next two use the constructor that takes the text directly, with
            // the same result as the initializer form above.
            m_AppointmentShowCalendarLabel = new TELRIRIXLabel(
                                                 ConfigurationManager.GetConfigurationTranslation(DeviceConfig
                                                     .ShowAppointmentCalenderType));
            m_ScanningTorchModeLabel = new TELRIRIXLabel(
                                           ConfigurationManager.GetConfigurationTranslation(DeviceConfig
                                               .ScanningTorchMode));
            m_TimeFlowOverlapModeLabel = new TELRIRIXLabel(
                                             ConfigurationManager.GetConfigurationTranslation(DeviceConfig
                                                 .TimeFlowOverlapMode));

            // The lists start empty and are filled by RenderPage. Creating them here prevents a
            // NullReferenceException when RenderPage adds to them.
            m_EnabledDisabledList = new List<string>();
            m_DeleteDatabaseList = new List<string>();
            m_FutureAppointmentList = new List<string>();
            m_AppointmentShowingList = new List<string>();

            // The title comes from the translation table, so it follows the active language.
            RenderTitle(TranslationManager.GetTranslation(TranslationType.Setting_OtherSettings));
            RenderToolbar();
            RenderPage();
        }

        /// <summary>
        /// Releases references by setting fields to null. Afterwards RenderPage and any pending
        /// selection callback would dereference null fields, so the page is not meant to be used
        /// after this call.
        /// </summary>
        public override void DisposePage()
        {
            m_EnabledDisabledConfigurationTypes = null;
            m_DeleteDatabaseConfigurationTypes = null;
            m_FutureAppointmentConfigurationTypes = null;

            m_DebugModeLabel = null;
            m_TaskModeLabel = null;
            m_LoginModeLabel = null;
            m_PrintArticlesLabel = null;
            m_TimeFlowPrintPdfLabel = null;
            m_DeleteDatabaseLabel = null;
            m_FutureAppointmentLabel = null;
            m_ScanningTorchModeLabel = null;

            m_EnabledDisabledList = null;
            m_DeleteDatabaseList = null;
            m_FutureAppointmentList = null;
            m_AppointmentShowingList = null;
        }

        /// <summary>
        /// Fills the option lists, then builds one titled frame per setting with its label,
        /// separator and tap handler. It stacks the frames in a scrolling layout that becomes the
        /// page content.
        /// </summary>
        public override void RenderPage()
        {
            // Each enum value is translated and appended. Because the lists are never cleared, a
            // second call would append a second copy; IndexOf would still return the first copy's
            // index. Example: with two values [A, B] the list is [tA, tB], and picking tB gives
            // index 1, which maps to value B.
            foreach (EnabledDisableConfigurationType type in m_EnabledDisabledConfigurationTypes)
                m_EnabledDisabledList.Add(ConfigurationManager.GetConfigurationTranslation(type));

            // This loop builds the delete-database choices in the same order as
            // m_DeleteDatabaseConfigurationTypes.
            foreach (DeleteDatabaseTrashConfigurationType type in m_DeleteDatabaseConfigurationTypes)
                m_DeleteDatabaseList.Add(ConfigurationManager.GetConfigurationTranslation(type));
            
            // This loop builds the future-appointment choices in the same order as
            // m_FutureAppointmentConfigurationTypes.
            foreach (FutureAppointmentConfigurationType type in m_FutureAppointmentConfigurationTypes)
                m_FutureAppointmentList.Add(ConfigurationManager.GetConfigurationTranslation(type));

            // This loop builds the calendar-display choices in the same order as
            // m_AppointmentShowingTypes.
            foreach (AppointmentShowingType type in m_AppointmentShowingTypes)
                m_AppointmentShowingList.Add(ConfigurationManager.GetConfigurationTranslation(type));

            // Frame arguments are the translated row title, a translated "select" hint and an
            // empty string. The label added next shows the current value.
            TELRIRIXTitleFrame debugmodeFrame =
                new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Setting_DebugMode),
                    TranslationManager.GetTranslation(TranslationType.Money_Hint_Select),
                    "");
            debugmodeFrame.AddView(m_DebugModeLabel);
            // Adds the translated component-change hint under the debug mode value. The same hint
            // is used on the scheduler and calendar rows.
            debugmodeFrame.AddLabelInfoLine(
                TranslationManager.GetTranslation(TranslationType.Appointment_ComponentChangeHint), true);
            debugmodeFrame.AddSeparator();
            // A tap anywhere on the frame runs the handler, which opens the choice dialog.
            debugmodeFrame.GestureRecognizers.Add(new TapGestureRecognizer
                                                  {
                                                      Command =
                                                          new Command(() =>
                                                          {
                                                              OnDebugmodeFrameClicked();
                                                          })
                                                  });

            TELRIRIXTitleFrame taskmodeFrame =
                new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Setting_SchedulerTask),
                    TranslationManager.GetTranslation(TranslationType.Money_Hint_Select),
                    "");
            taskmodeFrame.AddView(m_TaskModeLabel);

            taskmodeFrame.AddLabelInfoLine(
               TranslationManager.GetTranslation(TranslationType.Appointment_ComponentChangeHint), true);
            taskmodeFrame.AddSeparator();
            taskmodeFrame.GestureRecognizers.Add(new TapGestureRecognizer
                                                 {
                                                     Command =
                                                         new Command(() =>
                                                         {
                                                             OnTaskmodeFrameClicked();
                                                         })
                                                 });
            // The row is hidden unless IsProfiOrEnterprise returns true. It is still added to the
            // layout, so it appears whenever that check passes at render time.
            taskmodeFrame.IsVisible = CommonSettings.FeatureManagerInstance.IsProfiOrEnterprise();

            // The login-after-resume row is always visible and uses the enabled/disabled choices.
            TELRIRIXTitleFrame loginmodeFrame =
                new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Setting_LoginAfterAppResume),
                    TranslationManager.GetTranslation(TranslationType.Money_Hint_Select),
                    "");
            loginmodeFrame.AddView(m_LoginModeLabel);
            loginmodeFrame.AddSeparator();
            loginmodeFrame.GestureRecognizers.Add(new TapGestureRecognizer
                                                  {
                                                      Command =
                                                          new Command(() =>
                                                          {
                                                              OnLoginmodeFrameClicked();
                                                          })
                                                  });

            // Saving pictures to the gallery is a two-state choice.
            TELRIRIXTitleFrame picturemodeFrame =
                new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Setting_SavePicturesInGalery),
                    TranslationManager.GetTranslation(TranslationType.Money_Hint_Select),
                    "");
            picturemodeFrame.AddView(m_PictureModeLabel);
            picturemodeFrame.AddSeparator();
            picturemodeFrame.GestureRecognizers.Add(new TapGestureRecognizer
                                                    {
                                                        Command =
                                                            new Command(() =>
                                                            {
                                                                OnPicturemodeFrameClicked();
                                                            })
                                                    });
            // The row is hidden unless IsProfiOrEnterprise returns true.
            picturemodeFrame.IsVisible = CommonSettings.FeatureManagerInstance.IsProfiOrEnterprise();

            // This row controls whether articles are listed in the time flow report.
            TELRIRIXTitleFrame articlemodeFrame =
                new TELRIRIXTitleFrame(
                    TranslationManager.GetTranslation(TranslationType.Setting_ShowArticlesInTimeFlowReport),
                    TranslationManager.GetTranslation(TranslationType.Money_Hint_Select),
                    "");
            articlemodeFrame.AddView(m_PrintArticlesLabel);
            articlemodeFrame.AddSeparator();
            articlemodeFrame.GestureRecognizers.Add(new TapGestureRecognizer
                                                    {
                                                        Command =
                                                            new Command(() =>
                                                            {
                                                                OnArticlemodeFrameClicked();
                                                            })
                                                    });

            // This row controls PDF output of the time flow report.
            TELRIRIXTitleFrame timeFlowPrintPdfFrame =
                new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Setting_TimeFlowPrintPdfReport),
                    TranslationManager.GetTranslation(TranslationType.Money_Hint_Select),
                    "");
            timeFlowPrintPdfFrame.AddView(m_TimeFlowPrintPdfLabel);
            timeFlowPrintPdfFrame.AddSeparator();
            timeFlowPrintPdfFrame.GestureRecognizers.Add(new TapGestureRecognizer
                                                    {
                                                        Command =
                                                            new Command(() =>
                                                            {
                                                                OnTimeFlowPrintPdfFrameClicked();
                                                            })
                                                    });
            // Both conditions must hold to show the row: the user has the print-time-flow-report
            // permission, and Forms9Patch reports its PDF service as available on this device.
            timeFlowPrintPdfFrame.IsVisible = PermissionManager.HasPermission(DeviceUserPermissions.User_PrintTimeFlowReport) && Forms9Patch.ToPdfService.IsAvailable;

            // This row lets the user choose how the database trash is handled, using the
            // delete-database choices.
            TELRIRIXTitleFrame deleteDatabaseFrame =
                new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Setting_DeleteDatabaseTrash),
                    TranslationManager.GetTranslation(TranslationType.Money_Hint_Select),
                    "");
            deleteDatabaseFrame.AddView(m_DeleteDatabaseLabel);
            deleteDatabaseFrame.AddSeparator();
            deleteDatabaseFrame.GestureRecognizers.Add(new TapGestureRecognizer
                                                       {
                                                           Command =
                                                               new Command(() =>
                                                               {
                                                                   OnDeletemodeFrameClicked();
                                                               })
                                                       });

            // This row uses its own list of future-appointment options.
            TELRIRIXTitleFrame FutureAppointmentFrame =
                new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Setting_FutureAppointment),
                    TranslationManager.GetTranslation(TranslationType.Money_Hint_Select),
                    "");
            FutureAppointmentFrame.AddView(m_FutureAppointmentLabel);
            FutureAppointmentFrame.AddSeparator();
            FutureAppointmentFrame.GestureRecognizers.Add(new TapGestureRecognizer
                                                          {
                                                              Command =
                                                                  new Command(() =>
                                                                  {
                                                                      AppointmentFrameClicked();
                                                                  })
                                                          });

            // This row controls the auto time display.
            TELRIRIXTitleFrame AutoTimeFrame =
                new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Setting_ShowAutoTime),
                    TranslationManager.GetTranslation(TranslationType.Money_Hint_Select),
                    "");
            AutoTimeFrame.AddView(m_AutoTimeLabel);
            AutoTimeFrame.AddSeparator();
            AutoTimeFrame.GestureRecognizers.Add(new TapGestureRecognizer
                                                 {
                                                     Command =
                                                         new Command(() =>
                                                         {
                                                             AutoTimeFrameClicked();
                                                         })
                                                 });
            // The row is hidden unless IsProfiOrEnterprise returns true.
            AutoTimeFrame.IsVisible = CommonSettings.FeatureManagerInstance.IsProfiOrEnterprise();

            // This row uses AppointmentShowingType options and carries the component-change hint
            // like the debug and scheduler rows.
            TELRIRIXTitleFrame appointmentShowCalenderFrame =
                new TELRIRIXTitleFrame(
                    TranslationManager.GetTranslation(TranslationType.Setting_ShowAppointmentCalenderType),
                    TranslationManager.GetTranslation(TranslationType.Money_Hint_Select),
                    "");
            appointmentShowCalenderFrame.AddView(m_AppointmentShowCalendarLabel);
            appointmentShowCalenderFrame.AddLabelInfoLine(
                TranslationManager.GetTranslation(TranslationType.Appointment_ComponentChangeHint), true);
            appointmentShowCalenderFrame.AddSeparator();
            appointmentShowCalenderFrame.GestureRecognizers.Add(new TapGestureRecognizer
                                                                {
                                                                    Command =
                                                                        new Command(() =>
                                                                        {
                                                                            AppointmentShowCalenderFrameClicked();
                                                                        })
                                                                });

            // This row controls the scanning torch setting.
            TELRIRIXTitleFrame scanningTorchLightFrame =
                new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Setting_ScanningTorchMode),
                    TranslationManager.GetTranslation(TranslationType.Money_Hint_Select),
                    "");
            scanningTorchLightFrame.AddView(m_ScanningTorchModeLabel);
            scanningTorchLightFrame.AddSeparator();
            scanningTorchLightFrame.GestureRecognizers.Add(new TapGestureRecognizer
                                                           {
                                                               Command =
                                                                   new Command(() =>
                                                                   {
                                                                       ScanningTorchLightFrameClicked();
                                                                   })
                                                           });
            // The row is hidden unless IsProfiOrEnterprise returns true.
            scanningTorchLightFrame.IsVisible = CommonSettings.FeatureManagerInstance.IsProfiOrEnterprise();

            // The handler for this row asks for confirmation before it disables overlap.
            TELRIRIXTitleFrame timeFlowOverlapModeFrame =
                new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Setting_TimeFlowOverlapMode),
                    TranslationManager.GetTranslation(TranslationType.Money_Hint_Select),
                    "");
            timeFlowOverlapModeFrame.AddView(m_TimeFlowOverlapModeLabel);           
            timeFlowOverlapModeFrame.AddSeparator();
            timeFlowOverlapModeFrame.GestureRecognizers.Add(new TapGestureRecognizer
                                                            {
                                                                Command =
                                                                    new Command(() =>
                                                                    {
                                                                        TimeFlowOverlapFrameClicked();
                                                                    })
                                                            });

            // Children order sets the on-screen order, which differs from the build order; the
            // calendar-type row is placed third. Spacing 5 separates adjacent frames.
            StackLayout mainLayout = new StackLayout
                                     {
                                         Spacing = 5,
                                         Children =
                                         {
                                             debugmodeFrame,
                                             taskmodeFrame,
                                             appointmentShowCalenderFrame,
                                             loginmodeFrame,
                                             picturemodeFrame,
                                             articlemodeFrame,
                                             timeFlowPrintPdfFrame,
                                             FutureAppointmentFrame,
                                             AutoTimeFrame,
                                             scanningTorchLightFrame,
                                             timeFlowOverlapModeFrame
                                         }
                                     };

            // Wrapping the stack in a ScrollView lets the rows scroll when they exceed the screen
            // height.
            Content = new ScrollView {Content = mainLayout};
        }

        /// <summary>
        /// The page adds no toolbar items.
        /// </summary>
        public override void RenderToolbar()
        { }

        /// <summary>
        /// Sets the page's Title from the translated text passed in by the constructor.
        /// </summary>
        public override void RenderTitle(string title)
        {
            Title = title;
        }

        /// <summary>
        /// Opens a choice dialog over the enabled/disabled texts. On selection, it shows the text
        /// in the row and stores the matching value in DeviceConfig.DebugMode.
        /// </summary>
        private void OnDebugmodeFrameClicked()
        {
            StringListDialog stringListDialog = new StringListDialog(m_EnabledDisabledList);
            // The push isn't awaited, so the method returns while the popup is open. The choice
            // arrives later through the SelectedText callback assigned below.
            Navigation.PushPopupAsync(stringListDialog);
            // The callback receives the chosen display text, not an index. It recovers the
            // position with IndexOf.
            stringListDialog.SelectedText = (txt) =>
                                            {
                                                m_DebugModeLabel.Text = txt;
                                                // IndexOf finds the text's position, and GetValue
                                                // reads the enum value at that position before
                                                // converting it to the setting's type. If the text
                                                // were not in the list, IndexOf would give -1 and
                                                // GetValue would throw IndexOutOfRangeException. If
                                                // two translations were equal, the first position
                                                // would win.
                                                DeviceConfig.DebugMode =
                                                    (DebugModeConfigurationType) m_EnabledDisabledConfigurationTypes
                                                        .GetValue(m_EnabledDisabledList.IndexOf(txt));
                                            };
        }

        /// <summary>
        /// This handler follows the debug mode handler but writes DeviceConfig.SchedulerTaskMode.
        /// </summary>
        private void OnTaskmodeFrameClicked()
        {
            StringListDialog stringListDialog = new StringListDialog(m_EnabledDisabledList);
            Navigation.PushPopupAsync(stringListDialog);
            stringListDialog.SelectedText = (txt) =>
                                            {
                                                m_TaskModeLabel.Text = txt;
                                                DeviceConfig.SchedulerTaskMode =
                                                    (SchedulerTaskConfigurationType) m_EnabledDisabledConfigurationTypes
                                                        .GetValue(m_EnabledDisabledList.IndexOf(txt));
                                            };
        }

        /// <summary>
        /// This handler writes DeviceConfig.LoginAfterAppResume from the enabled/disabled choice.
        /// </summary>
        private void OnLoginmodeFrameClicked()
        {
            StringListDialog stringListDialog = new StringListDialog(m_EnabledDisabledList);
            Navigation.PushPopupAsync(stringListDialog);
            stringListDialog.SelectedText = (txt) =>
                                            {
                                                m_LoginModeLabel.Text = txt;
                                                DeviceConfig.LoginAfterAppResume =
                                                    (LoginAfterAppResumeConfigurationType)
                                                    m_EnabledDisabledConfigurationTypes.GetValue(
                                                        m_EnabledDisabledList.IndexOf(txt));
                                            };
        }

        /// <summary>
        /// This handler writes DeviceConfig.SavePicturesInGalery from the enabled/disabled choice.
        /// </summary>
        private void OnPicturemodeFrameClicked()
        {
            StringListDialog stringListDialog = new StringListDialog(m_EnabledDisabledList);
            Navigation.PushPopupAsync(stringListDialog);
            stringListDialog.SelectedText = (txt) =>
                                            {
                                                m_PictureModeLabel.Text = txt;
                                                DeviceConfig.SavePicturesInGalery =
                                                    (SavePicturesInGaleryConfigurationType)
                                                    m_EnabledDisabledConfigurationTypes.GetValue(
                                                        m_EnabledDisabledList.IndexOf(txt));
                                            };
        }

        /// <summary>
        /// This handler writes DeviceConfig.ShowArticlesInTimeFlowReport from the enabled/disabled
        /// choice.
        /// </summary>
        private void OnArticlemodeFrameClicked()
        {
            StringListDialog stringListDialog = new StringListDialog(m_EnabledDisabledList);
            Navigation.PushPopupAsync(stringListDialog);
            stringListDialog.SelectedText = (txt) =>
                                            {
                                                m_PrintArticlesLabel.Text = txt;
                                                DeviceConfig.ShowArticlesInTimeFlowReport =
                                                    (ShowArticlesInReportConfigurationType)
                                                    m_EnabledDisabledConfigurationTypes.GetValue(
                                                        m_EnabledDisabledList.IndexOf(txt));
                                            };
        }

        /// <summary>
        /// This handler writes DeviceConfig.TimeFlowPrintPdfReport from the enabled/disabled
        /// choice.
        /// </summary>
        private void OnTimeFlowPrintPdfFrameClicked()
        {
            StringListDialog stringListDialog = new StringListDialog(m_EnabledDisabledList);
            Navigation.PushPopupAsync(stringListDialog);
            stringListDialog.SelectedText = (txt) =>
            {
                m_TimeFlowPrintPdfLabel.Text = txt;
                DeviceConfig.TimeFlowPrintPdfReport =
                    (TimeFlowPrintPdfReportConfigurationType)
                    m_EnabledDisabledConfigurationTypes.GetValue(
                        m_EnabledDisabledList.IndexOf(txt));
            };
        }

        /// <summary>
        /// Unlike the enabled/disabled rows, this handler offers the delete-database list and maps
        /// back through its own value array, so positions match by construction.
        /// </summary>
        private void OnDeletemodeFrameClicked()
        {
            StringListDialog stringListDialog = new StringListDialog(m_DeleteDatabaseList);
            Navigation.PushPopupAsync(stringListDialog);
            stringListDialog.SelectedText = (txt) =>
                                            {
                                                m_DeleteDatabaseLabel.Text = txt;
                                                DeviceConfig.DeleteDatabaseTrash =
                                                    (DeleteDatabaseTrashConfigurationType)
                                                    m_DeleteDatabaseConfigurationTypes.GetValue(
                                                        m_DeleteDatabaseList.IndexOf(txt));
                                            };
        }

        /// <summary>
        /// This handler offers the future-appointment list and writes
        /// DeviceConfig.FutureAppointment using the paired value array.
        /// </summary>
        private void AppointmentFrameClicked()
        {
            StringListDialog stringListDialog = new StringListDialog(m_FutureAppointmentList);
            Navigation.PushPopupAsync(stringListDialog);
            stringListDialog.SelectedText = (txt) =>
                                            {
                                                m_FutureAppointmentLabel.Text = txt;
                                                DeviceConfig.FutureAppointment =
                                                    (FutureAppointmentConfigurationType)
                                                    m_FutureAppointmentConfigurationTypes.GetValue(
                                                        m_FutureAppointmentList.IndexOf(txt));
                                            };
        }

        /// <summary>
        /// This handler writes DeviceConfig.ShowAutoTime from the enabled/disabled choice.
        /// </summary>
        private void AutoTimeFrameClicked()
        {
            StringListDialog stringListDialog = new StringListDialog(m_EnabledDisabledList);
            Navigation.PushPopupAsync(stringListDialog);
            stringListDialog.SelectedText = (txt) =>
                                            {
                                                m_AutoTimeLabel.Text = txt;
                                                DeviceConfig.ShowAutoTime =
                                                    (AutoTimeConfigurationType)
                                                    m_EnabledDisabledConfigurationTypes.GetValue(
                                                        m_EnabledDisabledList.IndexOf(txt));
                                            };
        }

        /// <summary>
        /// This handler offers the calendar-display list. The value at the chosen position is
        /// stored in DeviceConfig.ShowAppointmentCalenderType.
        /// </summary>
        private void AppointmentShowCalenderFrameClicked()
        {
            StringListDialog stringListDialog = new StringListDialog(m_AppointmentShowingList);
            Navigation.PushPopupAsync(stringListDialog);
            stringListDialog.SelectedText = (txt) =>
                                            {
                                                m_AppointmentShowCalendarLabel.Text = txt;
                                                DeviceConfig.ShowAppointmentCalenderType =
                                                    (AppointmentShowingType)
                                                    m_AppointmentShowingTypes.GetValue(
                                                        m_AppointmentShowingList.IndexOf(txt));
                                            };
        }

        /// <summary>
        /// This handler writes DeviceConfig.ScanningTorchMode from the enabled/disabled choice.
        /// </summary>
        private void ScanningTorchLightFrameClicked()
        {
            StringListDialog stringListDialog = new StringListDialog(m_EnabledDisabledList);
            Navigation.PushPopupAsync(stringListDialog);
            stringListDialog.SelectedText = (txt) =>
                                            {
                                                m_ScanningTorchModeLabel.Text = txt;
                                                DeviceConfig.ScanningTorchMode =
                                                    (ScanningTorchType)
                                                    m_EnabledDisabledConfigurationTypes.GetValue(
                                                        m_EnabledDisabledList.IndexOf(txt));
                                            };
        }

        /// <summary>
        /// Like the other enabled/disabled handlers, but choosing the disabled text first asks the
        /// user to confirm. A confirmed or non-disabled choice is also recorded in the user
        /// history.
        /// </summary>
        private void TimeFlowOverlapFrameClicked()
        {
            StringListDialog stringListDialog = new StringListDialog(m_EnabledDisabledList);
            Navigation.PushPopupAsync(stringListDialog);
            // The callback is async so it can await the confirmation alert. Its caller gets
            // control back at the await, and the rest runs after the user answers.
            stringListDialog.SelectedText = async (txt) =>
                                            {
                                                // The default is true, so any choice other than the
                                                // disabled text is applied without a prompt.
                                                bool apply = true;
                                                // This compares the chosen display text with the
                                                // translation of Disabled; only an exact string
                                                // match triggers the prompt.
                                                if (txt == TranslationManager.GetTranslation(TranslationType.Disabled))
                                                {
                                                    // With accept and cancel buttons, DisplayAlert
                                                    // returns true for the Yes button and false for No.
                                                    apply = await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Attention), TranslationManager.GetTranslation(TranslationType.TimeFlow_Overlap_Questiontxt), TranslationManager.GetTranslation(TranslationType.Yes), TranslationManager.GetTranslation(TranslationType.No));
                                                }       

                                                // When the user answers No, neither the label, the
                                                // setting nor the history log changes.
                                                if (apply)
                                                { 
                                                    // The label is updated only after confirmation, so
                                                    // it never shows a value that was not stored.
                                                    m_TimeFlowOverlapModeLabel.Text = txt;
                                                    DeviceConfig.TimeFlowOverlapMode =
                                                        (TimeFlowOverlapType)
                                                        m_EnabledDisabledConfigurationTypes.GetValue(
                                                            m_EnabledDisabledList.IndexOf(txt));
                                                    // Logs an edit entry whose text is the translated
                                                    // setting title, " - " and the chosen text, for
                                                    // example "<title> - <chosen option>".
                                                    UserHistoryManager.LogAction(UserHistoryAction.Edit, TranslationManager.GetTranslation(TranslationType.Setting_TimeFlowOverlapMode) + " - " + txt);
                                                }
                                            };
        }

        /// <summary>
        /// Opens the enabled/disabled choices and stores the matching value in
        /// DeviceConfig.RoundedTimeMode. No label is updated, so only the stored setting changes.
        /// </summary>
        private void RoundedTimeFrameClicked()
        {
            StringListDialog stringListDialog = new StringListDialog(m_EnabledDisabledList);
            Navigation.PushPopupAsync(stringListDialog);
            stringListDialog.SelectedText = (txt) =>
                                            {
                                                // This maps the text to a position and then a value
                                                // the same way as the other enabled/disabled
                                                // handlers, with the same IndexOf rules.
                                                DeviceConfig.RoundedTimeMode = (RoundedTimeType)
                                                    m_EnabledDisabledConfigurationTypes.GetValue(
                                                        m_EnabledDisabledList.IndexOf(txt));
                                            };
        }
    }
}
