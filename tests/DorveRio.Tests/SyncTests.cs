// Jobs 41-45: syncing with the server, re-syncing master data, deleting all data and resyncing,
// the list of records waiting for the sync and the unfinished records.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace DorveRio.Tests
{
    public class SyncTests
    {
        [Fact]
        public void SyncPushesANewCustomerOnceAndBringsThoseOfOtherDevices()
        {
            using (var a = LoggedIn())
            {
                NewCustomer(a, "Holzbau Synctest");
                Assert.Contains("row: Kunden", OpenSync(a));
                Assert.Contains("Mobile_Syncing_SynchronizeDataCorrectly_End_Title153", a.Tap("Mobile_SyncPage_Sync38"));
                a.Send("1");
                // The customer got its server id and waits no more.
                Assert.DoesNotContain("row: Kunden", OpenSync(a));
                Assert.DoesNotContain(AppProcess.Rows(a.Home, "customer"), r => r.GetProperty("id").GetInt64() == 0);

                // The push reached the server: a new device downloads the customer; its own new
                // customer arrives at the first device with the next sync.
                using (var b = new AppProcess())
                {
                    b.RegisterAndLogin();
                    Assert.Single(Regex.Matches(Search(b, "Synctest"), "row: .*Holzbau Synctest"));
                    NewCustomer(b, "Dachdecker Synctest");
                    OpenSync(b);
                    Assert.Contains("Mobile_Syncing_SynchronizeDataCorrectly_End_Title153", b.Tap("Mobile_SyncPage_Sync38"));
                }
                Assert.Contains("Mobile_Syncing_SynchronizeDataCorrectly_End_Title153", a.Tap("Mobile_SyncPage_Sync38"));
                a.Send("1");
                var found = Search(a, "Synctest");
                Assert.Contains("Dachdecker Synctest", found);
                Assert.Single(Regex.Matches(found, "row: .*Holzbau Synctest"));
            }
        }

        [Fact]
        public void SelectedMasterDataIsFetchedAgainWithOrWithoutDeletingFirst()
        {
            using (var app = LoggedIn())
            {
                NewCustomer(app, "Holzbau Resync");
                foreach (var button in new[] { "Neu synchronisieren", "Löschen & neu synchronisieren" })
                {
                    OpenSync(app);
                    Assert.Contains("(StringListDialog)", app.Tap("toolbar: Stammdaten neu synchronisieren"));
                    app.Tap("tap: Kunden");
                    Assert.Contains("Wollen Sie die Synchronisation neu starten?", app.Tap(button));
                    Assert.Contains("Mobile_Syncing_SynchronizeDataCorrectly_End_Title153", app.Send("1"));
                    app.Send("1");
                    // Only deleting first removes the customer that was never sent.
                    Assert.Equal(button == "Neu synchronisieren", Search(app, "Holzbau Resync").Contains("row: "));
                    Assert.Contains("Frau Maria Müller", Search(app, "Müller"));
                }
            }
        }

        [Fact]
        public void SyncResyncAndDeletingAllAreNotOfferedInDemo()
        {
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                app.Tap("menu: open");
                var sync = app.Tap("MainMenuPage_SyncButton");
                Assert.Contains("(SyncPage)", sync);
                Assert.DoesNotContain("Stammdaten neu synchronisieren", sync);
                var tapped = app.Tap("Mobile_SyncPage_Sync38");
                Assert.DoesNotContain("[Alert]", tapped);
                Assert.DoesNotContain("Mobile_Syncing_SynchronizeDataCorrectly_End_Title153", tapped);
                app.Send("back");
                app.Tap("menu: open");
                var settings = app.Tap("MainMenuPage_UserSettingsButton");
                Assert.Contains("(SettingsPage)", settings);
                Assert.DoesNotContain("Settings_DeleteAllData", settings);
            }
        }

        [Fact]
        public void DeletingAllDataNeedsTheWordThenResyncsEverything()
        {
            using (var app = LoggedIn())
            {
                NewCustomer(app, "Holzbau Loeschtest");
                app.Tap("menu: open");
                app.Tap("MainMenuPage_UserSettingsButton");
                foreach (var word in new[] { "Löschen", "Resync" })
                {
                    Assert.Contains("DeleteAllDataReSyncRequiredText", app.Tap("Settings_DeleteAllData"));
                    Assert.Contains("TypeResyncInfoText", app.Send("1"));
                    app.Type("entry", word);
                    app.Tap("button: Ok");
                    if (word == "Löschen")
                    {
                        // A wrong word leaves everything as it was.
                        Assert.Contains("(SettingsPage)", app.Screen);
                        Assert.Contains(AppProcess.Rows(app.Home, "customer"), r => r.GetProperty("id").GetInt64() == 0);
                    }
                }
                Assert.Contains("MessageInfoDevAuthOk", app.Screen);
                Assert.Contains("(SyncPage)", app.Send("1"));
                Assert.Empty(AppProcess.Rows(app.Home, "customer"));
                Assert.Equal(2, AppProcess.Rows(app.Home, "user").Length);
                app.Tap("Mobile_SyncPage_Sync38");
                app.Send("1");
                Assert.Contains("(LoginPage)", app.Send("1"));
                app.Type("entry \"Pin\"", "1234");
                Assert.Contains("Frau Maria Müller", Search(app, "Müller"));
                Assert.DoesNotContain("row: ", Search(app, "Loeschtest"));
            }
        }

        [Fact]
        public void WaitingRecordsAreListedAndOpenTheirPages()
        {
            using (var app = LoggedIn())
            {
                NewCustomer(app, "Holzbau Listtest");
                app.Tap("Frau Maria Müller");
                app.Send("tap " + (app.Number("tap: TELRIRIX_ADRESSE") + 1));
                app.Tap("tap: Relation");
                app.Tap("Lieferanschrift");
                app.Fill("Name", "Lager Listtest", "Straße", "Industriestr. 3", "Postleitzahl", "83435", "Ort", "Bad Reichenhall");
                app.Tap("toolbar: Speichern");
                app.Send("back");
                app.Tap("tab: Tickets");
                app.Tap("V-2024/001");
                app.Tap("CIncidentDetails");
                app.Type("editor", "Schlüssel beim Hausmeister");
                app.Tap("Ok");
                app.Send("back");
                app.Tap("menu: open");
                var list = app.Tap("Zum synchronisieren");
                Assert.Contains("(OpenSyncListPage)", list);
                Assert.Contains("tap: Holzbau Listtest Kunde: Holzbau Listtest", list);
                Assert.Contains("label: Lager Listtest", list);
                Assert.Contains("(CustomerPage)", app.Tap("tap: Holzbau Listtest"));
                app.Send("back");
                var incident = app.Tap("tap: Herr Maximilian Mustermann");
                Assert.Contains("(CIncidentPage)", incident);
                Assert.Contains("Schlüssel beim Hausmeister", incident);
            }
        }

        [Fact]
        public void WithoutTheSyncPermissionTheListIsCalledClosedRecords()
        {
            // User 2 as the server would send it without CanSync (stored under its other name, Sync).
            var home = AppProcess.CopyOfRegistered();
            AppProcess.ChangeRealm(home, tables =>
            {
                var permissions = tables.First(t => t["type"].GetValue<string>().StartsWith("DorveRio.Do.user_permission,"))["rows"].AsArray();
                foreach (var row in permissions.Where(r => r["permission_helper"].GetValue<string>() == "Sync").ToList())
                    permissions.Remove(row);
            });
            using (var app = new AppProcess(home))
            {
                app.Tap("Jonas Weber");
                app.Tap("Lukas Brandt");
                app.Type("entry \"Pin\"", "5678");
                var menu = app.Tap("menu: open");
                Assert.DoesNotContain("MainMenuPage_SyncButton", menu);
                Assert.DoesNotContain("Zum synchronisieren", menu);
                Assert.Contains("(OpenSyncListPage)", app.Tap("row: Geschlossene Erfassung"));
            }
        }

        [Fact]
        public void UnfinishedRecordsWarnBeforeTheSyncAndReopen()
        {
            using (var app = LoggedIn())
            {
                // An A/M on an incident and an employee time, both left open.
                app.Tap("ToolbarNewOtherRecord");
                app.Tap("tap: CIncident_Booking");
                app.Tap("V-2024/001");
                app.Tap("tap: Bearbeiten");
                app.Type("editor", "Vier Steckdosen gesetzt");
                app.Tap("toolbar: Speichern");
                app.Send("back");
                app.Tap("tap: Erfassung (A/M)");
                app.Tap("tap: Common_New");
                app.Tap("tap: Hinzufügen");
                app.Type("editor", "Arzttermin");
                app.Tap("toolbar: Speichern");
                for (int i = 0; i < 3; i++)
                    app.Send("back");

                app.Tap("menu: open");
                Assert.Contains("SyncStartDataLossWarning", app.Tap("MainMenuPage_SyncButton"));
                Assert.Contains("(SyncPage)", app.Send("2"));
                app.Send("back");
                app.Tap("menu: open");
                app.Tap("MainMenuPage_SyncButton");
                var open = app.Send("1");
                Assert.Contains("(OpenRecordPage)", open);
                // The A/M number holds the incident's, the device's and a running number.
                Assert.Matches(@"tap: V-2024/001-\d{3}-001 Herr Maximilian Mustermann 52014", open);
                var am = app.Tap("tap: V-2024/001-");
                Assert.Contains("(CIncidentBookingDetailPage)", am);
                Assert.Contains("Vier Steckdosen gesetzt", am);
                app.Send("back");
                Assert.Contains("(TimeFlowEmployeeListPage)", app.Tap("tap: Zeit: "));
            }
        }

        [Fact]
        public void AnExecutedStocktakeIsListedAmongTheRecordsAndReopens()
        {
            // The stocktake needs a licence feature, so it is tried in demo mode.
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                app.Tap("ToolbarNewOtherRecord");
                app.Tap("StockTake");
                app.Tap("Common_New");
                app.Tap("row: Hauptlager");
                app.Tap("row: QIL110R10");
                app.Type("entry", "7");
                app.Tap("toolbar: Speichern");
                app.Tap("toolbar: ExecuteStocktaking");
                app.Send("1");
                app.Send("back");
                app.Send("back");
                app.Tap("menu: open");
                var open = app.Tap("OpenRecordPage_PageTitle");
                Assert.Contains("tap: Stocktake", open);
                Assert.Contains("(StocktakePage)", app.Tap("Hauptlager"));
                Assert.Contains("toolbar: Annul", app.Screen);
            }
        }

        static AppProcess LoggedIn()
        {
            var app = new AppProcess(AppProcess.CopyOfRegistered());
            app.Type("entry \"Pin\"", "1234");
            return app;
        }

        static void NewCustomer(AppProcess app, string name)
        {
            app.Tap("tab: Kunden");
            app.Tap("toolbar: AddCustomer");
            app.Tap("AddressManuallyMessage");
            app.Fill("Name", name, "Straße", "Waldweg 2", "Postleitzahl", "83457", "Ort", "Bayerisch Gmain");
            Assert.Contains("(CustomerMainListPage)", app.Tap("toolbar: Speichern"));
        }

        static string OpenSync(AppProcess app)
        {
            app.Tap("menu: open");
            return app.Tap("MainMenuPage_SyncButton");
        }

        static string Search(AppProcess app, string text)
        {
            app.Tap("tab: Kunden");
            if (!app.Screen.Contains("search \"Suche\""))
                app.Tap("toolbar: Suche");
            return app.Type("search \"Suche\"", text);
        }
    }
}
