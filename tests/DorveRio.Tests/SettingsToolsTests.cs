// Jobs 47-50 and 52-55: personal note, error journal, user history, scanner, and the settings
// pages (general, connection, other options, GPS), each driven through the screen in demo mode.
using System;
using System.IO;
using System.Threading;
using DorveRio.Do;
using Realms;
using Xunit;

namespace DorveRio.Tests
{
    public class SettingsToolsTests
    {
        // Starts the app on home and logs in as the demo user (a demo device starts on the
        // welcome page again; its Demo button then leads straight to the login).
        static AppProcess DemoSession(string home = null)
        {
            var app = new AppProcess(home);
            app.Tap("SetupAssistant_Demo");
            if (app.Screen.Contains("toolbar: Next"))
                app.Tap("Next");
            Assert.Contains("(LoginPage)", app.Screen);
            app.Tap("PIN_LOGIN");
            return app;
        }

        // Goes back to the main screen and taps the side menu's entry.
        static string Menu(AppProcess app, string entry)
        {
            while (!app.Screen.Contains("] menu: "))
                app.Send("back");
            if (app.Screen.Contains("] menu: open"))
                app.Tap("menu: open");
            return app.Tap("row: " + entry);
        }

        static string Settings(AppProcess app, string frame)
        {
            Menu(app, "MainMenuPage_UserSettingsButton");
            return app.Tap(frame);
        }

        static string Pick(AppProcess app, string frame, string item)
        {
            app.Tap(frame);
            return app.Tap("label: " + item + " (tap)");
        }

        static string Enter(AppProcess app, string frame, string text)
        {
            app.Tap(frame);
            app.Type("entry", text);
            return app.Tap("button: Ok");
        }

        [Fact]
        public void PersonalNoteIsSavedAndShownAgainAfterARestart()
        {
            string home;
            using (var app = DemoSession())
            {
                Assert.Contains("(UserNotesPage)", Menu(app, "GlobaleVariablen_Plural"));
                app.Type("editor", "Schlüssel beim Hausmeister");
                app.Tap("toolbar: Speichern");
                Assert.Contains("Schlüssel beim Hausmeister", Menu(app, "GlobaleVariablen_Plural"));
                home = app.Home;
            }
            using (var app = DemoSession(home))
                Assert.Contains("editor \"\": Schlüssel beim Hausmeister", Menu(app, "GlobaleVariablen_Plural"));
        }

        [Fact]
        public void ErrorJournalShowsTheEntriesNewestFirstAndDeletesOneOrAll()
        {
            // Errors written earlier on this device (failing syncs, GPS saves, PDF creation ...).
            var home = AppProcess.NewHome();
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            using (var realm = Realm.GetInstance(new RealmConfiguration(AppProcess.RealmFile(home))))
            using (var write = realm.BeginWrite())
            {
                realm.Add(new error_journal { current_datetime = DateTimeOffset.Now.AddHours(-2), description = "Fehler A" });
                realm.Add(new error_journal { current_datetime = DateTimeOffset.Now.AddHours(-1), description = "Fehler B" });
                write.Commit();
            }
            using (var app = DemoSession(home))
            {
                var screen = Menu(app, "ErrorJournal");
                Assert.Contains("(ErrorJournalPage)", screen);
                Assert.True(screen.IndexOf("Fehler B") < screen.IndexOf("Fehler A"), screen);
                Assert.Contains("[Alert] Informationen", app.Tap("Fehler A"));
                Assert.Contains("Fehler A", app.Send("2"));
                app.Tap("Fehler A");
                screen = app.Send("1");
                Assert.DoesNotContain("Fehler A", screen);
                Assert.Contains("Fehler B", screen);
                app.Tap("toolbar:");
                screen = app.Send("1");
                Assert.DoesNotContain("Fehler B", screen);
                Assert.Contains("NoValueCanBeShown", screen);
            }
        }

