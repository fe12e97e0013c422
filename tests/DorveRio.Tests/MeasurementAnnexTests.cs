using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace DorveRio.Tests
{
    /// <summary>
    /// Jobs 38 (measurement / OSM) and 39 (incident attachments), run in the app's demo mode,
    /// where the licence features CanOsm and CanAnnex are on.
    /// </summary>
    public class MeasurementAnnexTests
    {
        const string Incident = "row: Bestätigt | V-2017/08/03";

        /// <summary>
        /// Answers the open alert with the choice whose text is answer.
        /// </summary>
        static string Answer(AppProcess app, string answer)
        {
            var match = Regex.Match(app.Screen, @"^\s+(\d+)\) " + Regex.Escape(answer) + @"\s*$", RegexOptions.Multiline);
            Assert.True(match.Success, "no choice '" + answer + "':\n" + app.Screen);
            return app.Send(match.Groups[1].Value);
        }

        static string[] Documents(AppProcess app) =>
            Directory.GetFiles(Path.Combine(app.Home, "Documents", "documents")).Where(f => !f.EndsWith("template.html")).ToArray();

        [Fact]
        public void MeasurementFromTileLeavesNoSheetUntilSomethingIsEntered()
        {
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                app.Tap("ToolbarNewOtherRecord");
                Assert.Contains("(OsmListPage)", app.Tap("OsmOrder"));
                app.Tap("Common_New");
                Assert.Contains("(OsmWithoutTimeFlowPage)", app.Tap("row: V-2017/08/03"));
                Assert.Contains("label: (0)", app.Send("back"));
            }
        }

        [Fact]
        public void MeasurementFromTileListsAndBooksItsPositions()
        {
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                app.Tap("ToolbarNewOtherRecord");
                app.Tap("OsmOrder");
                app.Tap("Common_New");
                app.Tap("row: V-2017/08/03");
                app.Tap("tap: Hinzufügen");
                app.Tap("row: 1.1.001");
                app.Tap("MeasPosFormLdTitle");
                app.Tap("row: Keller");
                app.Send("type 6 5");
                Assert.Contains("label: (1)", app.Send("back"));
                app.Tap("Übernehmen & Buchen");
                Assert.Contains("(SignaturePadProvider)", Answer(app, "Ja"));
            }
        }

        /// <summary>
        /// Taps the first item holding text below the item holding header.
        /// </summary>
        static string TapAfter(AppProcess app, string header, string text)
        {
            var lines = app.Screen.Split('\n').ToList();
            var line = lines.Skip(lines.FindIndex(l => l.Contains(header))).First(l => l.StartsWith("[") && l.Contains(text));
            return app.Send("tap " + Regex.Match(line, @"^\[(\d+)\]").Groups[1].Value);
        }

        [Fact]
        public void MeasurementIsEnteredPerRoomBookedWithoutSignatureAndCorrected()
        {
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                app.Tap("tab: Tickets");
                app.Tap(Incident);
                Assert.Contains("(OsmWithoutTimeFlowPage)", TapAfter(app, "CIncidentOsmList", "Common_New"));
                Assert.Contains("(OsmRecordPosListPage)", app.Tap("tap: Hinzufügen"));
                app.Tap("row: 1.1.001");
                app.Tap("MeasPosFormLdTitle");
                app.Tap("ToAdd");
                app.Type("entry", "Bad");
                Assert.Contains("(OsmPosQuantityInputDialog)", app.Tap("button: Ok"));
                Assert.Contains("Die Mengen darf nicht 0 sein!", app.Send("type 6 0"));
                app.Send("1");
                Assert.Contains("tap: 7.5 Stk. - Bad", app.Send("type 8 2*3+1.5"));

                // a room added on the room page is offered for the next position
                Assert.Contains("(NewOsmRoomPage)", app.Tap("toolbar: Hinzufügen"));
                app.Tap("tap: New");
                app.Type("entry", "Flur");
                Assert.Contains("label: (7)", app.Tap("button: Ok"));
                Assert.Contains("row: Flur", app.Screen);
                Assert.Contains("entry \"\": Flur", app.Tap("row: Flur"));
                Assert.Contains("label: (7)", app.Tap("button: Ok"));
                Assert.Contains("row: Flur", app.Screen);
                app.Send("back");
                app.Tap("row: 1.1.002");
                app.Tap("MeasPosFormLdTitle");
                Assert.Contains("(OsmPosQuantityInputDialog)", app.Tap("row: Flur"));
                Assert.Contains("tap: 2 Stk. - Flur", app.Send("type 6 2"));

                // back on the sheet, its positions are listed
                Assert.Contains("label: (2)", app.Send("back"));
                app.Tap("control_edit_color.png");
                app.Tap("OsmPosCalcFormula");
                Assert.Contains("Die eingegebene Menge ist Fehlerhaft.", app.Type("entry", "3*x"));
                app.Send("1");
                app.Tap("OsmPosCalcFormula");
                Assert.Contains("tap: OsmPosCalcFormula | 2 * 4", app.Type("entry", "2*4"));
                Assert.Contains("label: 8 (tap)", app.Tap("SaveText"));

                app.Tap("Übernehmen & Buchen");
                Assert.Contains("(SignaturePadProvider)", Answer(app, "Ja"));
                Assert.Contains("SignaturePadEmpty", app.Tap("ButtonApply"));
                app.Send("1");
                app.Tap("ButtonNoSignature");
                app.Tap("row: Keine Unterschrift da Kunde nicht im Hause");
                app.Tap("tab: Tickets");
                app.Tap(Incident);
                var sheet = app.Tap("SettlementDone");
                Assert.DoesNotContain("Übernehmen & Buchen", sheet);
                app.Tap("toolbar: Correction");
                Assert.Contains("toolbar: Übernehmen & Buchen", Answer(app, "Ja"));
                app.Tap("toolbar: Löschen");
                Assert.Contains("(CIncidentPage)", Answer(app, "Ja"));
                Assert.DoesNotContain("SettlementDone", app.Screen);
                Assert.Empty(AppProcess.Rows(app.Home, "osm"));
            }
        }

        /// <summary>
        /// Opens a new sheet on the incident and enters quantity for position 1.1.001 in the
        /// Keller; returns the position's page.
        /// </summary>
        static string NewSheetInKeller(AppProcess app, string quantity)
        {
            app.Tap("tab: Tickets");
            app.Tap(Incident);
            TapAfter(app, "CIncidentOsmList", "Common_New");
            app.Tap("tap: Hinzufügen");
            app.Tap("row: 1.1.001");
            app.Tap("MeasPosFormLdTitle");
            app.Tap("row: Keller");
            return app.Send("type 6 " + quantity);
        }

        [Fact]
        public void MeasurementIsBookedWithADrawnCustomerSignature()
        {
            string home;
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                Assert.Contains("tap: 5 Stk. - Keller", NewSheetInKeller(app, "5"));
                app.Send("back");
                app.Tap("Übernehmen & Buchen");
                Assert.Contains("(SignaturePadProvider)", Answer(app, "Ja"));
                app.Tap("signature pad");
                app.Tap("ButtonApply");
                app.Tap("tab: Tickets");
                app.Tap(Incident);
                var sheet = app.Tap("SettlementDone");
                Assert.DoesNotContain("Übernehmen & Buchen", sheet);
                Assert.Contains("toolbar: Correction", sheet);
                Assert.Matches("\"signature_customer\":true,\"signature_customer_image\":\"\\w", File.ReadAllText(AppProcess.RealmFile(app.Home)));
                home = app.Home;
            }
            // a later sheet, after a restart, totals its own rows only
            using (var app = new AppProcess(home))
            {
                app.Tap("SetupAssistant_Demo");
                app.Tap("PIN_LOGIN");
                Assert.Matches(@"tap: 3 Stk\. - Keller\n\[\d+\] label: 3 Stk\.\n", NewSheetInKeller(app, "3"));
            }
        }

        [Fact]
        public void MeasurementPositionIsAddedFromWorkReport()
        {
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                app.Tap("tab: Tickets");
                app.Tap(Incident);
                Assert.Contains("(CIncidentBookingDetailPage)", TapAfter(app, "CIncidentTimeFlowList", "Common_New"));
                Assert.Contains("(OsmRecordPosListPage)", TapAfter(app, "AM_OSMPosition", "Hinzufügen"));
                app.Tap("row: 1.1.001");
                app.Tap("MeasPosFormLdTitle");
                app.Tap("row: Keller");
                Assert.Contains("tap: 5 Stk. - Keller", app.Send("type 6 5"));
                var report = app.Send("back");
                Assert.Contains("(CIncidentBookingDetailPage)", report);
                Assert.Contains("label: 5 (tap)", report);
            }
        }

        [Fact]
        public void AttachmentsFromCameraGalleryAndPdfAreStoredOpenedAndDeleted()
        {
            using (var app = new AppProcess())
            {
                File.WriteAllBytes(Path.Combine(app.Home, "t.png"), Convert.FromBase64String(
                    "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg=="));
                File.WriteAllText(Path.Combine(app.Home, "t.pdf"), "%PDF-1.1\n%%EOF\n");
                app.LoginDemo();
                app.Tap("tab: Tickets");
                app.Tap(Incident);
                Assert.Contains("(AnnexListPage)", app.Tap("CIncidentAnnex"));

                // camera: the photo is renamed before it is stored
                app.Tap("GoTo_CameraPage");
                Assert.Contains("Von-V-2017_08_03-1.jpg", app.Send(Path.Combine(app.Home, "t.png")));
                Assert.Contains("row: Kellerfoto.jpg", app.Send("Kellerfoto"));
                Assert.Single(Documents(app));
                Assert.Contains("(PhotoCarouselViewPage)", app.Tap("row: Kellerfoto.jpg"));
                app.Tap("Löschen");
                Assert.Contains("(PhotoCarouselViewPage)", Answer(app, "Nein"));
                Assert.Single(Documents(app));
                app.Tap("Löschen");
                Assert.DoesNotContain("Kellerfoto", Answer(app, "Ja"));
                Assert.Empty(Documents(app));

                // gallery and PDF
                app.Send("tap 2");
                Assert.Contains("row: Von-V-2017_08_03-1.png", app.Send(Path.Combine(app.Home, "t.png")));
                app.Send("tap 3");
                Assert.Contains("application/pdf", app.Screen);
                Assert.Contains("row: V-2017_08_03_t-2.pdf", app.Send(Path.Combine(app.Home, "t.pdf")));
                Assert.Equal(2, Documents(app).Length);
                app.Tap("_t-2.pdf");
                Assert.Contains("(application/pdf)", Answer(app, "Nein"));
                app.Tap("_t-2.pdf");
                Answer(app, "Ja");
                Assert.Single(Documents(app));
            }
        }
    }
}
