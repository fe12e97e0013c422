// Jobs 25-31: browsing articles and the work report (A/M) with its text, working time, stopwatch
// and material, run in the app's demo mode (Profi/Enterprise features on, demo data).
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

namespace DorveRio.Tests
{
    public class WorkReportTests
    {
        /// <summary>Demo login, then Tiles, "CIncident_Booking" and the demo incident: its A/M.</summary>
        static AppProcess OpenWorkReport()
        {
            var app = new AppProcess();
            app.LoginDemo();
            Taps(app, "ToolbarNewOtherRecord", "CIncident_Booking", "V-2017/08/03");
            Assert.Contains("(CIncidentBookingDetailPage)", app.Screen);
            return app;
        }

        /// <summary>Number of the first item holding text that comes after the item holding header.</summary>
        static int After(AppProcess app, string header, string text)
        {
            var lines = LastScreen(app).Split('\n').Where(l => l.StartsWith("[")).ToList();
            int start = lines.FindIndex(l => l.Contains(header));
            var line = lines.Skip(start + 1).FirstOrDefault(l => l.Contains(text));
            Assert.True(start >= 0 && line != null, "no '" + text + "' after '" + header + "':\n" + app.Screen);
            return int.Parse(Regex.Match(line, @"^\[(\d+)\]").Groups[1].Value);
        }

        static string LastScreen(AppProcess app) => app.Screen.Substring(System.Math.Max(0, app.Screen.LastIndexOf("\n== ")));

        /// <summary>Presses the (first or last) button whose text is exactly label; the time dialog
        /// shows hours, then minutes, as "10 ".</summary>
        static string Press(AppProcess app, string label, bool first = false)
        {
            var lines = LastScreen(app).Split('\n').Where(l => Regex.IsMatch(l, @"^\[\d+\] button: ") && l.Substring(l.IndexOf("button: ") + 8) == label);
            var line = first ? lines.FirstOrDefault() : lines.LastOrDefault();
            Assert.True(line != null, "no button '" + label + "':\n" + app.Screen);
            return app.Send("tap " + Regex.Match(line, @"^\[(\d+)\]").Groups[1].Value);
        }

        static string Taps(AppProcess app, params string[] texts) => texts.Select(app.Tap).ToList().LastOrDefault() ?? app.Screen;

        static void SetTime(AppProcess app, string field, string hour, string minute)
        {
            app.Tap(field);
            Press(app, hour + " ", true);
            Press(app, minute + " ");
            Press(app, "Los");
        }

        [Fact]
        public void ArticleTabShowsAfterDebugModeAndOpensTheReadOnlyArticle()
        {
            using (var app = new AppProcess())
            {
                Assert.DoesNotContain("tab: Artikel", app.LoginDemo());
                Taps(app, "menu: open", "MainMenuPage_UserSettingsButton", "OtherSettings", "Setting_DebugMode", "Aktiviert");
                Assert.Contains("Setting_DebugMode | Money_Hint_Select | Aktiviert", app.Screen);
                app.Send("back"); app.Send("back");
                Assert.Contains("Miele TWE 620", Taps(app, "menu: open", "Ausloggen", "PIN_LOGIN", "tab: Artikel"));
                Assert.Contains("tap: Meier GmbH", Taps(app, "Katalog", "row:"));
                Assert.DoesNotContain("Miele TWE 620", app.Tap("Favorites_Module"));
                Assert.Contains("(ArticlePage)", app.Tap("QIL110R10"));
                Assert.Contains("Langtext - Installationsleitung NYM-J 1x10 qmm 10m", app.Screen);
                Assert.DoesNotContain("entry", app.Screen);
            }
        }

        [Fact]
        public void WorkReportTextIsWrittenWithTemplatePickers()
        {
            using (var app = OpenWorkReport())
            {
                Assert.Contains("(EditorPage`1)", app.Send("tap " + After(app, "AM_Text", "Bearbeiten")));
                Assert.Contains("row: Demontage", app.Tap("CIncident_TextTemplate"));
                Assert.DoesNotContain("Küche", app.Screen);
                Assert.Contains("row: Wohnzimmer", Taps(app, "Montage Kabel", "CIncident_RoomTemplate"));
                Assert.DoesNotContain("Demontage", app.Screen);
                Taps(app, "Küche", "CIncident_Text");
                Assert.Contains("editor \"\": Montage Kabel Küche Materialbestellung für Umbau", app.Screen);
                app.Tap("Speichern");
                Assert.DoesNotContain("Wartung/Messwerte", app.Screen);
                Assert.Contains("tap: Montage Kabel Küche Materialbestellung für Umbau", app.Screen);
            }
        }