        [Fact]
        public void UserHistoryListsTheActionsOfTheUser()
        {
            using (var app = DemoSession())
            {
                Settings(app, "OtherSettings");
                Pick(app, "Setting_TimeFlowOverlapMode", "Aktiviert");
                Assert.Contains("(UserHistoryOverviewSettingsPage)", Menu(app, "Historie"));
                var screen = app.Tap("TableOverview_LoadData");
                Assert.Contains("(UserHistoryPage)", screen);
                Assert.Contains("label: Edit", screen);
                Assert.Contains("label: Setting_TimeFlowOverlapMode - Aktiviert", screen);
            }
        }

        [Fact]
        public void ScannerShowsTheCodeTextAndTheTorchFollowsTheSetting()
        {
            using (var app = DemoSession())
            {
                Assert.Contains("[Prompt] Scanner", Menu(app, "MainMenuPage_QrScannerButton"));
                Thread.Sleep(1500);
                var screen = app.Send("HELLO-QR-1");
                Assert.Contains("[Alert] MainMenuPage_BarcodeScannerButton\nHELLO-QR-1", screen);
                Assert.DoesNotContain("[Torch]", screen);
                app.Send("1");

                // A cancelled scan shows nothing.
                Menu(app, "MainMenuPage_BarcodeScannerButton");
                Assert.DoesNotContain("[Alert]", app.Send("!cancel"));

                Settings(app, "OtherSettings");
                Pick(app, "Setting_ScanningTorchMode", "Aktiviert");
                Menu(app, "MainMenuPage_BarcodeScannerButton");
                Thread.Sleep(1500);
                screen = app.Send("4006381333931");
                Assert.Contains("[Torch] on", screen);
                Assert.Contains("[Torch] off", screen);
                Assert.Contains("4006381333931", screen);
            }
        }

        [Fact]
        public void GeneralSettingsAreSavedAndReadBackAfterARestart()
        {
            string home;
            using (var app = new AppProcess())
            {
                app.Tap("SetupAssistant_Demo");
                Pick(app, "Schriftgröße", "Groß");
                Pick(app, "Schriftart", "Comic Sans MS");
                app.Tap("Next");
                app.Tap("PIN_LOGIN");
                var screen = Settings(app, "GeneralSettings");
                Assert.Contains("Schriftgröße | ClickToEdit | Groß", screen);
                Assert.Contains("Schriftart | ClickToEdit | Comic Sans MS", screen);
                Assert.Contains("Sprache | ClickToEdit | Deutsch", Pick(app, "Sprache", "Deutsch"));
                home = app.Home;
            }
            using (var app = DemoSession(home))
            {
                var screen = Settings(app, "GeneralSettings");
                Assert.Contains("Schriftgröße | ClickToEdit | Groß", screen);
                Assert.Contains("Schriftart | ClickToEdit | Comic Sans MS", screen);
            }
        }

        [Fact]
        public void ConnectionSettingsAreSavedAndReadBackAfterARestart()
        {
            string home;
            using (var app = DemoSession())
            {
                Settings(app, "ConnectionSettings");
                Assert.Contains("PublicServerHostName | ClickToEdit | erp.example.com:8089", Enter(app, "PublicServerHostName", "erp.example.com"));
                Assert.Contains("PrivateServerHostName", app.Tap("Abweichende Verbindungsdaten"));
                Enter(app, "PrivateServerHostName", " 192.168.0.10:9000");
                Enter(app, "PrivateServerNetName", "Buero-WLAN");
                home = app.Home;
            }
            using (var app = DemoSession(home))
            {
                var screen = Settings(app, "ConnectionSettings");
                Assert.Contains("erp.example.com:8089", screen);
                Assert.Contains("192.168.0.10:9000", screen);
                Assert.Contains("Buero-WLAN", screen);

                app.Tap("Abweichende Verbindungsdaten");
                screen = Settings(app, "ConnectionSettings");
                Assert.DoesNotContain("PrivateServerHostName", screen);
                Assert.DoesNotContain("192.168.0.10:9000", screen);
            }
        }

