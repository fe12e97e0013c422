using Xunit;

namespace DorveRio.Tests
{
    /// <summary>
    /// Jobs 40 (employee time, flexitime and absences) and 46 (work-time evaluation), driven
    /// through the app's own pages in demo mode.
    /// </summary>
    public class EmployeeTimeTests
    {
        /// <summary>
        /// Sets a time field through the time dialog: hour button, ten-minute button, "Los".
        /// </summary>
        static void SetTime(AppProcess app, string field, string hour, string minutes)
        {
            app.Tap(field);
            app.Tap("button: " + hour + " ");
            app.Tap("button: " + minutes + " ");
            app.Tap("Los");
        }

        /// <summary>
        /// Opens the TimeFlow tile, starts a new period for the logged user and records 08:00 to
        /// 12:30 today; ends on the period page.
        /// </summary>
        static string RecordMorning(AppProcess app)
        {
            app.Tap("ToolbarNewOtherRecord");
            Assert.Contains("(TimeFlowEmployeeListPage)", app.Tap("Erfassung (A/M)"));
            Assert.Contains("TimeFlow_User | Herrn Lukas Brandt", app.Tap("Common_New"));
            app.Tap("Hinzufügen");
            // Start and end are both "now": the page's own check refuses it.
            Assert.Contains("Time_Incorrect", app.Tap("Speichern"));
            app.Send("Ok");
            SetTime(app, "Beginn Uhrzeit", "08", "00");
            SetTime(app, "Ende Uhrzeit", "12", "30");
            Assert.Contains("Dauer | 04:30", app.Screen);
            return app.Tap("Speichern");
        }

        [Fact]
        public void EmployeeTimeIsSavedClosedCorrectedAndDeleted()
        {
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                Assert.Contains("Lukas Brandt (TimeFlow_Duration: 04:30) Projekt (Regie Std./Material)", RecordMorning(app));

                // Deleting an entry asks first; No keeps it, Yes removes it.
                app.Tap("08:00 (tap)");
                Assert.Contains("Delete_Item_Really", app.Tap("toolbar: Löschen"));
                Assert.Contains("08:00 (tap)", app.Send("Nein"));
                app.Tap("08:00 (tap)");
                app.Tap("toolbar: Löschen");
                Assert.Contains("label: (0)", app.Send("Ja"));
                app.Tap("Hinzufügen");
                SetTime(app, "Beginn Uhrzeit", "08", "00");
                SetTime(app, "Ende Uhrzeit", "12", "30");
                app.Tap("Speichern");

                // Closing the period lists it as closed.
                Assert.Contains("Question_CloseTimeFlow", app.Tap("Schließen"));
                Assert.Contains("| Flex_Closed", app.Send("Ok"));

                // A closed local period offers only correction, which reopens it.
                var closed = app.Tap("Flex_Closed");
                Assert.Contains("toolbar: Common_Correction", closed);
                Assert.DoesNotContain("Hinzufügen", closed);
                app.Tap("Common_Correction");
                Assert.Contains("toolbar: Löschen", app.Send("Ok"));
                Assert.Contains("| Flex_Open", app.Send("back"));

                // The open period can be deleted with its entries.
                app.Tap("Flex_Open");
                Assert.Contains("Question_DeleteTimeFlow", app.Tap("Löschen"));
                var list = app.Send("Ok");
                Assert.Contains("(TimeFlowEmployeeListPage)", list);
                Assert.Contains("label: (0)", list);
            }
        }

        [Fact]
        public void WorkTimeEvaluationListsTheRecordedTimeAndOpensItsPeriod()
        {
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                RecordMorning(app);
                app.Tap("Schließen");
                app.Send("Ok");
                app.Send("back");
                app.Send("back");
                app.Tap("menu: open");
                var settings = app.Tap("row: WorkTimeOverview");
                Assert.Contains("(WorkTimeOverviewSettingsPage)", settings);
                Assert.Contains("GeneralUI_Value | Herrn Lukas Brandt", settings);

                // The day's entry and its sum row against the Monday-to-Sunday target.
                var overview = app.Tap("TableOverview_LoadData");
                Assert.Matches(@"EffectiveWorkingTime\n\[\d+\] label: 04:30\n", overview);
                Assert.Contains("label: 04:30:00 (tap)", overview);
                Assert.Contains("label: Projekt (Regie Std./Material) (tap)", overview);
                Assert.Contains("label: 04:30 (tap)", overview);

                // Tapping the row opens the employee's period.
                var period = app.Tap("04:30:00 (tap)");
                Assert.Contains("(TimeFlowEmployeePage)", period);
                Assert.Contains("TimeFlow_Duration: 04:30", period);
                app.Send("back");
                app.Send("back");

                // Another employee has no times.
                app.Tap("GeneralUI_Value | Herrn Lukas Brandt");
                app.Tap("Herrn Jonas Weber");
                overview = app.Tap("TableOverview_LoadData");
                Assert.Contains("label: Herrn Jonas Weber", overview);
                Assert.DoesNotContain("(tap)", overview);
                app.Send("back");

                // An end date before the start gets the page's own message.
                app.Tap("WorkTimeOverview_EndDate");
                app.Tap("button: <");
                app.Tap("button: 15");
                var refused = app.Tap("TableOverview_LoadData");
                Assert.Contains("ValidationRules_DateIsNotValid", refused);
                Assert.Contains("(WorkTimeOverviewSettingsPage)", app.Send("Ok"));
            }
        }
    }
}