        [Fact]
        public void WorkReportOfANewIncidentIsResumedFromOpenRecords()
        {
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                Taps(app, "ToolbarNewOtherRecord", "NewEntry_Btn", "Maximilian Mustermann");
                app.Type("editor", "Lampe tauschen");
                app.Tap("Common_New");
                app.Send("tap " + After(app, "AM_Text", "Bearbeiten"));
                Assert.Contains("tap: Lampe tauschen", Taps(app, "CIncident_Text", "toolbar: Speichern"));
                Assert.Contains("(NewIncidentPage)", app.Send("back"));
                Assert.Contains("tap: A/M-1", app.Screen);
                app.Send("back"); app.Send("back");
                Taps(app, "menu: open", "OpenRecordPage_PageTitle", "Maximilian Mustermann");
                Assert.Contains("(CIncidentBookingDetailPage)", app.Screen);
                Assert.Contains("tap: Lampe tauschen", app.Screen);
            }
        }

        [Fact]
        public void WorkingTimeIsRecordedWithOvertimeAndTagAndCopiedToAnotherEmployee()
        {
            using (var app = OpenWorkReport())
            {
                app.Send("tap " + After(app, "AM_Position", "Hinzufügen"));
                Taps(app, "Stundenart", "Verwaltung");
                SetTime(app, "Beginn Uhrzeit", "07", "00");
                SetTime(app, "Ende Uhrzeit", "09", "30");
                Assert.Contains("Dauer | 02:30", app.Screen);
                Taps(app, "EmployeeOvertimeType", "Überstunden", "CustomerOvertimeType", "Zuschlag 25%");
                app.Send("tap " + After(app, "Service_Tag", "Hinzufügen"));
                Assert.Contains("(TimeFlowPosCopy)", Taps(app, "AP Montage Schalter", "SecSave", "Kopieren", "Jonas Weber", "SecSave"));
                Press(app, "Speichern");
                Assert.Contains("tap: Jonas Weber", app.Screen);
                app.Tap("toolbar: Speichern");
                Assert.Contains("Jonas Weber (AM_Duration: 02:30) Verwaltung", app.Screen);
                Assert.Contains("Lukas Brandt (AM_Duration: 02:30) Verwaltung", app.Screen);
                app.Send("tap " + After(app, "Lukas Brandt", "control_edit_color.png"));
                Assert.Contains("EmployeeOvertimeType | Überstunden", app.Screen);
                Assert.Contains("CustomerOvertimeType | Zuschlag 25%", app.Screen);
                Assert.Contains("214 AP Montage Schalter", app.Screen);
            }
        }

        [Fact]
        public void WorkingTimeNeedsTimeTypeAndDurationAndRefusesOverlaps()
        {
            using (var app = OpenWorkReport())
            {
                app.Send("tap " + After(app, "AM_Position", "Hinzufügen"));
                Assert.Contains("Missing_Time_Type", app.Tap("toolbar: Speichern"));
                app.Send("1");
                Taps(app, "Stundenart", "Verwaltung");
                SetTime(app, "Beginn Uhrzeit", "08", "00");
                SetTime(app, "Ende Uhrzeit", "08", "00");
                Assert.Contains("Error_MissingDurationInfo", app.Tap("toolbar: Speichern"));
                app.Send("1");
                SetTime(app, "Ende Uhrzeit", "10", "00");
                app.Tap("toolbar: Speichern");
                Assert.Contains("Lukas Brandt (AM_Duration: 02:00) Verwaltung", app.Screen);
                app.Send("tap " + After(app, "AM_Position", "Hinzufügen"));
                Taps(app, "Stundenart", "Verwaltung");
                SetTime(app, "Beginn Uhrzeit", "09", "00");
                SetTime(app, "Ende Uhrzeit", "11", "00");
                Assert.Contains("(V-2017/08/03)", app.Tap("toolbar: Speichern"));
                Assert.Contains("08:00 - 10:00", app.Screen);
                app.Send("1");
                Assert.Contains("(TimeFlowIncidentPage)", app.Screen);
            }
        }

        /// <summary>Copy of the registered device, user 1 logged in.</summary>
        static AppProcess LoginRegistered()
        {
            var app = new AppProcess(AppProcess.CopyOfRegistered());
            app.Type("entry \"Pin\"", "1234");
            return app;
        }

