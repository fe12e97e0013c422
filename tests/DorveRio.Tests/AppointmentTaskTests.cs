// Jobs 11-15: appointments and tasks, tried in the app's demo mode (their pages need the Profi or
// Enterprise licence features, which demo mode turns on; the demo data brings appointments,
// incidents, customers and a task).
using System.Linq;
using System.Text.Json;
using Xunit;

namespace DorveRio.Tests
{
    public class AppointmentTaskTests
    {
        const string Steckdosen = "Steckdosen - Keller", Besichtigung = "Besichtigung - Wohnzimmer", Fahrzeuge = "Fahrzeuge waschen";

        // Picks an option of the other device settings, then logs out and in again so the main
        // tabs are built anew with it.
        static string SetOtherSettingAndRelogin(AppProcess app, string setting, string value)
        {
            app.Tap("menu: open");
            app.Tap("MainMenuPage_UserSettingsButton");
            app.Tap("OtherSettings");
            app.Tap(setting);
            Assert.Contains(setting + " | Money_Hint_Select | " + value, app.Tap(value));
            Back(app, 2);
            app.Tap("menu: open");
            app.Tap("Ausloggen");
            return app.Tap("PIN_LOGIN");
        }

        static string SwitchUser(AppProcess app, string from, string to)
        {
            app.Tap("menu: open");
            app.Tap("Ausloggen");
            app.Tap("tap: " + from);
            app.Tap("row: " + to);
            return app.Tap("PIN_LOGIN");
        }

        static void Has(string screen, params string[] parts)
        {
            foreach (var part in parts)
                Assert.Contains(part, screen);
        }

        static void Back(AppProcess app, int times)
        {
            for (int i = 0; i < times; i++)
                app.Send("back");
        }

        // Types into the entry that follows a label (entries carry no caption of their own).
        static string TypeAfter(AppProcess app, string label, string value) =>
            app.Send("type " + (app.Number("label: " + label) + 1) + " " + value);

        // Sets the hour of a time field through its time dialog.
        static string SetHour(AppProcess app, string field, string hour)
        {
            app.Tap(field);
            app.Tap("button: " + hour);
            return app.Tap("button: Los");
        }

        [Fact]
        public void AppointmentListFiltersAndOpensTheLinkedRecord()
        {
            using (var app = new AppProcess())
            {
                // Default: own, incident-linked, open appointments of today.
                var screen = app.LoginDemo();
                Has(screen, "(AppointmentMainListPage)", "tab: Termine (current)");
                Assert.DoesNotContain("tab: Tasks", screen);
                Assert.Contains("row: " + Steckdosen, screen);
                Assert.DoesNotContain(Besichtigung, screen);
                Assert.DoesNotContain(Fahrzeuge, screen);

                screen = app.Tap("Total");
                Has(screen, "tap: NoDateFilter", "row: " + Besichtigung, "row: " + Fahrzeuge);

                // Incident-only again: the customer and the unlinked appointment drop out.
                screen = app.Tap("LabelServiceApp");
                Assert.Contains("row: " + Steckdosen, screen);
                Assert.DoesNotContain(Besichtigung, screen);
                screen = app.Tap("LabelServiceApp");
                Assert.Contains("row: " + Besichtigung, screen);

                // Date filter: today keeps only what runs today; clearing the date shows all.
                Assert.Contains("(CalendarDialog)", app.Tap("NoDateFilter"));
                screen = app.Tap("button: Jetzt");
                Has(screen, "tap: DateFilter", "row: " + Steckdosen);
                Assert.DoesNotContain(Besichtigung, screen);
                Assert.DoesNotContain(Fahrzeuge, screen);
                app.Tap("DateFilter");
                screen = app.Tap("button: Löschen");
                Has(screen, "tap: Datum", "row: " + Fahrzeuge);

                // An entry opens its incident, its customer, or, unlinked and unsaved, the editor.
                Assert.Contains("(CIncidentPage)", app.Tap("row: " + Steckdosen));
                app.Send("back");
                Assert.Contains("(CustomerPage)", app.Tap("row: " + Besichtigung));
                app.Send("back");
                screen = app.Tap("row: " + Fahrzeuge);
                Has(screen, "(NewAppointmentPage)", "entry \"\": " + Fahrzeuge);
            }
        }

        [Fact]
        public void CalendarReplacesTheListAndAddsAnAppointment()
        {
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                var screen = SetOtherSettingAndRelogin(app, "Setting_ShowAppointmentCalenderType", "Aktiviert");
                Assert.Contains("(CalendarPage)", screen);
                Assert.DoesNotContain("(AppointmentMainListPage)", screen);
                Assert.Contains(Steckdosen, screen);

                app.Tap("AppointmentNew");
                app.Tap("CIncidentId");
                app.Tap("Markisenbeleuchtung ohne Funktion");
                TypeAfter(app, "Betreff", "Kalendertermin");
                screen = app.Tap("Speichern");
                Has(screen, "(CalendarPage)", "Kalendertermin", "V-2017/08/01");
            }
        }

