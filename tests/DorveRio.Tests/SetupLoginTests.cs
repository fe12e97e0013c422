// Jobs 3-10: setting up the device by hand or by QR code, registration, the first full download,
// login (PIN, permissions, restart, resume), reloading users, switching the edition and logout.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.Json.Nodes;
using Calnotor.ERP.Shared;
using Xunit;

namespace DorveRio.Tests
{
    public class SetupLoginTests
    {
        static readonly string s_DataFile = Path.Combine(AppContext.BaseDirectory, "data.json");

        [Fact]
        public void ManualSetupRegistersAndTheFirstDownloadFillsTheDevice()
        {
            using (var app = new AppProcess())
            {
                app.Tap("SetupAssistant_Start");
                app.Tap("ManualSettings");
                app.Tap("Next");
                Assert.Contains("PublicServerHostName darf nicht leer sein.", app.Tap("Next"));
                Assert.Contains("(ConnectionSettingsPage)", app.Send("1"));
                app.Tap("PublicServerHostName");
                app.Type("entry", AppProcess.ServerHost);
                app.Tap("Ok");
                Assert.Contains("(RegisterPage)", app.Tap("Next"));
                Assert.Contains("(SyncPage)", app.Tap("Page_RegisterAgainTitle"));
                var config = Config(app.Home);
                Assert.Equal(AppProcess.ServerHost, config["PublicServerHost"]);
                Assert.False(string.IsNullOrEmpty(config["RegistrationDate"]));
                Assert.False(string.IsNullOrEmpty(config["DeviceNumber"]));
                Assert.Equal(2, AppProcess.Rows(app.Home, "user").Length);

                Assert.Contains("Mobile_Syncing_SynchronizeDataCorrectly_End_Title153", app.Tap("Mobile_SyncPage_Sync38"));
                Assert.Contains("Mobile_Registration_CorrectlyRegister_Hint568", app.Send("1"));
                var login = app.Send("1");
                Assert.Contains("(LoginPage)", login);
                Assert.Contains("toolbar: SETTINGS", login);
                using (var data = JsonDocument.Parse(File.ReadAllText(s_DataFile)))
                    foreach (var table in new[] { "customer", "c_incident", "article", "scheduler_appointment" })
                    {
                        var ids = AppProcess.Rows(app.Home, table).Select(r => r.GetProperty("id").GetInt64()).ToList();
                        foreach (var row in data.RootElement.GetProperty("tables").GetProperty(table).EnumerateArray())
                            Assert.Contains(row.GetProperty("id").GetInt64(), ids);
                    }

                app.Tap("Benutzername");
                app.Tap("Jonas Weber");
                Assert.Contains("(AppointmentMainListPage)", app.Type("entry \"Pin\"", "1234"));
                // the downloaded appointment of this week's Monday, shown by the filter "all"
                Assert.Contains("Steckdosen Keller", app.Tap("tap: Total"));
                var customers = app.Tap("tab: Kunden");
                Assert.Contains("Frau Maria Müller", customers);
                Assert.Contains("Firma Meier GmbH & Co. KG", customers);
                Assert.Contains("V-2024/001 | Herr Maximilian Mustermann", app.Tap("tab: Tickets"));
            }
        }

        [Fact]
        public void DeviceWaitsForApprovalThenSetsUpByQrCode()
        {
            // The device is on the Wi-Fi "Werkstatt" (the stand-in reads it from the environment
            // the app inherits), so it talks to the Wi-Fi host; the public host answers nothing.
            Environment.SetEnvironmentVariable("DORVERIO_WIFI_SSID", "Werkstatt");
            AppProcess started;
            try { started = new AppProcess(); }
            finally { Environment.SetEnvironmentVariable("DORVERIO_WIFI_SSID", null); }
            using (var server = StartServer(d => d["approve_all"] = false, out var host))
            using (var app = started)
            {
                app.Tap("SetupAssistant_Start");
                app.Tap("ManualSettings");
                app.Tap("Next");
                app.Tap("PublicServerHostName");
                app.Type("entry", "127.0.0.1:9");
                app.Tap("Ok");
                app.Tap("Abweichende Verbindungsdaten");
                app.Tap("PrivateServerHostName");
                app.Type("entry", host);
                app.Tap("Ok");
                app.Tap("PrivateServerNetName");
                Assert.Contains("entry \"\": Werkstatt", app.Screen);
                app.Tap("Ok");
                app.Tap("Next");
                for (int i = 0; i < 2; i++)
                {
                    var waiting = app.Tap("Page_Register");
                    Assert.Contains("(RegisterPage)", waiting);
                    Assert.Contains("Page_RegisterWaitForReleaseText", waiting);
                    Assert.Contains("button: Page_RegisterAgainButton", waiting);
                }
                Assert.Null(Config(app.Home)["RegistrationDate"]);

                app.Send("back");
                app.Send("back");
                Assert.Contains("(SetupAssistantPage)", app.Send("back"));
                app.Tap("ScanSettings");
                Assert.Contains("Fehler beim scannen.", app.Send("no setup code"));
                Assert.Contains("(SetupAssistantPage)", app.Send("1"));
                var code = UserDeviceSetupQrCodePayload.Serialize(new UserDeviceSetupQrCodePayload
                {
                    RequiredApiVersion = "1.5",
                    Server = host,
                    WifiServer = "192.168.10.5:8089",
                    WifiName = "Lager",
                    ApiKey = "KEY-7",
                    AuthToken = "DORVERIO-DEMO-TOKEN",
                });
                app.Tap("ScanSettings");
                // The scanner reads the code's text; the line breaks between its elements are
                // not part of the data.
                Assert.Contains("(SyncPage)", app.Send(code.Replace("\r", "").Replace("\n", "")));
                var config = Config(app.Home);
                Assert.Equal(host, config["PublicServerHost"]);
                Assert.Equal("192.168.10.5:8089", config["PrivateServerHost"]);
                Assert.Equal("Lager", config["PrivateServerNetName"]);
                Assert.Equal("DORVERIO-DEMO-TOKEN", config["ServerAuthToken"]);
                Assert.Equal("KEY-7", config["ServerApiKey"]);
                Assert.NotNull(config["RegistrationDate"]);
            }
        }

