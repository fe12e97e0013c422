using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace DorveRio.Tests
{
    /// <summary>
    /// Jobs 32-34: finalize and sign a work report (A/M), its PDF report and e-mail, and reopening
    /// or deleting it, in the app's demo mode (all permissions, every feature).
    /// </summary>
    public class SignReportTests
    {
        /// <summary>Taps the first numbered line holding text (AppProcess.Tap takes the last).</summary>
        static string TapFirst(AppProcess app, string text)
        {
            var line = app.Screen.Split('\n').First(l => l.StartsWith("[") && l.Contains(text));
            return app.Send("tap " + Regex.Match(line, @"^\[(\d+)\]").Groups[1].Value);
        }

        static void SetTime(AppProcess app, string field, string hour)
        {
            app.Tap(field);
            app.Tap("button: " + hour + " ");
            app.Tap("button: 00 ");
            app.Tap("button: Los");
        }

        /// <summary>Demo login, optionally the PDF report setting, then a new A/M on incident
        /// V-2017/08/03 (refused while empty) with one working-time position (07:00-09:00).</summary>
        static void NewAmWithPosition(AppProcess app, bool pdfReport)
        {
            app.LoginDemo();
            if (pdfReport)
            {
                app.Tap("menu: open");
                app.Tap("MainMenuPage_UserSettingsButton");
                app.Tap("OtherSettings");
                app.Tap("Setting_TimeFlowPrintPdfReport");
                app.Tap("Aktiviert");
                app.Send("back");
                app.Send("back");
            }
            app.Tap("Tickets");
            app.Tap("V-2017/08/03");
            TapFirst(app, "Common_New");
            // an A/M without rows is not finalized
            Assert.Contains("AM_TIMEFLOW_IsEmptyMsg", app.Tap("AM_Finalize"));
            app.Send("1");
            TapFirst(app, "Hinzufügen");
            app.Tap("Stundenart");
            app.Tap("Verwaltung");
            SetTime(app, "Beginn Uhrzeit", "07");
            SetTime(app, "Ende Uhrzeit", "09");
            app.Tap("Speichern");
            Assert.Contains("Lukas Brandt (AM_Duration: 02:00) Verwaltung", app.Screen);
        }

        /// <summary>From the A/M: report, work done, both signatures and the satisfaction.</summary>
        static void FinalizeAndSign(AppProcess app)
        {
            app.Tap("AM_Finalize");
            Assert.Contains("(HtmlReportPage)", app.Screen);
            Assert.Contains("web view: html", app.Screen);
            Assert.Contains("SignTimeFlowWorkDoneText", app.Tap("Signatur"));
            Assert.Contains("(SignaturePadProvider)", app.Send("1"));
            // a blank pad is refused with the code's message
            Assert.Contains("SignaturePadEmpty", app.Tap("ButtonApply"));
            app.Send("1");
            app.Tap("signature pad");
            Assert.Contains("(CustomerSatisfactionDialog)", app.Tap("ButtonApply"));
            app.Tap("Excellentservice");
            Assert.Contains("SignaturePadCustomer", app.Tap("Speichern"));
            app.Tap("signature pad");
            app.Tap("ButtonApply");
        }

        [Fact]
        public void FinalizeChecksRowsThenSignsAndClosesTheAm()
        {
            using (var app = new AppProcess())
            {
                NewAmWithPosition(app, false);
                FinalizeAndSign(app);
                // without the PDF setting no report is offered; the detail pages close
                Assert.Contains("(CIncidentMainListPage)", app.Screen);
                app.Tap("V-2017/08/03");
                app.Tap("V-2017/08/03-001-001");
                Assert.Contains("AM_TIMEFLOW_View_TimeFlow", app.Screen);
                Assert.DoesNotContain("Hinzufügen", app.Screen);
                Assert.Contains("toolbar: Bearbeiten", app.Screen);
            }
        }

        [Theory]
        [InlineData("IncidentFinishedAppointmentComplete", true)]
        [InlineData("IncidentFinished", false)]
        public void FromAnAppointmentCompletesItWhenChosenAndTakesAFailureReason(string choice, bool completes)
        {
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                app.Tap("Steckdosen - Keller");
                TapFirst(app, "Common_New");
                TapFirst(app, "Hinzufügen");
                app.Tap("Stundenart");
                app.Tap("Verwaltung");
                SetTime(app, "Beginn Uhrzeit", "07");
                SetTime(app, "Ende Uhrzeit", "09");
                app.Tap("Speichern");
                app.Tap("AM_Finalize");
                Assert.Contains("IncidentFinishedAppointmentComplete", app.Tap("Signatur"));
                // either choice finishes the incident; only the second completes the appointment
                TapFirst(app, choice);
                app.Tap("Speichern");
                app.Tap("signature pad");
                app.Tap("ButtonApply");
                app.Tap("Excellentservice");
                app.Tap("Speichern");
                Assert.Contains("(SelectListPage`1)", app.Tap("ButtonNoSignature"));
                app.Tap("Kunde nicht im Hause");
                Assert.Equal(completes, app.Screen.Contains("Steckdosen - Keller | Erledigt"));
                app.Tap("Steckdosen - Keller");
                app.Tap("V-2017/08/03-001-001");
                Assert.Contains("GUI_SignTimeFlow_ClickFailureReason Keine Unterschrift da Kunde nicht im Hause", app.Screen);
            }
        }

        [Fact]
        public void RegisteredUserSignsWithoutReportAndSeesTheSignatures()
        {
            // user 5678 of the server stand-in lacks AM_CustomerSignaturePreferred; no licence
            // features, so no satisfaction dialog
            using (var app = new AppProcess())
            {
                app.RegisterAndLogin("5678");
                app.Tap("Tickets");
                app.Tap("V-2024/003");
                TapFirst(app, "Common_New");
                TapFirst(app, "Hinzufügen");
                app.Tap("Stundenart");
                app.Tap("Kundendienst");
                SetTime(app, "Beginn Uhrzeit", "07");
                SetTime(app, "Ende Uhrzeit", "09");
                app.Tap("Speichern");
                Assert.Contains("SignTimeFlowWorkDoneText", app.Tap("AM_Finalize"));
                app.Send("1");
                app.Tap("signature pad");
                Assert.Contains("SignaturePadCustomer", app.Tap("ButtonApply"));
                app.Tap("signature pad");
                Assert.Contains("(CIncidentMainListPage)", app.Tap("ButtonApply"));
                app.Tap("V-2024/003");
                Assert.Contains("toolbar: Bearbeiten", app.Tap("SettlementDone"));
                Assert.Contains("(ShowSignaturePage)", app.Tap("AM_Finalize"));
                // once synced (id > 0) the A/M can no longer be corrected
                app.Send("back");
                app.Send("back");
                app.Send("back");
                app.Tap("menu: open");
                app.Tap("MainMenuPage_SyncButton");
                app.Tap("Mobile_SyncPage_Sync38");
                app.Send("1");
                app.Tap("V-2024/003");
                Assert.Contains("AM_TIMEFLOW_View_TimeFlow", app.Tap("SettlementDone"));
                Assert.DoesNotContain("toolbar: Bearbeiten", app.Screen);

                // an article that needs an ident number blocks finalizing until it is set
                app.Send("back");
                TapFirst(app, "Common_New");
                app.Send("tap " + (app.Number("AM_Artikel") + 1));
                app.Tap("Artikelstammdaten");
                app.Tap("Favorites_Module");
                app.Tap("10727190 / Schalter");
                app.Tap("Speichern");
                app.Tap("SecSave");
                Assert.Contains("Seriennummern erfassen", app.Tap("AM_Finalize"));
                Assert.DoesNotContain("SignTimeFlowWorkDoneText", app.Screen);
                // a serial number of the server's data lets it go on
                app.Tap("row: 10727190");
                app.Tap("SN-2001");
                Assert.Contains("PurchaseArticle:   | SN-2001", app.Tap("Speichern"));
                app.Tap("Speichern");
                Assert.Contains("SignTimeFlowWorkDoneText", app.Tap("AM_Finalize"));
            }
        }

        [Fact]
        public void PdfReportIsMailedStoredAndDeletedWhenTheAmIsReopened()
        {
            using (var app = new AppProcess())
            {
                NewAmWithPosition(app, true);
                TapFirst(app, "tap: Bearbeiten");
                app.Type("editor", "Dose {x} getauscht");
                app.Tap("Speichern");
                FinalizeAndSign(app);
                Assert.Contains("Wollen Sie den Arbeitsbericht jetzt erstellen?", app.Screen);
                Assert.Contains("(TimeFlowDocReportPage)", app.Send("1"));
                // no recipient yet: the code's message
                Assert.Contains("Bitte wählen Sie eine E-Mail aus", app.Tap("SendTo"));
                app.Send("1");
                app.Tap("E-Mail an");
                app.Type("entry", "kunde@example.com");
                app.Tap("Ok");
                app.Tap("SendTo");
                var pdf = Path.Combine(app.Home, "Documents", "cache", "Montagenachweis-V-2017_08_03-001-001.pdf");
                Assert.Contains("[E-Mail] To: kunde@example.com", app.Screen);
                Assert.Contains("[E-Mail] Attachment: " + pdf, app.Screen);
                Assert.StartsWith("%PDF", File.ReadAllText(pdf));
                Assert.Contains("Von 07:00   Bis 09:00   Lukas Brandt", File.ReadAllText(pdf));
                Assert.Contains("Dose {x} getauscht", File.ReadAllText(pdf));
                // sending closes the detail pages
                Assert.Contains("(CIncidentMainListPage)", app.Screen);
                app.Tap("V-2017/08/03");
                app.Tap("CIncidentAnnex");
                Assert.Contains("row: Montagenachweis-V-2017_08_03-001-001.pdf", app.Screen);
                Assert.Matches("\"size\":" + new FileInfo(pdf).Length + "[,}]", File.ReadAllText(AppProcess.RealmFile(app.Home)));
                app.Send("back");

                // reopen only with the word "löschen"; that also deletes the PDF annex
                app.Tap("V-2017/08/03-001-001");
                app.Tap("toolbar: Bearbeiten");
                app.Type("entry", "nein");
                Assert.Contains("AM_TIMEFLOW_View_TimeFlow", app.Tap("Ok"));
                app.Tap("toolbar: Bearbeiten");
                app.Type("entry", "löschen");
                Assert.Contains("AM_TIMEFLOW_New_TimeFlow", app.Tap("Ok"));
                Assert.Contains("toolbar: AM_EmployeeSatisfaction", app.Screen);
                app.Tap("AM_EmployeeSatisfaction");
                app.Tap("Normalservice");
                app.Tap("Speichern");
                Assert.Matches("\"employee_satisfaction_helper\":\"\\w", File.ReadAllText(AppProcess.RealmFile(app.Home)));
                // an open A/M with positions cannot be deleted
                Assert.Contains("AM_IncidentItems_InProgressMsgAM_Position", app.Tap("toolbar: Löschen"));
                app.Send("1");
                app.Send("back");
                app.Tap("CIncidentAnnex");
                Assert.Contains("(empty list)", app.Screen);
            }
        }
    }
}