        static void NewPosition(AppProcess app)
        {
            app.Send("tap " + After(app, "AM_Position", "Hinzufügen"));
            Taps(app, "Stundenart", "Kundendienst");
        }

        [Fact]
        public void DayHoursOverlapAndRemovalFollowTheAnswerOnARegisteredDevice()
        {
            using (var app = LoginRegistered())
            {
                Taps(app, "menu: open", "MainMenuPage_UserSettingsButton", "OtherSettings", "Setting_TimeFlowOverlapMode", "Aktiviert");
                app.Send("back"); app.Send("back");
                Taps(app, "ToolbarNewOtherRecord", "CIncident_Booking", "V-2024/001");
                // 10 hours as a duration pass the day's regular hours: "Abbrechen" keeps the page, "Ja" books.
                NewPosition(app);
                SetTime(app, "Dauer", "10", "00");
                app.Send("Ja");
                Assert.Contains("Regelstunden", app.Tap("toolbar: Speichern"));
                Assert.Contains("(TimeFlowIncidentPage)", app.Send("Abbrechen"));
                app.Tap("toolbar: Speichern");
                Assert.Contains("Jonas Weber (AM_Duration: 10:00)", app.Send("Ja"));
                // 07:00 to 17:00 passes them too (the day's sum leaves duration-only bookings out).
                NewPosition(app);
                SetTime(app, "Beginn Uhrzeit", "07", "00");
                SetTime(app, "Ende Uhrzeit", "17", "00");
                Assert.Contains("Regelstunden", app.Tap("toolbar: Speichern"));
                Assert.Contains("label: 07:00 (tap)", app.Send("Ja"));
                // 16:00 to 18:00 overlaps it: "Ja" saves anyway, past the day's hours again.
                NewPosition(app);
                SetTime(app, "Beginn Uhrzeit", "16", "00");
                SetTime(app, "Ende Uhrzeit", "18", "00");
                Assert.Contains("Wollen Sie trotzdem speichern?", app.Tap("toolbar: Speichern"));
                Assert.Contains("Regelstunden", app.Send("Ja"));
                Assert.Contains("label: (3)", app.Send("Ja"));
                // Removing it: "Abbrechen" keeps it, "Ja" removes it.
                app.Tap("16:00 (tap)");
                app.Tap("toolbar: Entfernen");
                Assert.Contains("label: (3)", app.Send("Abbrechen"));
                app.Tap("16:00 (tap)");
                app.Tap("toolbar: Entfernen");
                Assert.Contains("label: (2)", app.Send("Ja"));
                Assert.DoesNotContain("16:00 (tap)", app.Screen);
            }
        }

        [Fact]
        public void CopyKeepsItsOwnOvertimeMarksAndReachesTheServerWithTheIncident()
        {
            using (var app = LoginRegistered())
            {
                Taps(app, "ToolbarNewOtherRecord", "CIncident_Booking", "V-2024/001");
                NewPosition(app);
                SetTime(app, "Beginn Uhrzeit", "07", "00");
                SetTime(app, "Ende Uhrzeit", "09", "00");
                Taps(app, "EmployeeOvertimeType", "Überstunden", "CustomerOvertimeType", "Zuschlag 25%");
                Taps(app, "Kopieren", "Lukas Brandt", "SecSave", "Mitarbeiter_mit_Überstunden_markieren");
                Press(app, "Speichern");
                // No regular hours on a weekend: the day's hours are passed.
                if (app.Tap("toolbar: Speichern").Contains("Regelstunden"))
                    app.Send("Ja");
                app.Tap("Lukas Brandt (AM_Duration");
                Assert.Contains("CustomerOvertimeType | Zuschlag 25%", app.Screen);
                Assert.DoesNotContain("EmployeeOvertimeType | ", app.Screen);
                app.Send("back");
                Taps(app, "AM_Finalize", "Signatur");
                app.Send("Ja");
                Taps(app, "signature pad", "ButtonApply", "signature pad", "ButtonApply");
                Taps(app, "menu: open", "MainMenuPage_SyncButton");
                Assert.Contains("Mobile_Syncing_SynchronizeDataCorrectly_End_Title153", app.Tap("Mobile_SyncPage_Sync38"));
                // Both positions got server ids and carry the incident.
                var rows = AppProcess.Rows(app.Home, "time_flow_pos");
                Assert.Equal(2, rows.Length);
                Assert.All(rows, r => Assert.True(r.GetProperty("id").GetInt64() > 0 && r.GetProperty("c_incident_id").ValueKind == JsonValueKind.Object));
            }
        }

