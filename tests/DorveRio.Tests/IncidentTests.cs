using System;
using System.Linq;
using Xunit;

namespace DorveRio.Tests
{
    /// <summary>
    /// Jobs 16-20: incidents (Tab 3 list, incident page, note, work address, new incident), in
    /// the app's demo mode, whose data has incidents and customers.
    /// </summary>
    public class IncidentTests
    {
        static string Rows(string screen) => string.Join("\n", screen.Split('\n').Where(l => l.Contains("] row: ")));

        /// <summary>Logs in on the login page as the server's user with that PIN; ends on the main screen.</summary>
        static void Login(AppProcess app, string user, string pin)
        {
            app.Send("tap " + (app.Number("entry \"Pin\"") - 1)); // the user chooser above the PIN
            app.Tap(user);
            app.Type("entry \"Pin\"", pin);
            if (app.Screen.Contains("(LoginPage)"))
                app.Tap("PIN_LOGIN");
            Assert.Contains("tab: Tickets", app.Screen);
        }

        static void OpenIncident(AppProcess app, string number)
        {
            app.Tap("Tickets");
            app.Tap("Show_all_cincidents");
            app.Tap(number);
            Assert.Contains("(CIncidentPage)", app.Screen);
        }

        [Fact]
        public void TicketsTabFiltersSearchesAndOpensAnIncident()
        {
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                // Own incidents first: only the one the demo user manages
                var rows = Rows(app.Tap("Tickets"));
                Assert.Contains("V-2017/08/03", rows);
                Assert.DoesNotContain("V-2017/08/01", rows);

                Assert.Equal(5, Rows(app.Tap("Show_all_cincidents")).Split('\n').Length);
                rows = Rows(app.Tap("Activ"));
                Assert.Contains("V-2017/08/01", rows);
                Assert.DoesNotContain("Abgeschlossen", rows);

                app.Tap("Show_all_cincidents");
                app.Tap("Suche");
                rows = Rows(app.Type("search", "Müller"));
                Assert.Equal(2, rows.Split('\n').Length);
                Assert.DoesNotContain("V-2017", rows);

                app.Tap("V-2015/04/12");
                Assert.Contains("(CIncidentPage)", app.Screen);
                Assert.Contains("label: TEST TELRIRIX Mobil", app.Screen);
                Assert.Contains("label: 52078", app.Screen);
            }
        }

