using System.IO;
using System.Linq;
using DorveRio.Do;
using Realms;
using Xunit;

namespace DorveRio.Tests
{
    /// <summary>
    /// Jobs 1 (try the demo), 2 (leave the demo) and 51 (help and about), driven through the
    /// app's own pages.
    /// </summary>
    public class DemoHelpTests
    {
        /// <summary>
        /// Counts the sample incidents and users left in the app's database after it ended.
        /// </summary>
        static (int incidents, int users) SampleData(string home)
        {
            using (var realm = Realm.GetInstance(new RealmConfiguration(AppProcess.RealmFile(home))))
                return (realm.All<c_incident>().Count(), realm.All<user>().Count());
        }

        static void OpenMenu(AppProcess app, string entry)
        {
            app.Tap("menu: open");
            app.Tap("row: " + entry);
        }

        [Fact]
        public void DemoCreatesSampleDataAndLogsInWithEveryFeatureOn()
        {
            using (var app = new AppProcess())
            {
                Assert.Contains("(CommonSettingsPage)", app.Tap("SetupAssistant_Demo"));
                Assert.Contains("(LoginPage)", app.Tap("Next"));
                Assert.Contains("tap: lb", app.Screen);
                // Typing the PIN completes the entry, which logs in.
                var main = app.Type("entry \"Pin\"", "123");
                Assert.Contains("(AppointmentMainListPage)", main);
                Assert.Contains("Steckdosen im Kellerraum montieren", main);
                // Profi/Enterprise and stocktake tiles exist only when the features are on.
                var tiles = app.Tap("ToolbarNewOtherRecord");
                Assert.Contains("tap: OsmOrder", tiles);
                Assert.Contains("tap: SOrder_Managment", tiles);
                Assert.Contains("tap: Stocktake_new", tiles);
                Assert.Contains("tap: StockTake\n", tiles);
                app.Send("back");
                Assert.Contains("Profi Version", app.Tap("menu: open"));
            }
        }

        [Fact]
        public void DemoRefusesSyncRegistrationAndUserReload()
        {
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                // Sync: the button is greyed and has no handler; nothing is sent.
                OpenMenu(app, "MainMenuPage_SyncButton");
                var sync = app.Tap("Mobile_SyncPage_Sync38");
                Assert.Contains("(SyncPage)", sync);
                Assert.DoesNotContain("[Alert]", sync);
                Assert.DoesNotContain("[Loading]", sync);
                Assert.Contains("label: Mobile_SyncPage_Status41", sync);
                Assert.DoesNotContain("Stammdaten neu synchronisieren", sync);
                app.Send("back");
                // Registration: no delete-and-resync frame, and the connection page has no Next.
                OpenMenu(app, "MainMenuPage_UserSettingsButton");
                Assert.DoesNotContain("Settings_DeleteAllData", app.Screen);
                Assert.DoesNotContain("toolbar: Next", app.Tap("ConnectionSettings"));
                app.Send("back");
                app.Send("back");
                // User reload: the login offers only the demo deletion and the about page.
                OpenMenu(app, "Ausloggen");
                var login = app.Screen;
                Assert.Contains("(LoginPage)", login);
                Assert.Contains("tap: DELETE_DEMO_DATA", login);
                Assert.DoesNotContain("RESYNC_USERS", login);
                Assert.DoesNotContain("toolbar: SETTINGS", login);
            }
        }

        [Fact]
        public void RestartInDemoComesBackToWelcomeAndStartDeletesSampleData()
        {
            string home;
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                home = app.Home;
            }
            using (var app = new AppProcess(home))
            {
                Assert.Contains("(WelcomePage)", app.Screen);
                // Demo again goes straight back to the login.
                Assert.Contains("(LoginPage)", app.Tap("SetupAssistant_Demo"));
            }
            using (var app = new AppProcess(home))
            {
                var ask = app.Tap("SetupAssistant_Start");
                Assert.Contains("Musterdaten: MessageInfoDataDeleted", ask);
                Assert.Contains("(WelcomePage)", app.Send("Nein"));
                Assert.Contains("Musterdaten:", app.Tap("SetupAssistant_Start"));
                Assert.Contains("(SetupAssistantPage)", app.Send("Ja"));
            }
            Assert.Equal((0, 0), SampleData(home));
            using (var app = new AppProcess(home))
            {
                // Demo mode is off: Start no longer asks.
                Assert.Contains("(WelcomePage)", app.Screen);
                Assert.Contains("(SetupAssistantPage)", app.Tap("SetupAssistant_Start"));
            }
        }

        [Fact]
        public void DeleteDemoDataFromLoginOrSyncPageClearsAndClosesTheApp()
        {
            foreach (var fromLogin in new[] { true, false })
            {
                string home;
                using (var app = new AppProcess())
                {
                    app.LoginDemo();
                    home = app.Home;
                    if (fromLogin)
                        OpenMenu(app, "Ausloggen");
                    else
                        OpenMenu(app, "MainMenuPage_SyncButton");
                    var item = fromLogin ? "DELETE_DEMO_DATA" : "Mobile_MainPage_DeleteSampleData_DeleteDemoData219";
                    Assert.Contains("Musterdaten:", app.Tap(item));
                    Assert.DoesNotContain("process killed", app.Send("Nein"));
                    Assert.Contains("(" + (fromLogin ? "LoginPage" : "SyncPage") + ")", app.Screen);
                    app.Tap(item);
                    Assert.Contains("[Android] process killed", app.Send("Ja"));
                }
                Assert.Equal((0, 0), SampleData(home));
                using (var app = new AppProcess(home))
                    Assert.Contains("(SetupAssistantPage)", app.Tap("SetupAssistant_Start"));
            }
        }

        [Fact]
        public void HelpAndAboutShowVersionAndHandContactsToThePlatform()
        {
            using (var app = new AppProcess())
            {
                Assert.Matches(@"CommonSettingsVersion: \d+\.\d+\.\d+ \(\d+\)", app.Screen);
                Assert.Contains("[Browser] http://www.company.example/", app.Tap("www.company.example"));
                Assert.Contains("[Launcher] mailto:support@company.example", app.Tap("support@company.example"));
                Assert.Contains("[Launcher] tel:00000/0000-00", app.Tap("00000/0000-00"));

                app.LoginDemo();
                OpenMenu(app, "MainMenuPage_SyncHelp");
                Assert.Contains("(PhotoCarouselViewPage)", app.Screen);
                Assert.Contains("sync_help.png", app.Screen);
                app.Send("back");

                OpenMenu(app, "About");
                Assert.Contains("(AboutPage)", app.Screen);
                Assert.Matches(@"label: Version\n\[\d+\] label: \d+\.\d+\.\d+ \(\d+\)", app.Screen);
                Assert.Contains("[Launcher] tel:01234567820", app.Tap("Telefon:"));
                Assert.Contains("[Launcher] mailto:support@vendor.example", app.Tap("E-Mail:"));
                Assert.Contains("[Browser] http://www.vendor.example/", app.Tap("Internet:"));
                app.Send("back");

                OpenMenu(app, "Ausloggen");
                Assert.Contains("(AboutPage)", app.Tap("ABOUT_THIS_INFO"));
                Assert.Contains("label: Telefon:", app.Screen);
            }
        }
    }
}