        [Fact]
        public void ConnectionSettingsAreChangedFromTheLoginPageAfterALogout()
        {
            using (var app = new AppProcess())
            {
                app.RegisterAndLogin();
                Assert.Contains("(LoginPage)", Menu(app, "Ausloggen"));
                Assert.Contains("(ConnectionSettingsPage)", app.Tap("toolbar: "));
                Enter(app, "PublicServerHostName", "erp.example.com");
                app.Send("back");
                Assert.Contains("PublicServerHostName | ClickToEdit | erp.example.com:8089", app.Tap("toolbar: "));
            }
        }

        [Fact]
        public void ConnectionSetupRefusesAnEmptyPublicHostAndAddsTheDefaultPort()
        {
            using (var app = new AppProcess())
            {
                app.Tap("SetupAssistant_Start");
                app.Tap("ManualSettings");
                app.Tap("Next");
                Assert.Contains("PublicServerHostName darf nicht leer sein.", app.Tap("Next"));
                app.Send("1");
                Assert.Contains("PublicServerHostName | ClickToEdit | 10.1.2.3:8089", Enter(app, "PublicServerHostName", "10.1.2.3:abc"));
                Assert.Contains("(RegisterPage)", app.Tap("Next"));
            }
        }

        [Fact]
        public void OtherDeviceOptionsAreSavedAndReadBackAfterARestart()
        {
            // frame, value before, value picked, value shown after the restart
            var options = new[]
            {
                ("Setting_DebugMode", "Deaktiviert", "Aktiviert", "Aktiviert"),
                ("Setting_SchedulerTask", "Deaktiviert", "Aktiviert", "Aktiviert"),
                ("Setting_ShowAppointmentCalenderType", "Deaktiviert", "Aktiviert", "Aktiviert"),
                ("Setting_LoginAfterAppResume", "LoginNotRequired", "Aktiviert", "LoginRequired"),
                ("Setting_SavePicturesInGalery", "DoNotSave", "Aktiviert", "Speichern"),
                ("Setting_ShowArticlesInTimeFlowReport", "Show", "Deaktiviert", "Hide"),
                ("Setting_TimeFlowPrintPdfReport", "Deaktiviert", "Aktiviert", "Aktiviert"),
                ("Setting_FutureAppointment", "Nach 1 Woche", "Nie", "Nie"),
                ("Setting_ShowAutoTime", "Aktiviert", "Deaktiviert", "Deaktiviert"),
                ("Setting_ScanningTorchMode", "Deaktiviert", "Aktiviert", "Aktiviert"),
                ("Setting_TimeFlowOverlapMode", "Deaktiviert", "Aktiviert", "Aktiviert"),
            };
            string home;
            using (var app = DemoSession())
            {
                var screen = Settings(app, "OtherSettings");
                foreach (var (frame, before, chosen, _) in options)
                {
                    Assert.True(screen.Contains(frame + " | Money_Hint_Select | " + before), screen);
                    screen = Pick(app, frame, chosen);
                }
                // Switching the overlap check off asks first; "No" keeps it on.
                app.Tap("Setting_TimeFlowOverlapMode");
                app.Tap("label: Deaktiviert (tap)");
                Assert.Contains("Setting_TimeFlowOverlapMode | Money_Hint_Select | Aktiviert", app.Send("2"));
                home = app.Home;
            }
            using (var app = DemoSession(home))
            {
                // Debug mode on: the menu leaves out the error journal and the history.
                app.Tap("menu: open");
                Assert.DoesNotContain("row: ErrorJournal", app.Screen);
                Assert.DoesNotContain("row: Historie", app.Screen);
                app.Tap("row: MainMenuPage_UserSettingsButton");
                var screen = app.Tap("OtherSettings");
                foreach (var (frame, _, _, after) in options)
                    Assert.True(screen.Contains(frame + " | Money_Hint_Select | " + after), screen);
            }
        }

