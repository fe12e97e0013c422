// Jobs 21-24: customer list and search, new customer or prospect, addresses and contacts of a
// customer, customer history. Run in the app's demo mode (its demo data has customers).
using System.Linq;
using Xunit;

namespace DorveRio.Tests
{
    public class CustomerTests
    {
        /// <summary>
        /// Logs in to the demo and opens the customers tab, filtered by search text when given.
        /// </summary>
        static AppProcess OpenCustomers(string search = null)
        {
            var app = new AppProcess();
            app.LoginDemo();
            app.Tap("tab: Kunden");
            if (search != null)
            {
                app.Tap("toolbar: Suche");
                app.Type("search \"Suche\"", search);
            }
            return app;
        }

        /// <summary>
        /// Taps the "new" button of the frame whose header holds header (address or contact).
        /// </summary>
        static string TapNew(AppProcess app, string header) => app.Send("tap " + (app.Number("tap: " + header) + 1));

        [Fact]
        public void ListSearchAndOpenCustomerWithMap()
        {
            using (var app = OpenCustomers())
            {
                Assert.Contains("(CustomerMainListPage)", app.Screen);
                Assert.Contains("Firma Meier GmbH & Co. Kg", app.Screen);
                Assert.Contains("Herrn Maximilian Mustermann", app.Screen);
                app.Tap("toolbar: Suche");
                app.Type("search \"Suche\"", "Müller");
                Assert.Contains("row: Kunde | 52078 | Frau Maria Müller", app.Screen);
                Assert.DoesNotContain("Mustermann", app.Screen);

                app.Tap("Frau Maria Müller");
                Assert.Contains("(CustomerPage)", app.Screen);
                Assert.Contains("label: 52078", app.Screen);
                Assert.Contains("label: Wohnung im 3. Stock / Parkplatz hinter dem Haus", app.Screen);
                Assert.Contains("[Browser] http://maps.google.com/?q=Bahnhofstraße 8, 83451 Piding", app.Tap("tap: Anschrift"));
            }
        }

        [Fact]
        public void NewProspectFromListToolbarAndCompanyFromTile()
        {
            using (var app = OpenCustomers())
            {
                app.Tap("toolbar: AddCustomer");
                Assert.Contains("(AddressSelectDialog)", app.Screen);
                app.Tap("AddressManuallyMessage");
                Assert.Contains("== Hauptanschrift (NewAddressPage)", app.Screen);
                Assert.Contains("tap: Mandant | CALNOTOR GmbH", app.Screen);
                app.Tap("tap: Type");
                app.Tap("label: Person");
                app.Tap("tap: Title");
                app.Tap("label: Frau");
                app.Fill("Vorname", "Anna", "Name", "Berger", "Straße", "Seestr. 1", "Postleitzahl", "83471", "Ort", "Berchtesgaden");
                app.Type("editor", "Stammkundin");
                app.Tap("Hinzufügen");
                app.Tap("tap: Con_ContactType");
                app.Tap("EmailHomeADressContact");
                app.Type("entry", "anna@berger.example");
                app.Tap("toolbar: Speichern");
                Assert.Contains("tap: anna@berger.example", app.Screen);
                app.Tap("toolbar: Speichern");

                Assert.Contains("(CustomerMainListPage)", app.Screen);
                app.Tap("toolbar: Suche");
                app.Type("search \"Suche\"", "Berger");
                Assert.Contains("row: Interessent | TELRIRIX-Mobil | Frau Anna Berger | Seestr. 1 | DE 83471 Berchtesgaden", app.Screen);
                app.Tap("Frau Anna Berger");
                Assert.Contains("label: Stammkundin", app.Screen);
                Assert.Contains("tap: anna@berger.example Berger", app.Screen);

                app.Send("back");
                app.Send("type " + app.Number("search \"Suche\"") + " ");
                app.Tap("tap: Interessent");
                Assert.Contains("Frau Anna Berger", app.Screen);
                Assert.DoesNotContain("Maria Müller", app.Screen);
                app.Tap("tap: Customer_only");
                Assert.Contains("Frau Maria Müller", app.Screen);
                Assert.DoesNotContain("Anna Berger", app.Screen);
                app.Tap("tap: Show_all_cincidents");
                app.Tap("tab: Termine");
                app.Tap("ToolbarNewOtherRecord");
                app.Tap("tap: NewCustomer");
                app.Tap("AddressManuallyMessage");
                app.Fill("Name", "Holzbau Weber", "Straße", "Waldweg 2", "Postleitzahl", "83457", "Ort", "Bayerisch Gmain");
                app.Tap("toolbar: Speichern");
                Assert.Contains("(RecordOverviewPage)", app.Screen);
                app.Send("back");
                app.Tap("tab: Kunden");
                app.Type("search \"Suche\"", "Weber");
                Assert.Contains("row: Interessent | TELRIRIX-Mobil | Holzbau Weber | Waldweg 2 | DE 83457 Bayerisch Gmain", app.Screen);

                // A new customer without records is deleted.
                app.Tap("Holzbau Weber");
                Assert.Contains("TELRIRIX_TELRIRIX_DELETE_MESG", app.Tap("toolbar: TELRIRIX_MENU_DELETE"));
                app.Send("1");
                app.Type("search \"Suche\"", "Weber");
                Assert.Contains("(empty list)", app.Screen);
            }
        }

