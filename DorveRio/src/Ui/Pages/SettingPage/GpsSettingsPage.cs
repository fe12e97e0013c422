/*
 * Lets the user choose a GPS tracking mode and, in automatic mode, the tracking interval and the
 * daily start and end time, storing every choice in DeviceConfig. The constructor builds the views
 * from the current DeviceConfig values, and RenderPage assembles them and fills the translated
 * mode list that the mode popup shows. Each tap handler first requires the consent check box to be
 * ticked, then opens a popup whose callback writes the new value. Where the interval is above
 * GPSBackgroundTracking.MinTrackingInterval, that callback also starts background tracking with
 * the id of DeviceConfig.LastLoggedUser, the interval and the time window. The frame with the
 * extra settings is shown only in EnabledAuto mode, so its three handlers can be reached only
 * then.
 */
using System;
using System.Collections.Generic;
using DorveRio.Common;
using DorveRio.Ui.Component;
using DorveRio.Ui.Dialog;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Utilities.HelpClass;
using Xamarin.Forms;
using DorveRio.BaseObjects.Translation;
using Acr.UserDialogs;
using DorveRio.GPS;
using Rg.Plugins.Popup.Extensions;

namespace DorveRio.Ui.Pages.SettingPage
{
    public class GpsSettingsPage : TELRIRIXContentPage
    {
        /// <summary>
        /// Holds the translated names of the GpsActiveType values in enum order; the position of a
        /// chosen name is used as an index into m_GpsActiveTypes to get the enum value back.
        /// </summary>
        List<string> m_GpsActiveModeList;
        /// <summary>
        /// Enum.GetValues orders the values by their underlying value; m_GpsActiveModeList is built
        /// by iterating this same array, which keeps the two index-aligned.
        /// </summary>
        Array m_GpsActiveTypes;

        TELRIRIXLabel m_GpsActiveModeLabel;
        /// <summary>
        /// Every handler shows a warning and returns while this consent box is unchecked. It starts
        /// ticked when the stored mode is EnabledAuto or EnabledSection.
        /// </summary>
        TELRIRIXCheckBox m_UserSecurityInfo;
        TELRIRIXTitleFrame m_ActiveSettingFrame,m_SettingFrame;

        TELRIRIXLabel m_TimeIntervalLabel;
        TELRIRIXTitleFrame m_TimeIntervalFrame,m_StartTimeFrame,m_EndTimeFrame;
        TELRIRIXLabel m_StartTimeLabel,m_EndTimeLabel;
        TELRIRIXLabel m_LabelInfo;
        const string m_InfoLabelText = "Bitte holen Sie sich die Einverständniserklärung " +
                                    "Ihres Mitarbeiters wegen der Datenerhebung bezüglich der GPS-Überwachung.";

        const string m_UserTextInfo = "Mitarbeiter Einverständnis muss zuerst angehakt sein bevor weitere Anpassung gemacht werden dürfen.";
        const string m_AutoGPSSetting = "Automatisch Tracking bei\n" +
                                            "  1- Fahren\n" + 
                                            "  2- Zeiterfassung";
        const string m_TimeFlowGPSSetting = "GPS-Ortung nur bei der Zeiterfassung:\n" +
                                            "  1- Automatische Zeiterfassung\n" +
                                            "  2- A/M abschließen\n" +
                                            "  3- A/M Korrektur";