        [Fact]
        public void GpsTrackingIsSetUpFromTheSettingsAndRecordsThePosition()
        {
            string home;
            Environment.SetEnvironmentVariable("DORVERIO_GPS", "47.7261,12.8777");
            try
            {
                using (var app = DemoSession())
                {
                    Assert.Contains("(GpsSettingsPage)", Settings(app, "Page_Integration_Settings_Gps"));
                    Assert.Contains("muss zuerst angehakt sein", app.Tap("Geotracking in Betrieb"));
                    app.Send("1");
                    app.Tap("Mitarbeiter ist unterwiesen");
                    var screen = Pick(app, "Geotracking in Betrieb", "Aktiviert/Automatik/Zeiterfassung");
                    Assert.Contains("Tracking-Intervall | Bearbeiten | 10 min", screen);
                    Pick(app, "Tracking-Intervall", "15 min");
                    app.Tap("Gps Startzeit");
                    app.Tap("button: 07");
                    app.Tap("button: Los");
                    app.Tap("Gps Endzeit");
                    app.Tap("button: 17");
                    app.Tap("button: Los");
                    home = app.Home;

                    // The tracker saves the position it starts with.
                    const string position = "\"latitude\":47.7261,\"longitude\":12.8777";
                    var text = "";
                    for (int i = 0; i < 50 && !text.Contains(position); i++, Thread.Sleep(100))
                        try { text = File.ReadAllText(AppProcess.RealmFile(home)); } catch (IOException) { }
                    Assert.Contains(position, text);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("DORVERIO_GPS", null);
            }
            using (var app = DemoSession(home))
            {
                var screen = Settings(app, "Page_Integration_Settings_Gps");
                Assert.Contains("Geotracking in Betrieb | Bearbeiten | Aktiviert/Automatik/Zeiterfassung", screen);
                Assert.Contains("Tracking-Intervall | Bearbeiten | 15 min", screen);
                Assert.Contains("Gps Startzeit | Bearbeiten | 07:00", screen);
                Assert.Contains("Gps Endzeit | Bearbeiten | 17:00", screen);
            }
        }

        // The stopwatch on the demo incident, stopped with choice (save or dismiss).
        static string Stopwatch(AppProcess app, string choice)
        {
            while (!app.Screen.Contains("] menu: "))
                app.Send("back");
            app.Tap("tab: Tickets");
            app.Tap("V-2017/08/03");
            app.Tap("control_stopwatch_start.png");
            app.Tap("Regiearbeit (Allgemein)");
            Thread.Sleep(1500);
            app.Send("show");
            app.Tap("control_stopwatch_stop.png");
            var screen = app.Tap(choice);
            // the panel shows the stop at its next tick
            Thread.Sleep(1200);
            return screen;
        }

        [Fact]
        public void GpsModeTimeRecordingStoresThePositionAtTheStopwatchAndTheSignature()
        {
            Environment.SetEnvironmentVariable("DORVERIO_GPS", "47.7261,12.8777");
            try
            {
                using (var app = DemoSession())
                {
                    var realm = AppProcess.RealmFile(app.Home);
                    Stopwatch(app, "DismissTimeTracking");
                    Assert.DoesNotContain("event_type_helper", File.ReadAllText(realm));
                    Settings(app, "Page_Integration_Settings_Gps");
                    app.Tap("Mitarbeiter ist unterwiesen");
                    Pick(app, "Geotracking in Betrieb", "Aktiviert/Zeiterfassung");
                    Stopwatch(app, "Speichern");
                    app.Tap("AM_Finalize");
                    app.Tap("Signatur");
                    app.Send("1");
                    app.Tap("signature pad");
                    app.Tap("ButtonApply");
                    app.Tap("Excellentservice");
                    app.Tap("Speichern");
                    app.Tap("signature pad");
                    Assert.Contains("(CIncidentMainListPage)", app.Tap("ButtonApply"));
                    foreach (var type in new[] { "TimeTrackingStart", "TimeTrackingEnd", "TimeFlowSignature" })
                        Assert.Matches("\"event_type_helper\":\"" + type + "\",\"gps_timestamp\":\"[^\"]+\",\"latitude\":47.7261,\"longitude\":12.8777", File.ReadAllText(realm));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("DORVERIO_GPS", null);
            }
        }
    }
}
