using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace DorveRio.Tests
{
    /// <summary>
    /// Jobs 35-37 (supplier order, stock withdrawal on an incident, stocktake), run in the app's
    /// demo mode, where the licence features they need are on.
    /// </summary>
    public class StockOrderTests
    {
        const string Incident = "V-2017/08/03";

        /// <summary>
        /// Demo login, then the tile page from the appointments tab's "other record" toolbar.
        /// </summary>
        static AppProcess StartOnTiles()
        {
            var app = new AppProcess();
            app.LoginDemo();
            Assert.Contains("(RecordOverviewPage)", app.Tap("ToolbarNewOtherRecord"));
            return app;
        }

        /// <summary>
        /// Opens the demo incident from the tickets tab (left by "back" from the tile page).
        /// </summary>
        static string OpenIncident(AppProcess app)
        {
            app.Send("back");
            app.Tap("tab: Tickets");
            return app.Tap("row: Bestätigt | " + Incident);
        }

        /// <summary>
        /// Taps the first item holding text that follows the item holding header (the incident
        /// page has one "Common_New" per list).
        /// </summary>
        static string TapAfter(AppProcess app, string header, string text) => app.Send("tap " + NumberAfter(app, header, text));

        static string NumberAfter(AppProcess app, string header, string text)
        {
            var lines = app.Screen.Split('\n').Where(l => l.StartsWith("[")).ToList();
            int start = lines.FindIndex(l => l.Contains(header));
            var line = lines.Skip(start + 1).First(l => l.Contains(text));
            return Regex.Match(line, @"^\[(\d+)\]").Groups[1].Value;
        }

        [Fact]
        public void WithoutLicenceFeaturesTheStocktakeTileDoesNothingAndTheOrderTilesAreHidden()
        {
            string home;
            using (var app = new AppProcess())
            {
                app.Register();
                home = app.Home;
            }
            using (var app = new AppProcess(home))
            {
                app.Tap("Benutzername");
                app.Tap("row: Jonas Weber");
                // the PIN entry logs in when it is completed
                Assert.Contains("(AppointmentMainListPage)", app.Type("Pin", "1234"));
                var tiles = app.Tap("ToolbarNewOtherRecord");
                Assert.Contains("tap: StockTake", tiles);
                Assert.DoesNotContain("SOrder_Managment", tiles);
                Assert.DoesNotContain("Stocktake_new", tiles);
                Assert.Contains("(RecordOverviewPage)", app.Tap("StockTake"));
            }
        }

        [Fact]
        public void SupplierOrderFromTileTakesMasterFreeAndScannedArticlesThenIsBookedAndCorrected()
        {
            using (var app = StartOnTiles())
            {
                Assert.Contains("row: L-001", app.Tap("SOrder_Managment"));
                app.Tap("row: L-001");
                Assert.Contains("(SOrderPage)", app.Tap("row: " + Incident));

                // booking an empty order gives the page's own message
                Assert.Contains("OrderPage_Error_NoItemSelected", app.Tap("toolbar: Speichern"));
                app.Send("1");

                // master data: all articles of the incident's catalogs, a quantity of 0 is refused
                app.Tap("Hinzufügen");
                Assert.Contains("(SelectListPage`1)", app.Tap("Artikelstammdaten"));
                Assert.Contains("row: 55703426", app.Tap("Overview"));
                app.Tap("row: 55703426");
                Assert.Contains("INVALID_QUANTITY", app.Type("entry", "0"));
                app.Send("1");
                app.Type("entry", "2");
                Assert.Contains("2 Stk. 55703426", app.Tap("toolbar: SecSave"));

                // free entry: text and unit are required
                app.Tap("Hinzufügen");
                Assert.Contains("(FreeArticlePage`1)", app.Tap("Indiv. Artikelposition"));
                Assert.Contains("MsgMissingValue: Beschreibung", app.Tap("toolbar: Speichern"));
                app.Send("1");
                app.Type("editor", "Sonderkabel");
                app.Send("type " + NumberAfter(app, "label: Menge", "entry") + " 3");
                Assert.Contains("MsgMissingValue: ME", app.Tap("toolbar: Speichern"));
                app.Send("1");
                app.Tap("ME |");
                app.Tap("row: m");
                Assert.Contains("3 m Sonderkabel", app.Tap("toolbar: Speichern"));

                // scan by EAN, then a second scan of the same article adds to its line
                Assert.Contains("[Prompt] Scanner", app.Tap("Scannen"));
                app.Send("72");
                app.Type("entry", "4");
                app.Tap("Scannen");
                app.Send("72");
                Assert.Contains("5 Stk. QIL110R10", app.Type("entry", "1"));

                // book, then correct it from the incident page's order list
                Assert.Contains("OrderPage_Destroy_ConfirmCloseOrder", app.Tap("toolbar: Speichern"));
                Assert.Contains("(RecordOverviewPage)", app.Send("1"));
                var incident = OpenIncident(app);
                Assert.Contains("1 - Meier GmbH & Co. Kg | SettlementDone", incident);
                var order = app.Tap("1 - Meier GmbH & Co. Kg");
                Assert.DoesNotContain("Hinzufügen", order);
                Assert.Contains("OrderPage_Destroy_ConfirmChangingOrder", app.Tap("toolbar: Speichern"));
                order = app.Send("1");
                Assert.Contains("toolbar: Löschen", order);
                Assert.Contains("Hinzufügen", order);
                Assert.Contains("(3)", order);

                // a new order from the incident page's order list starts with the chosen supplier
                app.Send("back");
                Assert.Contains("row: L-002", TapAfter(app, "CIncidentOrderList", "Common_New"));
                var second = app.Tap("row: L-002");
                Assert.Contains("OrderPage_TELRIRIXSelectList_Supplier | CALNOTOR GmbH", second);
                Assert.Contains("(0)", second);
            }
        }

        [Fact]
        public void StockWithdrawalFromIncidentTakesStockPhotoAndScannedArticlesThenIsBookedAndCorrected()
        {
            var photo = Path.Combine(AppProcess.NewHome(), "article.png");
            File.WriteAllBytes(photo, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC"));
            using (var app = StartOnTiles())
            {
                OpenIncident(app);
                var stocks = TapAfter(app, "CIncidentBookingList", "Common_New");
                Assert.Contains("row: Fahrzeug", stocks);
                Assert.Contains("(ArticleBookingPage)", app.Tap("row: Hauptlager"));

                // booking nothing gives the page's own message
                Assert.Contains("GoodsMovement_InsertItems", app.Tap("toolbar: MessageBox_Title_Book"));
                app.Send("1");

                // stock positions of the chosen stock
                app.Tap("MessageBox_Title_Add");
                var positions = app.Tap("Lagerartikel");
                Assert.Contains("row: QIL110R10", positions);
                Assert.Contains("row: 8554505", positions);
                app.Tap("row: QIL110R10");
                app.Type("entry", "4");
                Assert.Contains("4 Stk. QIL110R10", app.Tap("toolbar: SecSave"));

                // an article photo (Plugin.Media asks for the file) with its quantity
                app.Tap("MessageBox_Title_Add");
                app.Tap("Artikelbild");
                Assert.Contains("[Prompt] Camera", app.Tap("toolbar: Kamera"));
                Assert.Contains("(QuantityInputDialog)", app.Send(photo));
                app.Type("entry", "1");
                Assert.Contains("Das Bild wird im Programm angezeigt", app.Send("back"));

                // a scan: unknown codes are reported, known ones ask the quantity
                app.Tap("Scannen");
                Assert.Contains("NoArticleFound", app.Send("XYZ"));
                app.Send("1");
                app.Tap("Scannen");
                app.Send("8554505");
                var booking = app.Type("entry", "2");
                Assert.Contains("2 Stk. 8554505", booking);
                Assert.Contains("(3)", booking);

                // book, then correct it from the incident page's booking list
                Assert.Contains("Incidents_BookLines", app.Tap("toolbar: MessageBox_Title_Book"));
                var incident = app.Send("1");
                Assert.Contains("1 - Hauptlager | SettlementDone", incident);
                Assert.DoesNotContain("MessageBox_Title_Add", app.Tap("1 - Hauptlager"));
                Assert.Contains("Incidents_CorrectBookingLines", app.Tap("toolbar: MessageBox_Title_Book"));
                booking = app.Send("1");
                Assert.Contains("toolbar: Löschen", booking);
                Assert.Contains("MessageBox_Title_Add", booking);

                // the tile reaches the same open booking: company, stock, incident
                app.Send("back");
                app.Send("back");
                app.Send("back");
                app.Tap("tab: Termine");
                app.Tap("ToolbarNewOtherRecord");
                app.Tap("Stocktake_new");
                app.Tap("row: Hauptlager");
                booking = app.Tap("row: " + Incident);
                Assert.Contains("(ArticleBookingPage)", booking);
                Assert.Contains("4 Stk. QIL110R10", booking);
            }
        }

        [Fact]
        public void ScannedCountShowsAtOnceAmongTheRecordedPositions()
        {
            using (var app = StartOnTiles())
            {
                app.Tap("StockTake");
                app.Tap("Common_New");
                app.Tap("row: Hauptlager");
                Assert.Contains("(empty list)", app.Tap("Erfasste Positionen"));
                app.Tap("toolbar: ScanBarcode");
                app.Send("8554505");
                Assert.Contains("| 12 | NYIF-J", app.Type("entry", "12"));
                app.Tap("toolbar: ScanBarcode");
                app.Send("8554505");
                Assert.Contains("| 5 | NYIF-J", app.Type("entry", "5"));
            }
        }

        [Fact]
        public void BookedOrderAndWithdrawalOpenWithTheirPositionsFromTheOpenRecords()
        {
            using (var app = StartOnTiles())
            {
                app.Tap("SOrder_Managment");
                app.Tap("row: L-001");
                app.Tap("row: " + Incident);
                app.Tap("Hinzufügen");
                app.Tap("Artikelstammdaten");
                app.Tap("Overview");
                app.Tap("row: 55703426");
                app.Type("entry", "2");
                app.Tap("toolbar: SecSave");
                app.Tap("toolbar: Speichern");
                app.Send("1");
                app.Tap("Stocktake_new");
                app.Tap("row: Hauptlager");
                app.Tap("row: " + Incident);
                app.Tap("MessageBox_Title_Add");
                app.Tap("Lagerartikel");
                app.Tap("row: QIL110R10");
                app.Type("entry", "4");
                app.Tap("toolbar: SecSave");
                app.Tap("toolbar: MessageBox_Title_Book");
                app.Send("1");
                app.Send("back");
                app.Tap("menu: open");
                app.Tap("OpenRecordPage_PageTitle");
                Assert.Contains("2 Stk. 55703426", TapAfter(app, "tap: Orders", "Mustermann"));
                app.Send("back");
                Assert.Contains("4 Stk. QIL110R10", TapAfter(app, "tap: ArticleBooking", "Mustermann"));
            }
        }

        [Fact]
        public void StocktakeIsCountedByHandAndScanThenExecutedAnnulledAndDeleted()
        {
            using (var app = StartOnTiles())
            {
                Assert.Contains("(StocktakeListPage)", app.Tap("StockTake"));
                app.Tap("Common_New");
                var page = app.Tap("row: Hauptlager");
                Assert.Contains("(StocktakePage)", page);
                Assert.Contains("row: QIL110R10", page);
                Assert.Contains("row: 8554505", page);

                // a position by hand: negative refused, 0 asks, a count is kept
                app.Tap("row: QIL110R10");
                app.Type("entry", "-1");
                Assert.Contains("quantity_negative", app.Tap("toolbar: Speichern"));
                app.Send("1");
                app.Type("entry", "0");
                Assert.Contains("quantity_zero", app.Tap("toolbar: Speichern"));
                app.Send("2");
                app.Type("entry", "7");
                page = app.Tap("toolbar: Speichern");
                Assert.DoesNotContain("row: QIL110R10", page);

                // scan: a stock article asks the count, an article not in the stock is added
                app.Tap("toolbar: ScanBarcode");
                app.Send("8554505");
                app.Type("entry", "12");
                app.Tap("toolbar: ScanBarcode");
                Assert.Contains("CanYouSaveThePos", app.Send("4002515771266"));
                app.Send("1");
                app.Type("entry", "3");
                app.Tap("toolbar: Speichern");

                // the recorded positions, and a search among them
                page = app.Tap("Erfasste Positionen");
                Assert.Contains("| 7 | Installationsleitung", page);
                Assert.Contains("| 12 | NYIF-J", page);
                page = app.Type("search", "Miele");
                Assert.Contains("| 3 | Miele", page);
                Assert.Equal(1, Regex.Matches(page, @"row: ").Count);

                // note and execute
                app.Tap("Notiz");
                app.Type("editor", "Regal 3 leer");
                app.Tap("button: Ok");
                Assert.Contains("AreYouSureConfirmStockCount", app.Tap("toolbar: ExecuteStocktaking"));
                var list = app.Send("1");
                Assert.Contains("(Hauptlager) | stocktakeListPage_isClosedState", list);

                // reopened: annul, and no line is seeded twice
                Assert.DoesNotContain("row: ", app.Tap("(Hauptlager)"));
                Assert.Equal(3, Regex.Matches(app.Tap("Erfasste Positionen"), @"row: ").Count);
                Assert.Contains("AreYouSureAnnul", app.Tap("toolbar: Annul"));
                page = app.Send("1");
                Assert.Contains("toolbar: ExecuteStocktaking", page);
                app.Tap("Notiz");
                Assert.Contains("Regal 3 leer", app.Screen);
                app.Tap("button: End");

                // delete removes the count
                Assert.Contains("AreYouSureDeleteStocktakeOrder", app.Tap("toolbar: Löschen"));
                Assert.Contains("label: (0)", app.Send("1"));
            }
        }
    }
}