        public GpsSettingsPage()
        {
            m_GpsActiveModeList = new List<string>();
            m_GpsActiveTypes = Enum.GetValues(typeof(GpsActiveType));

            m_GpsActiveModeLabel = new TELRIRIXLabel(ConfigurationManager.GetConfigurationTranslation(DeviceConfig.GpsActivMode),false,false);
            m_UserSecurityInfo = new TELRIRIXCheckBox("Mitarbeiter ist unterwiesen und einverstanden", DeviceConfig.GpsActivMode == GpsActiveType.EnabledAuto || DeviceConfig.GpsActivMode == GpsActiveType.EnabledSection , true ){Padding = 10};
            m_UserSecurityInfo.SetTextToBold();
            m_ActiveSettingFrame = new TELRIRIXTitleFrame("Geotracking in Betrieb", TranslationManager.GetTranslation(TranslationType.Edit), "");
            m_SettingFrame = new TELRIRIXTitleFrame("Weitere Einstellungen", "","");


            m_TimeIntervalFrame = new TELRIRIXTitleFrame("Tracking-Intervall", TranslationManager.GetTranslation(TranslationType.Edit),"");
            m_StartTimeFrame = new TELRIRIXTitleFrame("Gps Startzeit", TranslationManager.GetTranslation(TranslationType.Edit), "");
            m_EndTimeFrame = new TELRIRIXTitleFrame("Gps Endzeit", TranslationManager.GetTranslation(TranslationType.Edit), "");
            m_TimeIntervalLabel = new TELRIRIXLabel(DeviceConfig.GpsTrackingInterval.ToString() + " min",false,false);
            // For values under one day, TimeSpan.ToString() gives "hh:mm:ss", so the first five
            // characters are the hours and minutes: 07:30:00 shows as "07:30".
            m_StartTimeLabel = new TELRIRIXLabel(DeviceConfig.GpsTrackingStartTime.ToString().Substring(0,5),false,false);
            m_EndTimeLabel = new TELRIRIXLabel(DeviceConfig.GpsTrackingEndTime.ToString().Substring(0, 5), false,false);

            m_LabelInfo = new TELRIRIXLabel("",false,false){Padding = 10};

            // The info text describes the active mode; for Disabled it stays empty.
            if(DeviceConfig.GpsActivMode == GpsActiveType.EnabledAuto)
            {
                m_LabelInfo.Text = m_AutoGPSSetting;
            }else if(DeviceConfig.GpsActivMode == GpsActiveType.EnabledSection)
            {
                m_LabelInfo.Text = m_TimeFlowGPSSetting;
            }
            RenderTitle("Geotracking - Einstellung");
            RenderToolbar();
            RenderPage();
           
        }

        public override void DisposePage()
        {
            
        }

        public override void RenderPage()
        {

            // The list is filled here rather than in the constructor, so RenderPage must have run
            // before the mode popup opens.
            foreach (GpsActiveType item in m_GpsActiveTypes)
            {
                m_GpsActiveModeList.Add(ConfigurationManager.GetConfigurationTranslation(item));
            }

            m_ActiveSettingFrame.AddViews(m_GpsActiveModeLabel);
            m_ActiveSettingFrame.GestureRecognizers.Add(new TapGestureRecognizer 
            {
               
                Command = new Command(() => OnGPSActiveFrameClicked())
            });
            m_ActiveSettingFrame.AddSeparator();

            m_TimeIntervalFrame.GestureRecognizers.Add(new TapGestureRecognizer
            {
             
                Command = new Command(() => OnTimeIntervalFrameClicked())
            });
            m_TimeIntervalFrame.AddView(m_TimeIntervalLabel);
            m_TimeIntervalFrame.AddSeparator();

            m_StartTimeFrame.GestureRecognizers.Add(new TapGestureRecognizer
            {
             
                Command = new Command(() => OnGPSStartTimeFrameClicked())
            });
            m_StartTimeFrame.AddView(m_StartTimeLabel);
            m_StartTimeFrame.AddSeparator();

            m_EndTimeFrame.GestureRecognizers.Add(new TapGestureRecognizer
            {
               
                Command = new Command(() => OnGPSEndTimeFrameClicked())
            });
            m_EndTimeFrame.AddView(m_EndTimeLabel);
            m_EndTimeFrame.AddSeparator();

            m_SettingFrame.AddViews(m_TimeIntervalFrame,m_StartTimeFrame,m_EndTimeFrame);


            // The interval and time settings apply only to automatic tracking, so the frame
            // holding them is hidden in every other mode.
            m_SettingFrame.IsVisible = DeviceConfig.GpsActivMode == GpsActiveType.EnabledAuto;


            TELRIRIXLabel label = new TELRIRIXLabel(m_InfoLabelText,false,false) { Padding = 10 };

            StackLayout stckMargin = new StackLayout
            {
                Spacing = 5,
                Children = {label, m_UserSecurityInfo, m_ActiveSettingFrame,m_LabelInfo, m_SettingFrame},
                

            };

         
            Content = new ScrollView
            {
                Content = stckMargin,
               
            };
        }