        static AppProcess OpenIncident()
        {
            var app = new AppProcess();
            app.LoginDemo();
            Taps(app, "tab: Tickets", "V-2017/08/03");
            Assert.Contains("(CIncidentPage)", app.Screen);
            return app;
        }

        static string Refresh(AppProcess app) { System.Threading.Thread.Sleep(1500); return app.Send("show"); }

        [Fact]
        public void StopwatchRecordsWorkAndPauseAndOpensTheWorkReport()
        {
            using (var app = OpenIncident())
            {
                Taps(app, "control_stopwatch_start.png", "Regiearbeit (Allgemein)");
                Assert.Contains("button: control_stopwatch_pause.png", Refresh(app));
                Assert.Contains("ArticleWorkTag:  | AP Montage Schalter", Taps(app, "ArticleWorkTag", "AP Montage Schalter"));
                app.Tap("control_stopwatch_pause.png");
                Assert.Contains("button: Pause", Refresh(app));
                Taps(app, "control_stopwatch_stop.png", "Speichern");
                Assert.Contains("Lukas Brandt (AM_Duration: 00:00) Regiearbeit (Allgemein)", app.Screen);
                Assert.Contains("Lukas Brandt (AM_Duration: 00:00) Pause", app.Screen);
                // A running stopwatch keeps the A/M from being finalized.
                app.Send("back");
                Taps(app, "control_stopwatch_start.png", "Verwaltung");
                app.Send("tap " + After(app, "CIncidentTimeFlowList", "Common_New"));
                Assert.Contains("Der A/M kann nicht abgeschlossen werden", app.Tap("AM_Finalize"));
                app.Send("1");
            }
        }

        [Fact]
        public void MaterialFromMasterArticlesScanAndFreePosition()
        {
            using (var app = OpenWorkReport())
            {
                app.Send("tap " + After(app, "AM_Artikel", "Hinzufügen"));
                Assert.Contains("tap: Mobil Lagerantnahme", app.Screen);
                Assert.Contains("QIL110R10", app.Tap("Artikelstammdaten"));
                Taps(app, "Overview", "Miele TWE 620");
                app.Type("entry", "2");
                app.Tap("SecSave");
                Assert.Equal(After(app, "55703426", "2 (tap)"), app.Number("55703426") + 1);
                app.Tap("Scannen");
                app.Send("4002515771266");
                app.Type("entry", "3");
                Assert.Equal(After(app, "55703426", "5 (tap)"), app.Number("55703426") + 1);
                app.Tap("Scannen");
                Assert.Contains("(FreeArticlePage`1)", app.Send("XYZ-99"));
                Assert.Contains("editor \"\": XYZ-99", app.Screen);
                app.Send("type " + After(app, "Menge", "entry") + " 4");
                Taps(app, "ME", "Stk.", "toolbar: Speichern");
                Assert.Contains("label: XYZ-99 (tap)", app.Screen);
                Assert.Equal(After(app, "AM_Artikel", "(2)"), After(app, "AM_Artikel", "Scannen") + 1);
                // A row's quantity dialog removes it.
                app.Send("tap " + After(app, "55703426", "control_edit_color.png"));
                Press(app, "Löschen");
                Assert.DoesNotContain("55703426", app.Send("Ja"));
            }
        }

        [Fact]
        public void MaterialFromStockKeepsTheStockAndChecksQuantities()
        {
            using (var app = OpenWorkReport())
            {
                app.Send("tap " + After(app, "AM_Artikel", "Hinzufügen"));
                Taps(app, "Lagerartikel", "Hauptlager", "NYIFJ5X15");
                Press(app, "Speichern");
                app.Tap("SecSave");
                Assert.Contains("STOCK_ADAPT | Hauptlager", app.Send("tap " + After(app, "8554505", "control_edit_color.png")));
                app.Type("entry", "0");
                Assert.Contains("INVALID_QUANTITY", Press(app, "Speichern"));
                app.Send("1");
                app.Type("entry", "6");
                app.Tap("STOCK_ADAPT");
                app.Send("2");
                Refresh(app);
                Assert.Contains("ARTICLE_NOT_IN_STOCK_LIST", app.Tap("Lager - 1"));
                Assert.Contains("STOCK_ADAPT | Lager - 1", app.Send("1"));
                Press(app, "Speichern");
                app.Send("tap " + After(app, "AM_Artikel", "Hinzufügen"));
                app.Tap("Indiv. Artikelposition");
                app.Send("type " + After(app, "Beschreibung", "editor") + " Kleinmaterial");
                Assert.Contains("MsgAmountNotZero", app.Tap("toolbar: Speichern"));
                app.Send("1");
            }
        }