        [Fact]
        public void LoginChecksThePinAppliesPermissionsAndLogsOut()
        {
            var outside = Path.Combine(Path.GetTempPath(), "dorverio-" + Guid.NewGuid().ToString("N") + ".tmp");
            File.WriteAllText(outside, "");
            using (var app = new AppProcess(AppProcess.CopyOfRegistered()))
            {
                var inside = Path.Combine(app.Home, "Documents", "cache", "report.pdf");
                File.WriteAllText(inside, "");
                Assert.Contains("(LoginPage)", app.Screen);
                Assert.DoesNotContain("TELRIRIX-Mobil Edition", app.Screen);
                Assert.Contains("INVALID_USERNAME_PIN", app.Tap("PIN_LOGIN"));
                app.Send("1");
                Assert.Contains("INVALID_USERNAME_PIN", app.Type("entry \"Pin\"", "0000"));
                app.Send("1");
                app.Type("entry \"Pin\"", "1234");
                // The login empties the app's own temporary folder, not the machine's.
                Assert.False(File.Exists(inside));
                Assert.True(File.Exists(outside), "the login deleted a file of the machine's temporary folder");
                File.Delete(outside);
                var menu1 = app.Tap("menu: open");
                Assert.Contains("label: Jonas Weber", menu1);
                Assert.Contains("MainMenuPage_UserSettingsButton", menu1);
                Assert.Contains("(LoginPage)", app.Tap("Ausloggen"));

                app.Tap("Jonas Weber");
                app.Tap("Lukas Brandt");
                var main2 = app.Type("entry \"Pin\"", "5678");
                Assert.Contains("tab: Kunden", main2);
                var menu2 = app.Tap("menu: open");
                Assert.Contains("label: Lukas Brandt", menu2);
                Assert.DoesNotContain("MainMenuPage_UserSettingsButton", menu2);
                Assert.True(Entries(menu2) < Entries(menu1), "user 2 should see fewer entries:\n" + menu2);
            }
        }

        [Fact]
        public void ResumeAsksForTheLoginAgainWhenSetToEveryTime()
        {
            using (var app = new AppProcess(AppProcess.CopyOfRegistered()))
            {
                app.Type("entry \"Pin\"", "1234");
                app.Tap("menu: open");
                app.Tap("MainMenuPage_UserSettingsButton");
                app.Tap("OtherSettings");
                app.Tap("Setting_LoginAfterAppResume");
                Assert.Contains("Setting_LoginAfterAppResume | Money_Hint_Select | Aktiviert", app.Tap("Aktiviert"));
                app.Send("sleep");
                Assert.Contains("(LoginPage)", app.Send("resume"));
                Assert.Contains("(OtherSettingsPage)", app.Type("entry \"Pin\"", "1234"));
            }
        }

        [Fact]
        public void ReloadingUsersBringsTheServersChanges()
        {
            using (var server = StartServer(d => d["users"][1]["username"] = "Lena Brandt", out var host))
            using (var app = new AppProcess(AppProcess.CopyOfRegistered()))
            {
                app.Tap("SETTINGS");
                app.Tap("PublicServerHostName");
                app.Type("entry", host);
                app.Tap("Ok");
                Assert.Contains("(LoginPage)", app.Send("back"));
                Assert.Contains("MessageInfoDevAuthOk", app.Tap("Benutzer vom Server laden"));
                app.Send("1");
                var users = app.Tap("Jonas Weber");
                Assert.Contains("row: Lena Brandt", users);
                Assert.DoesNotContain("row: Lukas Brandt", users);
            }
        }

        [Fact]
        public void EditionSwitchesWithTheInternalSalesLicence()
        {
            var home = AppProcess.CopyOfRegistered();
            // The server stand-in grants no licence, so the device starts behind the check with
            // the feature it would have stored.
            AppProcess.ChangeRealm(home, tables => tables.Add(JsonNode.Parse("{\"type\":\"DorveRio.Do.device_feature, DorveRio.BaseObjects\",\"rows\":[{\"name\":\"InternalSalesEdition\",\"expires\":null}]}")));
            using (var app = new AppProcess(home))
            {
                Assert.Contains("Standard Version", app.Screen);
                app.Tap("TELRIRIX-Mobil Edition");
                Assert.Contains("Profi Version", app.Tap("Profi"));
            }
        }

        static int Entries(string screen) => screen.Split('\n').Count(l => l.StartsWith("[") && l.Contains("] row: "));

        static System.Collections.Generic.Dictionary<string, string> Config(string home) =>
            AppProcess.Rows(home, "device_config").ToDictionary(r => r.GetProperty("name").GetString(), r => r.GetProperty("value").GetString());

        /// <summary>
        /// Starts a second server stand-in on a copy of the data file, changed by change.
        /// </summary>
        static ErpServer.ErpServerHost StartServer(Action<JsonNode> change, out string host)
        {
            var data = JsonNode.Parse(File.ReadAllText(s_DataFile));
            change(data);
            var file = Path.Combine(AppProcess.NewHome(), "data.json");
            File.WriteAllText(file, data.ToJsonString());
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new ErpServer.ErpServerHost(port, file);
            server.Start();
            host = "127.0.0.1:" + port;
            return server;
        }
    }
}