        [Fact]
        public void IncidentAddressOpensTheMapAndAContactIsCalled()
        {
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                // A phone contact for the customer, entered on the customer page
                app.Tap("Kunden");
                app.Tap("52014");
                app.Tap("Common_New");
                app.Type("entry", "08651 999");
                app.Tap("Speichern");
                app.Send("back");

                OpenIncident(app, "V-2017/08/03");
                app.Tap("AddressText | VisualizeText");
                Assert.Contains("[Browser] http://maps.google.com/?q=Hauptstraße 12c, 83435 Bad Reichenhall", app.Screen);
                app.Tap("CIncidentContactText");
                app.Tap("08651 999");
                Assert.Contains("[Launcher] tel:08651 999", app.Screen);
            }
        }

        [Fact]
        public void IncidentNoteIsEditedAndKept()
        {
            string home;
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                OpenIncident(app, "V-2017/08/03");
                app.Tap("CIncidentDetails");
                Assert.Contains("(TextEditorDialog)", app.Screen);
                app.Type("editor", "Schlüssel beim Hausmeister");
                Assert.Contains("CIncidentDetails | ShowText | Schlüssel beim Hausmeister", app.Tap("Ok"));
                home = app.Home;
            }
            using (var app = new AppProcess(home))
            {
                app.Tap("SetupAssistant_Demo");
                app.Tap("PIN_LOGIN");
                OpenIncident(app, "V-2017/08/03");
                Assert.Contains("CIncidentDetails | ShowText | Schlüssel beim Hausmeister", app.Screen);
            }
        }

        [Fact]
        public void WorkAddressIsCreatedThenChosenFromTheCustomersAddresses()
        {
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                OpenIncident(app, "V-2017/08/03");
                // The customer has no work address yet: a new one is entered in the dialog, whose
                // preselected type is the delivery address
                app.Tap("CIncidentChangeDeliveryAddress");
                Assert.Contains("CIncidentNewDeliveryAddress", app.Screen);
                Assert.Contains("tap: Label_Address_Rel | Lieferanschrift", app.Send("1"));
                Assert.Contains("Message_Error_Field_EmptyName", app.Tap("Speichern"));
                app.Send("1");
                app.TypeAfter("Name", "Lager Süd");
                app.TypeAfter("Straße", "Am Hafen 1");
                app.TypeAfter("Postleitzahl", "83451");
                app.TypeAfter("Ort", "Piding");
                Assert.Contains("OperationText | VisualizeText | Lager Süd | Am Hafen 1 | DE-83451 Piding", app.Tap("Speichern"));
                app.Tap("OperationText");
                Assert.Contains("[Browser] http://maps.google.com/?q=Am Hafen 1, 83451 Piding", app.Screen);

                // Now there is one: the customer's addresses are listed; another is added there
                app.Tap("CIncidentChangeDeliveryAddress");
                Assert.Contains("CIncidentNewDeliveryAddressRel", app.Screen);
                Assert.Contains("row: Lieferanschrift | Lager Süd", app.Send("1"));
                app.Tap("ToAdd");
                app.Tap("Label_Address_Rel");
                app.Tap("Lieferanschrift");
                app.TypeAfter("Name", "Halle 2");
                Assert.Contains("OperationText | VisualizeText | Firma Halle 2 | Am Hafen 1", app.Tap("Speichern"));

                // ... and an existing one is picked
                app.Tap("CIncidentChangeDeliveryAddress");
                app.Send("1");
                Assert.Contains("Halle 2", app.Screen);
                Assert.Contains("OperationText | VisualizeText | Lager Süd", app.Tap("Lager Süd"));
            }
        }

        [Fact]
        public void WorkAddressReachesASecondDeviceAfterBothSync()
        {
            Action<AppProcess> sync = app =>
            {
                app.Tap("menu: open");
                app.Tap("MainMenuPage_SyncButton");
                app.Tap("Mobile_SyncPage_Sync38");
                app.Send("1");
            };
            var second = AppProcess.CopyOfRegistered();
            using (var app = new AppProcess(AppProcess.CopyOfRegistered()))
            {
                app.Type("entry \"Pin\"", "1234");
                OpenIncident(app, "V-2024/002");
                app.Tap("CIncidentChangeDeliveryAddress");
                app.Send("1");
                app.TypeAfter("Name", "Lager Nord");
                app.TypeAfter("Straße", "Am Kai 3");
                app.TypeAfter("Postleitzahl", "83451");
                app.TypeAfter("Ort", "Piding");
                app.Tap("Speichern");
                app.Send("back");
                sync(app);
            }
            using (var app = new AppProcess(second))
            {
                app.Type("entry \"Pin\"", "1234");
                sync(app);
                OpenIncident(app, "V-2024/002");
                Assert.Contains("OperationText | VisualizeText | Lager Nord | Am Kai 3", app.Screen);
            }
        }

        [Fact]
        public void NewIncidentFromTheTicketsTabIsSavedAndDeletedWhileUnsynced()
        {
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                app.Tap("Tickets");
                app.Tap("AddIncident");
                app.Tap("52078");
                Assert.Contains("(NewIncidentPage)", app.Screen);
                Assert.Contains("label: Maria Müller", app.Screen);
                Assert.Contains("DorveRio_CINCIDENT_MESSAGE_INVALIDDorveRio_CINCIDENT_PROBLEM", app.Tap("Speichern"));
                app.Send("1");
                app.TypeAfter("DorveRio_CINCIDENT_REACHABLE", "0171 555");
                app.Type("editor", "Heizung prüfen");
                Assert.Contains("DorveRio_CINCIDENT_MESSAGE_CREATED", app.Tap("Speichern"));
                app.Send("1");

                app.Tap("Show_all_cincidents");
                app.Tap("Heizung prüfen");
                Assert.Contains("label: 0171 555", app.Screen);
                Assert.Contains("label: 52078", app.Screen);
                app.Tap("DeleteText");
                Assert.Contains("RecordDeleteMessage", app.Screen);
                app.Send("1");
                Assert.DoesNotContain("Heizung prüfen", app.Tap("Show_all_cincidents"));
            }
        }

        [Fact]
        public void NewIncidentFromTileAndCustomerPageAndTheLocalFollowUp()
        {
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                app.Tap("ToolbarNewOtherRecord");
                app.Tap("NewEntry_Btn");
                app.Tap("10266");
                Assert.Contains("(NewIncidentPage)", app.Screen);
                Assert.Contains("label: Hauptstraße 45", app.Screen);
                app.Send("back");
                app.Send("back");

                app.Tap("Kunden");
                app.Tap("52014");
                app.Tap("TELRIRIX_MENU_ADD_C_INCIDENT");
                Assert.Contains("(NewIncidentPage)", app.Screen);
                Assert.Contains("label: Maximilian Mustermann", app.Screen);
                app.Send("back");
                app.Send("back");

                // An unsynced incident's follow-up opens the incident itself for editing
                OpenIncident(app, "V-2017/08/01");
                app.Tap("NewText");
                Assert.Contains("editor \"\": Markisenbeleuchtung ohne Funktion", app.Screen);
                app.Type("editor", "Markise tauschen");
                app.Tap("Speichern");
                app.Send("1");
                app.Send("back");
                Assert.Contains("Markise tauschen", Rows(app.Tap("Show_all_cincidents")));
            }
        }

        [Fact]
        public void RegisteredDevice_ServerPermissionsGateTheIncidentActions()
        {
            string home;
            using (var app = new AppProcess())
            {
                app.Register();
                app.Tap("Mobile_SyncPage_Sync38");
                while (app.Screen.Contains("[Alert]"))
                    app.Send("1");
                // Lukas Brandt may list and view incidents, nothing more
                Login(app, "Lukas Brandt", "5678");
                Assert.DoesNotContain("AddIncident", app.Tap("Tickets"));
                Assert.Contains("V-2024/003", Rows(app.Screen));
                Assert.DoesNotContain("V-2024/001", Rows(app.Screen));
                OpenIncident(app, "V-2024/003");
                Assert.Contains("label: CIncidentDetails", app.Screen);
                foreach (var action in new[] { "CIncidentDetails | ShowText", "CIncidentChangeDeliveryAddress", "CIncidentDefaultAddress", "DeleteText" })
                    Assert.DoesNotContain(action, app.Screen);
                home = app.Home;
            }
            using (var app = new AppProcess(home))
            {
                // Jonas Weber has all: a synced incident offers the follow-up, not the delete
                Login(app, "Jonas Weber", "1234");
                OpenIncident(app, "V-2024/001");
                Assert.Contains("CIncidentDetails | ShowText | Schlüssel beim Nachbarn", app.Screen);
                Assert.Contains("CIncidentChangeDeliveryAddress", app.Screen);
                Assert.DoesNotContain("DeleteText", app.Screen);
                // attachments and photos need the annex licence, which the server never grants
                Assert.DoesNotContain("CIncidentAnnex", app.Screen);
                Assert.DoesNotContain("Fotos", app.Screen);
                app.Tap("CIncidentDefaultAddress");
                Assert.Contains("label: Maximilian Mustermann", app.Screen);
                app.Type("editor", "Folgeauftrag Keller");
                app.Tap("Speichern");
                app.Send("1");
                app.Send("back");
                var rows = Rows(app.Tap("Show_all_cincidents"));
                Assert.Contains("TELRIRIX-Mobil | Herr Maximilian Mustermann | Hauptstraße 12c | DE 83435 Bad Reichenhall | Folgeauftrag Keller", rows);
                Assert.Contains("V-2024/001", rows);
            }
        }
    }
}