        [Fact]
        public void ArticleSetsAreAddedAndMergedByNumber()
        {
            using (var app = OpenWorkReport())
            {
                foreach (var quantity in new[] { "2", "3" })
                {
                    app.Send("tap " + After(app, "AM_ArtikelSet", "Hinzufügen"));
                    app.Tap("DT 4312");
                    app.Type("entry", quantity);
                    app.Tap("SecSave");
                }
                Assert.Contains("label: 4312 (tap)", app.Screen);
                Assert.Equal(After(app, "4312 (tap)", "5 (tap)"), app.Number("4312 (tap)") + 1);
                Assert.Equal(After(app, "AM_ArtikelSet", "(1)"), After(app, "AM_ArtikelSet", "Hinzufügen") + 1);
                app.Tap("4312 (tap)");
                Press(app, "Löschen");
                Assert.DoesNotContain("4312 (tap)", app.Send("Ja"));
            }
        }

        [Fact]
        public void MeasuredValuesOfTheServiceObjectAndSerialNumbersOnADownloadedDevice()
        {
            using (var app = new AppProcess())
            {
                app.Register();
                app.Tap("Mobile_SyncPage_Sync38");
                while (app.Screen.Contains("[Alert]"))
                    app.Send("1");
                Taps(app, "Benutzername", "Jonas Weber");
                if (app.Type("entry \"Pin\"", "1234").Contains("(LoginPage)"))
                    app.Tap("PIN_LOGIN");
                Taps(app, "ToolbarNewOtherRecord", "CIncident_Booking", "Show_all_cincidents", "V-2024/003");
                app.Send("tap " + After(app, "Wartung/Messwerte", "Bearbeiten"));
                Assert.Contains("SO-1 Klimagerät Wohnzimmer", app.Screen);
                Taps(app, "Kältemitteldruck", "MeasuredPointsCReportTimeNewValue");
                app.Type("entry", "4,5");
                Assert.Contains("MeasuredPointsCReportTimeNewValue | 4,5", Press(app, "Ok"));
                Assert.Contains("MeasuredPointsCReportTimeUnit | bar", app.Screen);
                Assert.Contains("label: 4,5 (tap)", app.Send("back"));
                Assert.Contains("label: Kältemitteldruck (tap)", app.Screen);
                app.Send("tap " + After(app, "AM_Artikel", "Hinzufügen"));
                Taps(app, "Artikelstammdaten", "QIL110R10");
                Press(app, "Speichern");
                app.Tap("SecSave");
                app.Send("tap " + After(app, "QIL110R10", "control_edit_color.png"));
                Taps(app, "ARTICLE_ITEM_LIST_STRING", "SN-1002");
                Assert.Contains("ARTICLE_ITEM_LIST_STRING | SN-1002", Press(app, "Speichern"));
                Press(app, "Speichern");
                Assert.Contains("ARTICLE_ITEM_LIST_STRING | SN-1002", app.Send("tap " + After(app, "QIL110R10", "control_edit_color.png")));
            }
        }

        [Fact]
        public void PurchasesOnTheWorkReportOfARegisteredDevice()
        {
            using (var app = new AppProcess())
            {
                app.RegisterAndLogin();
                Taps(app, "ToolbarNewOtherRecord", "CIncident_Booking", "Show_all_cincidents", "V-2024/003");
                app.Send("tap " + After(app, "AM_Purchase", "Hinzufügen"));
                Taps(app, "EK-1", "SecSave");
                app.Send("tap " + After(app, "AM_Purchase", "Hinzufügen"));
                Taps(app, "EK-1", "SecSave");
                Assert.Equal(After(app, "AM_Purchase", "2 (tap)"), app.Number("EK-1 Einkauf") - 2);
                app.Send("tap " + After(app, "EK-1", "control_edit_color.png"));
                app.Type("entry", "5");
                Assert.Equal(After(app, "AM_Purchase", "5 (tap)"), app.Number("EK-1 Einkauf") - 2);
                app.Send("tap " + After(app, "EK-1", "control_edit_color.png"));
                Press(app, "Löschen");
                Assert.DoesNotContain("EK-1", app.Send("Ja"));
            }
        }
    }
}