        public override void RenderToolbar()
        {
          
        }

        void OnGPSActiveFrameClicked()
        {
            if(!m_UserSecurityInfo.IsChecked)
            {
                this.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Warning), 
                                    m_UserTextInfo, 
                                    TranslationManager.GetTranslation(TranslationType.OK));
                return;
            }
            // The popup push is not awaited; the choice arrives later through the SelectedText
            // callback assigned next.
            var dialog = new StringListDialog(m_GpsActiveModeList);
            Navigation.PushPopupAsync(dialog);
            dialog.SelectedText = async (txt) => {

                    // Without location permission, the callback does nothing: the label, the
                    // stored mode and the tracking all stay as they were.
                    if(await GeolocatorClass.HasGeoLocationPermission())
                    {
                    m_GpsActiveModeLabel.Text = txt;
                    // Example: if the chosen text is the second entry of the list, IndexOf returns
                    // 1, and GetValue(1) yields the second enum value, which becomes the stored
                    // mode.
                    DeviceConfig.GpsActivMode = (GpsActiveType)m_GpsActiveTypes.GetValue(m_GpsActiveModeList.IndexOf(txt));

                    if(DeviceConfig.GpsActivMode == GpsActiveType.EnabledAuto)
                    {
                        m_LabelInfo.Text = m_AutoGPSSetting;
                        TimeSpan trackingInterval = TimeSpan.FromMinutes(DeviceConfig.GpsTrackingInterval);
                        // Automatic mode starts tracking only when the stored interval is strictly
                        // greater than MinTrackingInterval; otherwise the mode is saved but
                        // nothing is started.
                        if (trackingInterval > GPSBackgroundTracking.MinTrackingInterval)
                        {

                            GPSBackgroundTracking.Start(DeviceConfig.LastLoggedUser.id, trackingInterval, DeviceConfig.GpsTrackingStartTime, DeviceConfig.GpsTrackingEndTime);
                        }
                    }else if(DeviceConfig.GpsActivMode == GpsActiveType.EnabledSection)
                    {
                        // Section mode stops background tracking and shows the time-recording info
                        // text instead.
                        GPSBackgroundTracking.Stop();
                        m_LabelInfo.Text = m_TimeFlowGPSSetting;
                    }
                    m_SettingFrame.IsVisible = DeviceConfig.GpsActivMode == GpsActiveType.EnabledAuto;

                    

                    // Disabled is handled after the visibility update: it logs the switch-off
                    // through UserHistoryManager, stops tracking, clears the info text and calls
                    // SetChecked on the consent box.
                    if(DeviceConfig.GpsActivMode == GpsActiveType.Disabled)
                    {
                        UserHistoryManager.LogJob(UserHistoryJobs.Export, "GPS - ausgeschaltet");
                        GPSBackgroundTracking.Stop();
                        m_LabelInfo.Text = "";
                        m_UserSecurityInfo.SetChecked();
                    }

                }
           
            };


            
        }

        void OnTimeIntervalFrameClicked()
        {
            if (!m_UserSecurityInfo.IsChecked)
            {
                this.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Warning),
                                    m_UserTextInfo,
                                    TranslationManager.GetTranslation(TranslationType.OK));
                return;
            }
            // Only these three intervals are offered. The switch maps each text to its minute
            // count, and any other text would leave GpsTrackingInterval unchanged even though the
            // label shows it.
            var dialog = new StringListDialog(new List<string>{"5 min","10 min","15 min"});
            Navigation.PushPopupAsync(dialog);
            dialog.SelectedText = (txt) => {

                m_TimeIntervalLabel.Text = txt;

                switch(txt)
                {
                    case "5 min":
                        DeviceConfig.GpsTrackingInterval = 5;
                        break;
                    case "10 min":
                        DeviceConfig.GpsTrackingInterval = 10;
                        break;

                    case "15 min":
                        DeviceConfig.GpsTrackingInterval = 15;
                        break;

                }

                // Example: choosing "10 min" stores 10 and gives a TimeSpan of 00:10:00; if that
                // exceeds MinTrackingInterval, tracking is stopped and started again with the new
                // interval and the current start and end times.
                TimeSpan trackingInterval = TimeSpan.FromMinutes(DeviceConfig.GpsTrackingInterval);
                if(trackingInterval > GPSBackgroundTracking.MinTrackingInterval)
                {
                    GPSBackgroundTracking.Stop();
                    GPSBackgroundTracking.Start(DeviceConfig.LastLoggedUser.id, trackingInterval, DeviceConfig.GpsTrackingStartTime, DeviceConfig.GpsTrackingEndTime);
                }
           
            };
        }

        async void OnGPSStartTimeFrameClicked()
        {
            if (!m_UserSecurityInfo.IsChecked)
            {
                
                await this.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Warning),
                                    m_UserTextInfo,
                                    TranslationManager.GetTranslation(TranslationType.OK));
                return;
            }

            // The loading indicator is disposed when the using block ends, which is right after
            // the popup has been pushed, not after a time is picked.
            using(UserDialogs.Loading(TranslationType.Loading))
            {
                // The dialog is seeded with the label's current "hh:mm" text.
                var dialog = new TimeDialog(m_StartTimeLabel.Text, "");
                await Navigation.PushPopupAsync(dialog);
                dialog.DoGetTime = (hour, min) => {

                    // Seconds are always zero: picking hour 18 and minute 5 stores 18:05:00, and
                    // the label shows "18:05".
                    DeviceConfig.GpsTrackingStartTime = new TimeSpan(hour, min, 0);
                    m_StartTimeLabel.Text = DeviceConfig.GpsTrackingStartTime.ToString().Substring(0, 5);

                    TimeSpan trackingInterval = TimeSpan.FromMinutes(DeviceConfig.GpsTrackingInterval);
                    // Tracking is restarted with the new window only when the interval is above
                    // the minimum. The mode is not checked here, because these frames are visible
                    // only in EnabledAuto.
                    if (trackingInterval > GPSBackgroundTracking.MinTrackingInterval)
                    {
                        GPSBackgroundTracking.Stop();
                        GPSBackgroundTracking.Start(DeviceConfig.LastLoggedUser.id, trackingInterval, DeviceConfig.GpsTrackingStartTime, DeviceConfig.GpsTrackingEndTime);
                    }
                };
            }
           
        }
        async void OnGPSEndTimeFrameClicked()
        {
            if (!m_UserSecurityInfo.IsChecked)
            {

                await this.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Warning),
                                    m_UserTextInfo,
                                    TranslationManager.GetTranslation(TranslationType.OK));
                return;
            }

            using (UserDialogs.Loading(TranslationType.Loading))
            {
                var dialog = new TimeDialog(m_EndTimeLabel.Text, "");
                await Navigation.PushPopupAsync(dialog);
                // Same steps as for the start time, but writing GpsTrackingEndTime; nothing
                // compares it with the start time, so an end earlier than the start is stored as
                // chosen.
                dialog.DoGetTime = (hour, min) => {

                    DeviceConfig.GpsTrackingEndTime = new TimeSpan(hour, min, 0);
                    m_EndTimeLabel.Text = DeviceConfig.GpsTrackingEndTime.ToString().Substring(0, 5);

                    TimeSpan trackingInterval = TimeSpan.FromMinutes(DeviceConfig.GpsTrackingInterval);
                    if (trackingInterval > GPSBackgroundTracking.MinTrackingInterval)
                    {
                        GPSBackgroundTracking.Stop();
                        GPSBackgroundTracking.Start(DeviceConfig.LastLoggedUser.id, trackingInterval, DeviceConfig.GpsTrackingStartTime, DeviceConfig.GpsTrackingEndTime);
                    }
                };
            }
               
            
        }
    }
}