        [Fact]
        public void EmptyRequiredFieldsGetTheirMessages()
        {
            using (var app = OpenCustomers())
            {
                app.Tap("toolbar: AddCustomer");
                app.Tap("AddressManuallyMessage");
                foreach (var (caption, value) in new[] { ("Name", "Lager"), ("Straße", "Weg 1"), ("Postleitzahl", "12345"), ("Ort", "Ort") })
                {
                    Assert.Contains("NotAcceptFieldValue" + caption, app.Tap("toolbar: Speichern"));
                    app.Send("1");
                    app.Fill(caption, value);
                }
                app.Tap("Hinzufügen");
                Assert.Contains("Msg_Data_Not_Valid", app.Tap("toolbar: Speichern"));
                app.Send("1");
                Assert.Contains("(NewContactPage)", app.Screen);
            }
        }

        [Fact]
        public void AddEditAndRemoveAddressesAndContacts()
        {
            using (var app = OpenCustomers("Müller"))
            {
                app.Tap("Frau Maria Müller");
                TapNew(app, "TELRIRIX_ADRESSE");
                Assert.Contains("== Anschrift (NewAddressPage)", app.Screen);
                app.Tap("tap: Relation");
                app.Tap("Lieferanschrift");
                app.Fill("Name", "Lager Nord", "Straße", "Industriestr. 3", "Postleitzahl", "83435", "Ort", "Bad Reichenhall");
                app.Tap("Hinzufügen");
                app.Tap("tap: Con_ContactType");
                app.Tap("EmailHomeADressContact");
                app.Type("entry", "lager@meier.example");
                app.Tap("toolbar: Speichern");
                // the contact of the unsaved address is edited in memory too
                app.Tap("tap: lager@meier.example");
                app.Type("entry", "lager@meier.example");
                app.Tap("toolbar: Speichern");
                app.Tap("toolbar: Speichern");
                Assert.Contains("tap: Lieferanschrift Lager Nord   Industriestr. 3 83435 Bad Reichenhall", app.Screen);
                Assert.Contains("tap: lager@meier.example Lager Nord", app.Screen);

                TapNew(app, "TELRIRIX_KONTAKT");
                app.Type("entry", "08651 1234");
                app.Tap("toolbar: Speichern");
                Assert.Contains("tap: 08651 1234 Müller", app.Screen);
                app.Tap("tap: lager@meier.example");
                app.Type("entry", "nord@meier.example");
                app.Tap("toolbar: Speichern");
                Assert.Contains("tap: nord@meier.example Lager Nord", app.Screen);
                Assert.DoesNotContain("lager@meier.example", app.Screen);

                app.Tap("Lieferanschrift Lager Nord");
                Assert.Contains("tap: Relation | Lieferanschrift", app.Screen);
                Assert.Contains("tap: Type | Company", app.Screen);
                app.Tap("toolbar: Entfernen");
                app.Send("1");
                Assert.Contains("(CustomerPage)", app.Screen);
                Assert.DoesNotContain("Lager Nord", app.Screen);
                Assert.DoesNotContain("nord@meier.example", app.Screen);
                Assert.Contains("tap: 08651 1234 Müller", app.Screen);

                // The local customer's main address keeps its person fields when edited.
                app.Tap("tap: Bearbeiten");
                Assert.Contains("== Hauptanschrift (NewAddressPage)", app.Screen);
                Assert.Contains("tap: Type | Person", app.Screen);
                Assert.Contains("tap: Title | Frau", app.Screen);
                app.Fill("Straße", "Bahnhofstraße 10");
                app.Tap("toolbar: Speichern");
                app.Send("back");
                Assert.Contains("row: Kunde | 52078 | Frau Maria Müller | Bahnhofstraße 10 | DE 83451 Piding", app.Screen);
                app.Tap("Frau Maria Müller");
                Assert.Contains("label: TELRIRIX_PERSON_NAME", app.Screen);
                Assert.Contains("tap: Anschrift | TELRIRIX_MENU_AKTION | Frau Maria Müller | Bahnhofstraße 10", app.Screen);

                // A customer with incidents is not deleted.
                Assert.Contains("Der Kunde kann nicht gelöscht werden.\nEs wurden bereits mindenstens\n- ein Vorgang\nfür den Kunden angelegt", app.Tap("toolbar: TELRIRIX_MENU_DELETE"));
                app.Send("1");
                Assert.Contains("(CustomerPage)", app.Screen);
            }
        }

        [Fact]
        public void HistoryListsClosedIncidentsAndOpensThem()
        {
            using (var app = OpenCustomers("Müller"))
            {
                app.Tap("Frau Maria Müller");
                app.Tap("tap: Historie");
                Assert.Contains("(CustomerHistoryPage)", app.Screen);
                Assert.Contains("tap: Vorgänge | V-2015/04/12", app.Screen);
                app.Tap("V-2011/01/01");
                Assert.Contains("(CIncidentPage)", app.Screen);
                Assert.Contains("label: V-2011/01/01", app.Screen);
                Assert.Contains("label: Materialbestellung", app.Screen);
            }
        }
    }
}
