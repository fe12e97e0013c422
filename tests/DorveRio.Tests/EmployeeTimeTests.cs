using System;
using System.Linq;
using System.Text.RegularExpressions;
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
        public void AnEntryOverSeveralDaysGoesToEachWorkingDay()
        {
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                app.Tap("ToolbarNewOtherRecord");
                app.Tap("Erfassung (A/M)");
                app.Tap("Common_New");
                app.Tap("Hinzufügen");
                // A week from today: the demo employee works Monday to Friday only.
                var last = DateTime.Today.AddDays(6);
                app.Tap("Date_To");
                if (last.Month != DateTime.Today.Month)
                    app.Tap("button: >");
                // Days of the months before and after are shown too; they are 23-31 and 1-14.
                var days = Regex.Matches(app.Screen, @"^\[(\d+)\] button: " + last.Day + "$", RegexOptions.Multiline);
                app.Send("tap " + days[last.Day <= 14 ? 0 : days.Count - 1].Groups[1].Value);
                SetTime(app, "Beginn Uhrzeit", "08", "00");
                SetTime(app, "Ende Uhrzeit", "12", "30");
                var period = app.Tap("Speichern");
                Assert.Contains("label: (5)", period);
                var workdays = Enumerable.Range(0, 7).Select(d => DateTime.Today.AddDays(d))
                    .Where(d => d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday).ToList();
                Assert.Contains("Beginn | " + workdays.First().ToString("dd.MM.yyyy"), period);
                Assert.Contains("Ende | " + workdays.Last().ToString("dd.MM.yyyy"), period);
                app.Tap("Schließen");
                Assert.Contains(workdays.Last().ToString("dd.MM.yyyy") + " | Flex_Closed", app.Send("Ok"));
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
                // An A/M time on the demo incident, 13:00 to 14:30.
                app.Tap("ToolbarNewOtherRecord");
                app.Tap("CIncident_Booking");
                app.Tap("Materialbestellung für Umbau");
                app.Send("tap " + (app.Number("AM_Position") + 1));
                app.Tap("Stundenart");
                app.Tap("row: Verwaltung");
                SetTime(app, "Beginn Uhrzeit", "13", "00");
                SetTime(app, "Ende Uhrzeit", "14", "30");
                Assert.Contains("(AM_Duration: 01:30) Verwaltung", app.Tap("Speichern"));
                app.Send("back");
                app.Send("back");
                app.Tap("menu: open");
                var settings = app.Tap("row: WorkTimeOverview");
                Assert.Contains("(WorkTimeOverviewSettingsPage)", settings);
                Assert.Contains("GeneralUI_Value | Herrn Lukas Brandt", settings);

                // Both entries of the day and their sum row.
                var overview = app.Tap("TableOverview_LoadData");
                Assert.Matches(@"EffectiveWorkingTime\n\[\d+\] label: 06:00\n", overview);
                Assert.Contains("label: 04:30:00 (tap)", overview);
                Assert.Contains("label: Projekt (Regie Std./Material) (tap)", overview);
                Assert.Contains("label: 01:30:00 (tap)", overview);
                Assert.Contains("label: V-2017/08/03 Herrn Maximilian Mustermann (tap)", overview);
                Assert.Contains("label: 06:00 (tap)", overview);

                // A row opens the employee's period or the incident's A/M.
                var period = app.Tap("04:30:00 (tap)");
                Assert.Contains("(TimeFlowEmployeePage)", period);
                Assert.Contains("TimeFlow_Duration: 04:30", period);
                app.Send("back");
                var am = app.Tap("V-2017/08/03 Herrn Maximilian Mustermann (tap)");
                Assert.Contains("(CIncidentBookingDetailPage)", am);
                Assert.Contains("(AM_Duration: 01:30) Verwaltung", am);
                app.Send("back");
                app.Send("back");

                // The time type narrows the list to the A/M time.
                app.Tap("Stundenart | GeneralUI_Value");
                app.Tap("row: Verwaltung");
                overview = app.Tap("TableOverview_LoadData");
                Assert.Contains("label: 01:30:00 (tap)", overview);
                Assert.DoesNotContain("04:30:00", overview);
                app.Send("back");

                // A period ending yesterday leaves today's times out.
                var yesterday = DateTime.Today.AddDays(-1);
                app.Tap("WorkTimeOverview_EndDate");
                if (yesterday.Month != DateTime.Today.Month)
                    app.Tap("button: <");
                var days = Regex.Matches(app.Screen, @"^\[(\d+)\] button: " + yesterday.Day + "$", RegexOptions.Multiline);
                app.Send("tap " + days[yesterday.Day <= 14 ? 0 : days.Count - 1].Groups[1].Value);
                Assert.DoesNotContain("(tap)", app.Tap("TableOverview_LoadData"));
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
    

        [Fact]
        public void AbsencesOfTheServerAreEnteredAsAllDayEntries()
        {
            using (var app = new AppProcess())
            {
                app.RegisterAndLogin();
                app.Tap("ToolbarNewOtherRecord");
                app.Tap("Erfassung (A/M)");
                app.Tap("Common_New");
                // Picks a day on the calendar of a date field; it opens on the field's month.
                Action<string, DateTime> pick = (field, date) =>
                {
                    app.Tap(field);
                    if (!app.Screen.Contains("button: " + date.ToString("MMMM yyyy", System.Globalization.CultureInfo.InvariantCulture)))
                        app.Tap("button: >");
                    var days = Regex.Matches(app.Screen, @"^\[(\d+)\] button: " + date.Day + "$", RegexOptions.Multiline);
                    app.Send("tap " + days[date.Day <= 14 ? 0 : days.Count - 1].Groups[1].Value);
                };
                var monday = Enumerable.Range(1, 7).Select(d => DateTime.Today.AddDays(d)).First(d => d.DayOfWeek == DayOfWeek.Monday);

                // The server's sickness type comes first, all-day, and needs a description.
                var sick = app.Tap("Hinzufügen");
                Assert.Contains("Timeflow_Type | Krankheit", sick);
                pick("Datum", monday);
                Assert.Contains("Dauer | 08:00", app.Screen);
                Assert.Contains("Mandatory_Field_Is_EmptyBeschreibung", app.Tap("Speichern"));
                app.Send("Ok");
                app.Type("editor", "Grippe");
                Assert.Contains("Jonas Weber (TimeFlow_Duration: 08:00) Krankheit", app.Tap("Speichern"));

                // Vacation from Tuesday to Friday gives one entry a day.
                app.Tap("Hinzufügen");
                Assert.Contains("row: Urlaub", app.Tap("Timeflow_Type"));
                app.Tap("row: Urlaub");
                pick("Datum", monday.AddDays(1));
                pick("Date_To", monday.AddDays(4));
                var period = app.Tap("Speichern");
                Assert.Contains("label: (5)", period);
                Assert.Equal(4, Regex.Matches(period, @"\(TimeFlow_Duration: 08:00\) Urlaub").Count);
                Assert.Contains("Ende | " + monday.AddDays(4).ToString("dd.MM.yyyy"), period);
                app.Send("back");
                Assert.Contains(monday.AddDays(4).ToString("dd.MM.yyyy") + " | Flex_Open", app.Screen);
            }
        }
    }
}