        [Fact]
        public void NewAppointmentFromTheListIsListedAndWaitsForSync()
        {
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                Assert.Contains("(NewAppointmentPage)", app.Tap("ToolbarNewItem"));
                app.Tap("Kategorie");
                Assert.Contains("Kategorie | Besprechung", app.Tap("row: Besprechung"));
                TypeAfter(app, "Betreff", "Teamrunde");
                var screen = app.Tap("Speichern");
                Assert.Contains("(AppointmentMainListPage)", screen);

                screen = app.Tap("Total");
                Assert.Contains("row: Teamrunde", screen);

                app.Tap("menu: open");
                screen = app.Tap("Zum synchronisieren");
                Has(screen, "(OpenSyncListPage)", "Teamrunde");
            }
        }

        [Fact]
        public void AppointmentSaveChecksSubjectAndTimes_UnsavedEntryCanBeEditedAndDeleted()
        {
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                app.Tap("ToolbarNewItem");
                var screen = app.Tap("Speichern");
                Assert.Contains("[Alert] Fehler\nMissingFieldBetreff", screen);
                Assert.Contains("(NewAppointmentPage)", app.Send("1"));

                TypeAfter(app, "Betreff", "Abnahme");
                SetHour(app, "Beginn Uhrzeit", "17");
                Assert.Contains("Ende Uhrzeit | 09:", SetHour(app, "Ende Uhrzeit", "09"));
                Assert.Contains("[Alert] Fehler\nStartTimeBiggerEndTime", app.Tap("Speichern"));
                app.Send("1");
                SetHour(app, "Ende Uhrzeit", "18");
                Assert.Contains("(AppointmentMainListPage)", app.Tap("Speichern"));

                // The unsaved, unlinked entry opens in the editor again: edit, then delete it.
                app.Tap("Total");
                screen = app.Tap("row: Abnahme");
                Has(screen, "toolbar: Löschen", "Beginn Uhrzeit | 17:");
                TypeAfter(app, "Betreff", "Endabnahme");
                screen = app.Tap("Speichern");
                Assert.Contains("row: Endabnahme", screen);
                Assert.DoesNotContain("row: Abnahme", screen);

                app.Tap("row: Endabnahme");
                Assert.Contains("AskDeleteAppointmentQuestion", app.Tap("toolbar: Löschen"));
                screen = app.Send("1");
                Assert.Contains("(AppointmentMainListPage)", screen);
                Assert.DoesNotContain("Endabnahme", screen);
                Assert.Contains("row: " + Fahrzeuge, screen);
            }
        }

        [Fact]
        public void IncidentSchedulerPageAddsAppointment()
        {
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                app.Tap("row: " + Steckdosen);
                Assert.Contains("(CIncidentSchedulerPage)", app.Tap("CIncidentSchedulerApp"));
                var screen = app.Tap("toolbar: Hinzufügen");
                Assert.Contains("CIncidentId | Herrn Maximilian Mustermann", screen);
                TypeAfter(app, "Betreff", "Montage");
                screen = app.Tap("Speichern");
                Has(screen, "(CIncidentSchedulerPage)", "Betreff | Montage", "Betreff | " + Steckdosen);
            }
        }

        [Fact]
        public void ViewBookUnbookRecategoriseAndSetStatus()
        {
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                app.Tap("tab: Kunden");
                app.Tap("Frau Maria Müller");
                Has(app.Tap("TELRIRIX_APPOINTMENTS"), "(CustomerSchedulerPage)", "NoAppointment");
                Assert.Contains("CIncidentId | Frau Maria Müller", app.Tap("AddAppointment"));
                app.Tap("Kategorie");
                app.Tap("row: A I-CHECK");
                TypeAfter(app, "Betreff", "Beratung");
                Has(app.Tap("Speichern"), "(CustomerSchedulerPage)", "Betreff | Beratung");

                // The unsynced entry opens in the editor again and keeps its customer when saved.
                Assert.Contains("CIncidentId | Frau Maria Müller", app.Tap("Betreff | Beratung"));
                TypeAfter(app, "Ort", "Filiale");
                Assert.Contains("(CustomerSchedulerPage)", app.Tap("Speichern"));
                var beratung = AppProcess.Rows(app.Home, "scheduler_appointment").Single(r => r.GetProperty("subject").GetString() == "Beratung");
                Assert.Equal("Filiale", beratung.GetProperty("location").GetString());
                Assert.Equal(JsonValueKind.Object, beratung.GetProperty("customer_id").ValueKind);
                Back(app, 2);
                app.Tap("tab: Termine");
                app.Tap("Total");

                // The customer page opened from the appointment shows it in SchedulerAppPage.
                app.Tap("row: Beratung");
                var screen = app.Tap("TELRIRIX_MENU_INFORMATION");
                Has(screen, "(SchedulerAppPage)", "Kategorie | Anpassen | A I-CHECK");
                app.Tap("Kategorie | Anpassen");
                Assert.Contains("Kategorie | Anpassen | Besprechung", app.Tap("row: Besprechung"));

                Assert.Contains("ConfirmBooked", app.Tap("Übernehmen & Buchen"));
                Assert.Contains("(CustomerPage)", app.Send("1"));
                screen = app.Tap("TELRIRIX_MENU_INFORMATION");
                Has(screen, "toolbar: UnBooked", "Kategorie | Anpassen | Besprechung");
                Assert.Contains("ConfirmUnBooked", app.Tap("UnBooked"));
                app.Send("1");
                Assert.Contains("toolbar: Übernehmen & Buchen", app.Tap("TELRIRIX_MENU_INFORMATION"));

                // Status through the appointment frame of the incident page.
                Back(app, 2);
                app.Tap("row: " + Steckdosen);
                Has(app.Screen, "CIncidentTerminDetails | ShowText | Erstellungsdatum", "Status | Unerledigt");
                Assert.Contains("(StringListDialog)", app.Tap("CIncidentTerminDetails"));
                Assert.Contains("Status | Erledigt", app.Tap("Erledigt"));
                app.Tap("CIncidentTerminDetails");
                Assert.Contains("Status | Unerledigt", app.Tap("Offen"));
            }
        }

        [Fact]
        public void TaskTabShowsOnceTaskModeIsOnAndFilters()
        {
            using (var app = new AppProcess())
            {
                Assert.DoesNotContain("tab: Tasks", app.LoginDemo());
                var screen = SetOtherSettingAndRelogin(app, "Setting_SchedulerTask", "Aktiviert");
                Assert.Contains("tab: Tasks", screen);

                screen = app.Tap("tab: Tasks");
                Has(screen, "(SchedulerTaskMainListPage)", "row: Unerledigt | ", "| Materialbestellung für Umbau | V-2017/08/03");
                Assert.DoesNotContain("Materialbestellung", app.Tap("tap: Kunden"));
                Assert.Contains("Materialbestellung", app.Tap("tap: Vorgänge"));

                screen = app.Tap("row: Unerledigt");
                Has(screen, "(CIncidentPage)", "SchedulerTask | ShowText | Name | Materialbestellung für Umbau");
            }
        }

        [Fact]
        public void CreateEditDeleteTaskAndSetItsCompletion()
        {
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                app.Tap("row: " + Steckdosen);
                var screen = app.Tap("SchedulerTask | 1");
                Assert.Contains("(SchedulerTaskPage)", screen);
                screen = app.Tap("toolbar: New");
                Has(screen, "(NewSchedulerTaskPage)", "Vorgang | Herrn Maximilian Mustermann");
                Assert.Contains("[Alert] Fehler\nMissingInputBetreff", app.Tap("Speichern"));
                app.Send("1");
                TypeAfter(app, "Betreff", "Kabel bestellen");
                app.Tap("Priorität");
                Assert.Contains("Priorität | SchedulerTaskImportance_High", app.Tap("SchedulerTaskImportance_High"));
                screen = app.Tap("Speichern");
                Has(screen, "(SchedulerTaskPage)", "tap: Kabel bestellen | SchedulerTask | Datum", "SchedulerTaskImportance_High | CompletionStatus | Unerledigt");

                // An unsynced task opens in the editor: another user changes it and takes it
                // over, then its creator removes it.
                Back(app, 2);
                SwitchUser(app, "lb", "jw");
                app.Tap("row: " + Steckdosen);
                app.Tap("SchedulerTask | 2");
                screen = app.Tap("tap: Kabel bestellen");
                Has(screen, "toolbar: Entfernen", "Resourcen | lb");
                TypeAfter(app, "Betreff", "Kabel und Dosen bestellen");
                app.Tap("Resourcen");
                Assert.Contains("Resourcen | jw", app.Tap("row: jw"));
                Assert.Matches(@"tap: Kabel und Dosen bestellen \| SchedulerTask \|.* SchedulerTaskAssignetToName \| jw \|", app.Tap("Speichern"));
                Back(app, 2);
                SwitchUser(app, "jw", "lb");
                app.Tap("row: " + Steckdosen);
                app.Tap("SchedulerTask | 2");
                Assert.Contains("Resourcen | jw", app.Tap("tap: Kabel und Dosen bestellen"));
                Assert.Contains("ConfirmDelete", app.Tap("toolbar: Entfernen"));
                screen = app.Send("1");
                Assert.DoesNotContain("Kabel", screen);
                Assert.Contains("tap: Materialbestellung für Umbau", screen);

                // Completion from the task list through the task frame of the incident page.
                Back(app, 2);
                SetOtherSettingAndRelogin(app, "Setting_SchedulerTask", "Aktiviert");
                app.Tap("tab: Tasks");
                app.Tap("row: Unerledigt");
                screen = app.Tap("SchedulerTask | ShowText");
                Assert.Contains("CompletionStatusFinished", screen);
                screen = app.Tap("CompletionStatusFinished");
                Assert.Contains("CompletionStatus | Erledigt", screen);
                app.Tap("SchedulerTask | ShowText");
                Assert.Contains("CompletionStatus | Unerledigt", app.Tap("CompletionStatusInProgress"));
            }
        }
    }
}
