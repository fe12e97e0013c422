/*
 * Builds and serves the German texts for a fixed set of keys from the TranslationType enum. Load
 * fills a private dictionary that maps each key to one German string, and GetTranslation reads
 * from that dictionary. The two methods share only that field. Until Load has run, and for any key
 * that has no entry or an empty one, GetTranslation returns the enum member's name instead of
 * German text. Loading first is therefore what turns the visible key names into German wording.
 */
using System.Collections.Generic;

namespace DorveRio.BaseObjects.Translation.Pack
{
    /// <summary>
    /// Definiert den Übersetzungspack für Deutsch
    /// </summary>
    public class DE_German
        : Base.ITranslationPack
    {
        /// <summary>
        /// Maps each translation key to its German text. It stays null until Load runs, and
        /// GetTranslation handles that null case itself.
        /// </summary>
        private Dictionary<TranslationType, string> m_TranslationList;

        #region ITranslationPack Members

        /// <summary>
        /// Lädt die verfügbaren Übersetzungen
        /// </summary>
        public void Load()
        {
            // Load builds a new dictionary on every call, so calling it again replaces the old
            // entries instead of stacking on top of them.
            m_TranslationList = new Dictionary<TranslationType, string>();

            // Dictionary.Add throws ArgumentException when a key is already present. Each key may
            // appear only once in this method, or Load fails partway through and leaves only some
            // of the entries loaded.
            m_TranslationList.Add(TranslationType.MessageBox_Notification_Title, "Hinweis");
            // After Load, GetTranslation(TranslationType.MessageBox_Tip_Title) returns "Tipp".
            // Before Load it returns "MessageBox_Tip_Title", because the lookup only reads a
            // dictionary that Load has built.
            m_TranslationList.Add(TranslationType.MessageBox_Tip_Title, "Tipp");
            m_TranslationList.Add(TranslationType.MessageBox_Warning_Title, "Warnung");
            m_TranslationList.Add(TranslationType.MessageBox_Failure_Title, "Fehler");
            // "Löschen" is also the text of Control_Action_Delete and
            // SignaturePadProvider_Label_Delete. Each is its own dictionary entry, so rewording
            // this title leaves those two labels unchanged.
            m_TranslationList.Add(TranslationType.MessageBox_Delete_Title, "Löschen");
            // The restart title stands apart from SettingsPage_Notification_Text, which says in a
            // full sentence that a restart is required. Edit both if the wording of the restart
            // notice should stay consistent.
            m_TranslationList.Add(TranslationType.MessageBox_Restart_Title, "Neustart");

            // Texts for the main navigation tabs.
            m_TranslationList.Add(TranslationType.PageController_Home, "Startseite");
            // The tab text "Kunden" matches Filter_Customer word for word. They are separate keys,
            // so a change to one does not reach the other.
            m_TranslationList.Add(TranslationType.PageController_Tab_Customer, "Kunden");
            // CIncident keys across this pack use "Vorgang" in the singular and "Vorgänge" in the
            // plural. This tab uses the plural, and Filter_Appointment_CIncidentOnly uses it too.
            m_TranslationList.Add(TranslationType.PageController_Tab_CIncident, "Vorgänge");
            m_TranslationList.Add(TranslationType.PageController_Tab_Scheduler, "Termine");
            m_TranslationList.Add(TranslationType.PageController_Tab_Article, "Artikel");
            // ArticleSet is rendered as "Leistungen" here, as it is for
            // CIncidentBookingDetailPage_Label_ArticleSet ("Ausgeführte Leistungen") and
            // BoqPosPage_Set ("Leistung"). Keep the same German word across these entries when
            // renaming the concept.
            m_TranslationList.Add(TranslationType.PageController_Tab_ArticleSet, "Leistungen");

            // Short general-purpose words that many controls share. Several keys in this file map
            // to the same German text, but they are still separate entries.
            m_TranslationList.Add(TranslationType.Control_Output_Yes, "Ja");
            // Yes and No are a pair of answer texts. Each needs its own entry, because a missing
            // one would show "Control_Output_No" through the fallback in GetTranslation.
            m_TranslationList.Add(TranslationType.Control_Output_No, "Nein");
            m_TranslationList.Add(TranslationType.Control_Output_Ok, "Ok");
            // "Jetzt" (now) and "Heute" (today) on the next line are separate one-word texts, and
            // neither one ends with a space.
            m_TranslationList.Add(TranslationType.Control_Output_Now, "Jetzt");
            m_TranslationList.Add(TranslationType.Control_Output_Today, "Heute");
            // The time input label is a single compound noun. It has no trailing punctuation or
            // space, unlike the prefix labels further down.
            m_TranslationList.Add(TranslationType.Control_Output_TimeInput, "Zeiteingabe");
            m_TranslationList.Add(TranslationType.Control_Output_Information, "Informationen");
            m_TranslationList.Add(TranslationType.Control_Output_State, "Status");
            // The three dots set this progress text apart from Control_Action_Search, which is the
            // plain "Suche" without dots. They are distinct keys with distinct texts.
            m_TranslationList.Add(TranslationType.Control_Output_Searching, "Suche...");
            // "Menge" (quantity) also appears inside longer messages such as
            // QuantityInputDialog_Message_StockArticleQuantity_Exceeded. Those are separate
            // strings and do not pick up changes made here.
            m_TranslationList.Add(TranslationType.Control_Output_Quantity, "Menge");
            // The keys Confirm and Actual map to the target/actual pair "Soll" and "Ist". Edit
            // these two together.
            m_TranslationList.Add(TranslationType.Control_Output_Confirm, "Soll");
            // ServiceObjectPage_TargetValue and ServiceObjectPage_Value use the longer forms
            // "Soll-Wert" and "Ist-Wert" of this pair.
            m_TranslationList.Add(TranslationType.Control_Output_Actual, "Ist");
            m_TranslationList.Add(TranslationType.Control_Output_Date, "Datum");
            // Date and CreateDate differ only by the "Erstellungs" prefix. Both are plain labels
            // with no trailing separator.
            m_TranslationList.Add(TranslationType.Control_Output_CreateDate, "Erstellungsdatum");
            m_TranslationList.Add(TranslationType.Control_Output_Free, "Frei");
            // The three trailing dots mark a selection prompt. The text is stored with the dots,
            // so any caller that shows it gets them too.
            m_TranslationList.Add(TranslationType.Control_Output_ChooseValue, "Bitte wählen...");
            // This wait text ends with three dots as well. It is a separate entry from the
            // connecting texts such as SyncPage_Label_Connecting ("Verbinde...").
            m_TranslationList.Add(TranslationType.Control_Output_Wait, "Bitte warten...");
            m_TranslationList.Add(TranslationType.Control_Output_Input, "Eingabe");
            // The key Control_Output_Planed maps to the noun "Planung" (planning). Lookups must
            // use the member name as it is spelled.
            m_TranslationList.Add(TranslationType.Control_Output_Planed, "Planung");
            m_TranslationList.Add(TranslationType.Control_Output_Picture, "Bild");
            m_TranslationList.Add(TranslationType.Control_Output_Clock, "Uhr");
            // "Von" and "Bis" on the next line are capitalized. Html_von and Html_bis near the end
            // of Load hold the lowercase forms of the same two words.
            m_TranslationList.Add(TranslationType.Control_Output_From, "Von");
            m_TranslationList.Add(TranslationType.Control_Output_Till, "Bis");
            // The duration label is the bare noun with no unit. The short unit texts live under
            // the Common_Short_* keys.
            m_TranslationList.Add(TranslationType.Control_Output_Duration, "Dauer");
            m_TranslationList.Add(TranslationType.Control_Output_Customer, "Kunde");
            // This is the singular "Interessent". Filter_Customer_Interessent holds the plural
            // "Interessenten" as a separate entry.
            m_TranslationList.Add(TranslationType.Control_Output_Interested, "Interessent");
            m_TranslationList.Add(TranslationType.Control_Output_Favourite, "Favorit");
            // Lowercase on purpose, so the word can follow another word in a running phrase.
            m_TranslationList.Add(TranslationType.Control_Output_Selected, "ausgewählt");
            // "Nie" also serves DeleteDatabaseTrashConfigurationType_Never. The two are separate
            // keys with the same text.
            m_TranslationList.Add(TranslationType.Control_Output_Never, "Nie");
            // The key is named Time, but the text means "hours".
            m_TranslationList.Add(TranslationType.Control_Output_Time, "Stunden");
            // "Übernehmen" is also the first word of the Control_Action_Book text "Übernehmen &
            // Buchen". That text is its own literal and does not change when this one does.
            m_TranslationList.Add(TranslationType.Control_Output_Accept, "Übernehmen");
            // COrder ("Auftrag", order) and COffer ("Angebot", offer) on the next line are
            // distinct document types, and each has its own entry.
            m_TranslationList.Add(TranslationType.Control_Output_COrder, "Auftrag");
            m_TranslationList.Add(TranslationType.Control_Output_COffer, "Angebot");
            // This price label has no currency or unit. TimeFlowArticleTemplate_Label_Price and
            // TimeFlowArticleTemplate_Label_MwSt carry the fuller price wording.
            m_TranslationList.Add(TranslationType.Control_Output_Price, "Preis");

            // The key named Control_Stat_Accept differs in spelling from its neighbours. Code that
            // looks it up has to use this exact enum member name.
            m_TranslationList.Add(TranslationType.Control_State_Open, "Offen");
            // The state text "Abgeschlossen" is the uninflected form. Filter_CIncident_Closed uses
            // the inflected "Abgeschlossene" as a separate entry.
            m_TranslationList.Add(TranslationType.Control_State_Closed, "Abgeschlossen");
            m_TranslationList.Add(TranslationType.Control_Stat_Accept, "Bestätigt");

            // Full weekday names first, then two-letter abbreviations, both running Monday to
            // Sunday.
            m_TranslationList.Add(TranslationType.WorkDayMo, "Montag");
            // Each weekday key maps to the full German name, and the entries run from Monday on
            // the line above down to Sunday.
            m_TranslationList.Add(TranslationType.WorkDayTu, "Dienstag");
            m_TranslationList.Add(TranslationType.WorkDayWe, "Mittwoch");
            m_TranslationList.Add(TranslationType.WorkDayTh, "Donnerstag");
            m_TranslationList.Add(TranslationType.WorkDayFr, "Freitag");
            m_TranslationList.Add(TranslationType.WorkDaySa, "Samstag");
            m_TranslationList.Add(TranslationType.WorkDaySu, "Sonntag");
            // Each short form is the first two letters of its full name above, for example
            // "Dienstag" gives "Di" and "Donnerstag" gives "Do". Keep that rule when editing
            // either list.
            m_TranslationList.Add(TranslationType.WorkDayShortMo, "Mo");
            m_TranslationList.Add(TranslationType.WorkDayShortTu, "Di");
            m_TranslationList.Add(TranslationType.WorkDayShortWe, "Mi");
            m_TranslationList.Add(TranslationType.WorkDayShortTh, "Do");
            m_TranslationList.Add(TranslationType.WorkDayShortFr, "Fr");
            m_TranslationList.Add(TranslationType.WorkDayShortSa, "Sa");
            m_TranslationList.Add(TranslationType.WorkDayShortSu, "So");

            // Month names in calendar order.
            m_TranslationList.Add(TranslationType.MonthJanuary, "Januar");
            m_TranslationList.Add(TranslationType.MonthFebruary, "Februar");
            // "März" and the many other texts with ä, ö, ü or ß depend on the source file being
            // read in an encoding that keeps those characters as written.
            m_TranslationList.Add(TranslationType.MonthMarch, "März");
            m_TranslationList.Add(TranslationType.MonthApril, "April");
            m_TranslationList.Add(TranslationType.MonthMay, "Mai");
            m_TranslationList.Add(TranslationType.MonthJune, "Juni");
            m_TranslationList.Add(TranslationType.MonthJuly, "Juli");
            // "August", "September" and "November" read the same as in English, but they still
            // need entries. Without them GetTranslation would show "MonthAugust" and the like.
            m_TranslationList.Add(TranslationType.MonthAugust, "August");
            m_TranslationList.Add(TranslationType.MonthSeptember, "September");
            m_TranslationList.Add(TranslationType.MonthOctober, "Oktober");
            m_TranslationList.Add(TranslationType.MonthNovember, "November");
            m_TranslationList.Add(TranslationType.MonthDecember, "Dezember");

            // The Control_Action_* keys hold button and menu verbs. "Anpassen" (adjust) is the
            // text for Change, and "Bearbeiten" for Edit comes a few lines below.
            m_TranslationList.Add(TranslationType.Control_Action_Change, "Anpassen");
            m_TranslationList.Add(TranslationType.Control_Action_Open, "Öffnen");
            m_TranslationList.Add(TranslationType.Control_Action_Close, "Schließen");
            m_TranslationList.Add(TranslationType.Control_Action_View, "Anzeigen");
            m_TranslationList.Add(TranslationType.Control_Action_Back, "Zurück");
            // The action "Suche" has no dots, which distinguishes it from Control_Output_Searching
            // ("Suche...").
            m_TranslationList.Add(TranslationType.Control_Action_Search, "Suche");
            // "Filter" is the same word in German. The entry still has to exist so that the lookup
            // does not fall back to the enum name.
            m_TranslationList.Add(TranslationType.Control_Action_Filter, "Filter");
            m_TranslationList.Add(TranslationType.Control_Action_Add, "Hinzufügen");
            // Delete ("Löschen") and Remove ("Entfernen") on the next line are two different
            // verbs, and each is kept under its own key.
            m_TranslationList.Add(TranslationType.Control_Action_Delete, "Löschen");
            m_TranslationList.Add(TranslationType.Control_Action_Remove, "Entfernen");
            m_TranslationList.Add(TranslationType.Control_Action_Edit, "Bearbeiten");
            // Cancel is "Abbrechen" and Save on the next line is "Speichern". Neither text carries
            // a trailing space or punctuation.
            m_TranslationList.Add(TranslationType.Control_Action_Cancel, "Abbrechen");
            m_TranslationList.Add(TranslationType.Control_Action_Save, "Speichern");
            // The ampersand is part of the button text. It is not an escape sequence.
            m_TranslationList.Add(TranslationType.Control_Action_Book, "Übernehmen & Buchen");
            // UnBook reads "Buchung zurücknehmen" (take back the booking), the reverse of the Book
            // text above.
            m_TranslationList.Add(TranslationType.Control_Action_UnBook, "Buchung zurücknehmen");
            m_TranslationList.Add(TranslationType.Control_Action_Select, "Auswahl");
            m_TranslationList.Add(TranslationType.Control_Action_Select_List, "Auswahlliste");
            // The slash in "Alle/s" covers both the plural and the singular reading in one text.
            m_TranslationList.Add(TranslationType.Control_Action_SelectAll, "Alle/s auswählen");
            m_TranslationList.Add(TranslationType.Control_Action_DeSelect, "Auswahl rückgängig");
            // DeSelect says "rückgängig" (undo) and DeSelectAll says "zurücksetzen" (reset). The
            // two are separate wordings and not a singular/plural pair.
            m_TranslationList.Add(TranslationType.Control_Action_DeSelectAll, "Auswahl zurücksetzen");
            m_TranslationList.Add(TranslationType.Control_Action_Share, "Teilen");
            // Lowercase, unlike the other action labels.
            m_TranslationList.Add(TranslationType.Control_Action_Collapse, "minimieren");
            // ShareDescription ("Inhalt teilen", share content) is a longer phrase than Share
            // ("Teilen") on the earlier line.
            m_TranslationList.Add(TranslationType.Control_Action_ShareDescription, "Inhalt teilen");
            // "Aktiviert" and "Deaktiviert" here match the Enabled and Disabled texts of the
            // configuration keys further down.
            m_TranslationList.Add(TranslationType.Control_Action_Enabled, "Aktiviert");
            m_TranslationList.Add(TranslationType.Control_Action_Disabled, "Deaktiviert");
            // EnabledAuto lists three modes joined by slashes. EnabledSection on the next line
            // drops the middle word and keeps the same order.
            m_TranslationList.Add(TranslationType.Control_Action_EnabledAuto, "Aktiviert/Automatik/Zeiterfassung");
            m_TranslationList.Add(TranslationType.Control_Action_EnabledSection, "Aktiviert/Zeiterfassung");

            // This text is also used word for word by FreeArticlePage_Error_ValueNotFound and
            // NewContactPage_Error_ValueNotNull. The entries are separate, so changing one does
            // not change the others.
            m_TranslationList.Add(TranslationType.Control_Error_ValueIsNotSet, "Bitte füllen Sie alle Eigenschaften aus!");

            // The delete question speaks of one entry ("den Eintrag"). DeleteAll on the next line
            // asks about all entries in the same sentence pattern.
            m_TranslationList.Add(TranslationType.Control_Question_Delete, "Möchten Sie den Eintrag wirklich unwiderruflich löschen?");
            m_TranslationList.Add(TranslationType.Control_Question_DeleteAll, "Möchten Sie alle Eintrage wirklich unwiderruflich löschen?");

            // This confirmation is a full sentence ending in a period, even though its key carries
            // the Control_Action prefix of the verb labels.
            m_TranslationList.Add(TranslationType.Control_Action_Save_Info, "Die Daten wurden gespeichert.");

            // The "\n" splits the message into two lines in the message box.
            m_TranslationList.Add(TranslationType.Control_Warning_Delete, "Der Eintrag kann nicht gelöscht werden.\nDer Datensatz wurde bereits an Server übertragen");

            // Mister maps to "Herr" and Miss on the next line to "Frau", the two German
            // salutations.
            m_TranslationList.Add(TranslationType.Common_Label_Mister, "Herr");
            m_TranslationList.Add(TranslationType.Common_Label_Miss, "Frau");
            // AddressUsageType is the short "Typ", while AddressType on the next line is the
            // longer "Art der Adresse". The two keys are not interchangeable.
            m_TranslationList.Add(TranslationType.Common_Label_AddressUsageType, "Typ");
            m_TranslationList.Add(TranslationType.Common_Label_AddressType, "Art der Adresse");
            // This text contains "ß". Like the umlaut entries, it relies on the source encoding
            // keeping that character.
            m_TranslationList.Add(TranslationType.Common_Label_Street, "Straße");
            m_TranslationList.Add(TranslationType.Common_Label_ZipCode, "Postleitzahl");
            m_TranslationList.Add(TranslationType.Common_Label_City, "Ort");
            m_TranslationList.Add(TranslationType.Common_Label_Country, "Land");
            // The slash combines salutation and title in one label, with spaces on both sides of
            // it.
            m_TranslationList.Add(TranslationType.Common_Label_PrefixTitle, "Anrede / Titel");
            m_TranslationList.Add(TranslationType.Common_Label_Forename, "Vorname");
            m_TranslationList.Add(TranslationType.Common_Label_Name, "Name");
            // Name2 and Name3 keep the key's own wording as the German text. They are still real
            // entries, so the fallback in GetTranslation does not apply to them.
            m_TranslationList.Add(TranslationType.Common_Label_Name2, "Name2");
            m_TranslationList.Add(TranslationType.Common_Label_Name3, "Name3");
            m_TranslationList.Add(TranslationType.Common_Label_Branche, "Branche");
            // The label is kept exactly as "UstID".
            m_TranslationList.Add(TranslationType.Common_Label_UstId, "UstID");
            m_TranslationList.Add(TranslationType.Common_Label_Phone, "Telefon");
            m_TranslationList.Add(TranslationType.Common_Label_MobilPhone, "Mobiltelefon");
            // The mail label "E-Mail" uses the hyphenated spelling.
            // TimeFlowDocReportPage_Page_NewEMailText spells it the same way.
            m_TranslationList.Add(TranslationType.Common_Label_Mail, "E-Mail");
            m_TranslationList.Add(TranslationType.Common_Label_Url, "URL");
            m_TranslationList.Add(TranslationType.Common_Label_Fax, "Fax");
            m_TranslationList.Add(TranslationType.Common_Label_Misc, "Sonstiges");
            m_TranslationList.Add(TranslationType.Common_Label_Link, "Verbindung");
            m_TranslationList.Add(TranslationType.Common_Label_Notice, "Notiz");
            // This no-results sentence is identical to ListProvider_Error_NothingFound. They are
            // two entries, so editing one does not update the other.
            m_TranslationList.Add(TranslationType.Common_Label_NoResults, "Es konnten keine Daten gefunden werden!");
            m_TranslationList.Add(TranslationType.Common_Label_TimeSpan, "Zeitraum");
            m_TranslationList.Add(TranslationType.Common_Label_Time, "Zeit");
            // "Kopieren" is an infinitive verb, even though the key sits among the Common_Label
            // nouns.
            m_TranslationList.Add(TranslationType.Common_Label_Copy, "Kopieren");

            // Person maps to "Privatperson" and Company to "Unternehmen".
            // Common_Title_Label_Company, two lines below, uses the different word "Mandant".
            m_TranslationList.Add(TranslationType.Common_Title_Type_Person, "Privatperson");
            m_TranslationList.Add(TranslationType.Common_Title_Type_Company, "Unternehmen");
            // "Mandant" here matches LoginPage_Label_Company. NewCustomerPage_Label_Company uses
            // "Mandanten/Firmen" instead.
            m_TranslationList.Add(TranslationType.Common_Title_Label_Company, "Mandant");
            m_TranslationList.Add(TranslationType.Common_Label_Catalog, "Katalog");
            // "Projekt" matches the start of Common_AddressRelationType_Project
            // ("Projektanschrift"). Both are separate literals.
            m_TranslationList.Add(TranslationType.Common_Label_Project, "Projekt");
            // The trailing space is part of the text, so whatever is appended follows it directly
            // with no extra separator. Keep the space when changing the text.
            m_TranslationList.Add(TranslationType.Common_Label_For, "für: ");
            // This text also ends with a space and is meant to have a value appended to it.
            m_TranslationList.Add(TranslationType.Common_Label_Number, "Nummer ");
            // The priority label fits with the three SchedulerTaskPage_ImportanceType texts
            // "Hoch", "Niedrig" and "Normal" further down.
            m_TranslationList.Add(TranslationType.Common_Label_Importance, "Priorität");
            m_TranslationList.Add(TranslationType.Common_Label_Settlement, "Abrechnungsart");
            // AppCalendar maps to the noun "Kalender". OtherSettingsPage_Frame_AppCalendar_Show
            // holds the full setting sentence.
            m_TranslationList.Add(TranslationType.Common_Label_AppCalendar, "Kalender");
            m_TranslationList.Add(TranslationType.Common_Label_Difference, "Differenz");
            // "Beschreibung" is repeated under several page keys, among them EditorPage,
            // FreeArticlePage, SchedulerPage and UserHistoryPage. Each copy is edited on its own.
            m_TranslationList.Add(TranslationType.Common_Label_Description, "Beschreibung");

            // The Delivery relation text is the same as Label_Address_Rel_Address_Delivery. Both
            // keys exist side by side, each with its own copy of the text.
            m_TranslationList.Add(TranslationType.Common_AddressRelationType_Delivery, "Lieferanschrift");
            m_TranslationList.Add(TranslationType.Common_AddressRelationType_Contact, "Ansprechpartner");
            m_TranslationList.Add(TranslationType.Common_AddressRelationType_Project, "Projektanschrift");
            // Billing here and Label_Address_Rel_Invoice_Recipient below both read
            // "Rechnungsanschrift".
            m_TranslationList.Add(TranslationType.Common_AddressRelationType_Billing, "Rechnungsanschrift");
            // The ServiceObject relation is called "Wartungsobjekt" here.
            // ServiceObjectPage_ServiceObject uses the different word "Anlage".
            m_TranslationList.Add(TranslationType.Common_AddressRelationType_ServiceObject, "Wartungsobjekt");
            m_TranslationList.Add(TranslationType.Label_Address_Rel_Address_Delivery, "Lieferanschrift");
            m_TranslationList.Add(TranslationType.Label_Address_Rel_Invoice_Recipient, "Rechnungsanschrift");

            // Short unit labels for hours, minutes, seconds and units of quantity.
            m_TranslationList.Add(TranslationType.Common_Short_Hours, "Std.");
            // Each short unit ends with a period, except the unit-of-quantity text "ME" two lines
            // below.
            m_TranslationList.Add(TranslationType.Common_Short_Minutes, "Min.");
            m_TranslationList.Add(TranslationType.Common_Short_Seconds, "Sek.");
            // "ME" matches the initials of "Mengeneinheit", which is the text of the ArticleUnit
            // labels elsewhere in this pack.
            m_TranslationList.Add(TranslationType.Common_Short_Unit, "ME");

            // "Erfassung" (recording) is also the text of TimeFlowIncidentPage_Label_MoreEmployee,
            // stored under that key separately.
            m_TranslationList.Add(TranslationType.Common_Title_Record, "Erfassung");

            // Each language name is written in German, the language of this pack.
            m_TranslationList.Add(TranslationType.LanguageConfigurationType_German, "Deutsch");
            // English is named in German as "Englisch", following the rule stated for this group.
            m_TranslationList.Add(TranslationType.LanguageConfigurationType_English, "Englisch");

            // The four font sizes run from small to extreme: "Klein", "Mittel", "Groß", "Extrem".
            m_TranslationList.Add(TranslationType.FontSizeConfigurationType_Small, "Klein");
            m_TranslationList.Add(TranslationType.FontSizeConfigurationType_Middle, "Mittel");
            m_TranslationList.Add(TranslationType.FontSizeConfigurationType_Big, "Groß");
            m_TranslationList.Add(TranslationType.FontSizeConfigurationType_Extreme, "Extrem");

            // Font names stay untranslated because they are used as names.
            m_TranslationList.Add(TranslationType.FontFamilyConfigurationType_Arial, "Arial");
            // "Arial Black" and "Comic Sans MS" keep their spaces and capitals exactly, since the
            // rule above treats them as names.
            m_TranslationList.Add(TranslationType.FontFamilyConfigurationType_ArialBlack, "Arial Black");
            m_TranslationList.Add(TranslationType.FontFamilyConfigurationType_ComicSansMs, "Comic Sans MS");

            // The colour options show only the plain German colour word and leave out the prefix
            // that is part of the enum member name.
            m_TranslationList.Add(TranslationType.BackColorConfigurationType_TelririxBlue, "Blau");
            m_TranslationList.Add(TranslationType.BackColorConfigurationType_TelririxGreen, "Grün");
            m_TranslationList.Add(TranslationType.BackColorConfigurationType_TelririxRed, "Rot");
            m_TranslationList.Add(TranslationType.BackColorConfigurationType_TelririxOrange, "Orange");

            // Display texts for the options of the connection settings.
            m_TranslationList.Add(TranslationType.PublicServerConfigurationType_None, "Keine");
            m_TranslationList.Add(TranslationType.PublicServerConfigurationType_DirectProxy, "Eigene Proxy");
            // The third option keeps its proxy name untranslated and adds the English word
            // "Proxy", as "Eigene Proxy" on the line above does.
            m_TranslationList.Add(TranslationType.PublicServerConfigurationType_CalnotorProxy, "Calnotor Proxy");
            // The Enabled and Disabled texts for several settings are stored as separate entries
            // with the same words, so each setting can be reworded on its own.
            m_TranslationList.Add(TranslationType.DebugModeConfigurationType_Enabled, "Aktiviert");
            // The DebugMode pair matches Control_Action_Enabled and Control_Action_Disabled word
            // for word.
            m_TranslationList.Add(TranslationType.DebugModeConfigurationType_Disabled, "Deaktiviert");
            m_TranslationList.Add(TranslationType.SavePicturesInGaleryConfigurationType_Enabled, "Aktiviert");
            // The gallery option's Disabled text is also plain "Deaktiviert". Nothing in it names
            // the gallery.
            m_TranslationList.Add(TranslationType.SavePicturesInGaleryConfigurationType_Disabled, "Deaktiviert");
            m_TranslationList.Add(TranslationType.LoginAfterAppResumeConfigurationType_Enabled, "Aktiviert");
            // The resume-login pair closes the run of identical Enabled/Disabled pairs that begins
            // with the debug mode.
            m_TranslationList.Add(TranslationType.LoginAfterAppResumeConfigurationType_Disabled, "Deaktiviert");

            m_TranslationList.Add(TranslationType.ShowArticlesInReportConfigurationType_Enabled, "Aktiviert");
            // The report-articles pair repeats the same two words for one more setting.
            m_TranslationList.Add(TranslationType.ShowArticlesInReportConfigurationType_Disabled, "Deaktiviert");

            // Options for how long entries are kept before cleanup. The wording of each option has
            // to match how long that option actually waits.
            m_TranslationList.Add(TranslationType.DeleteDatabaseTrashConfigurationType_Never, "Nie");
            // One month is written out in words ("einem Monat"), while the six- and twelve-month
            // options below use digits.
            m_TranslationList.Add(TranslationType.DeleteDatabaseTrashConfigurationType_OneMonth, "Nach einem Monat");
            m_TranslationList.Add(TranslationType.DeleteDatabaseTrashConfigurationType_SixMonth, "Nach 6 Monaten");
            // "Nach 12 Monaten" completes the set of four cleanup options: never, one, six and
            // twelve months.
            m_TranslationList.Add(TranslationType.DeleteDatabaseTrashConfigurationType_TwelveMonth, "Nach 12 Monaten");

            // One week uses the singular "Woche" and two weeks use the plural "Wochen". Both use
            // digits.
            m_TranslationList.Add(TranslationType.FutureAppointmentConfigurationType_OneWeek, "Nach 1 Woche");
            m_TranslationList.Add(TranslationType.FutureAppointmentConfigurationType_TwoWeek, "Nach 2 Wochen");

            // The text contains a version number, which has to be updated by hand whenever the
            // displayed version changes.
            m_TranslationList.Add(TranslationType.AboutPage_Page_Title, "Über TELRIRIX-Mobil 4.1");
            // The About page's general frame is "Allgemein". Its other frames follow with
            // resources, database and version.
            m_TranslationList.Add(TranslationType.AboutPage_Frame_Header, "Allgemein");
            // The key name has a typo ("Avout"). Lookups must use this spelling exactly.
            m_TranslationList.Add(TranslationType.AvoutPage_Frame_Resource, "Resourcen");
            m_TranslationList.Add(TranslationType.AboutPage_Frame_Database, "Datenbank");
            // The version frame shows "Informationen", the same text as
            // Control_Output_Information.
            m_TranslationList.Add(TranslationType.AboutPage_Frame_Version, "Informationen");
            // A multi-line block. Each "\n" starts a new line, and the trailing "\n" leaves an
            // empty line at the end.
            m_TranslationList.Add(TranslationType.AboutPage_Label_Address,
                "Muster GmbH\nElektrotechnik & Softwareentwicklung\nBeispielstraße 1\nD-12345 Musterstadt\n");
            // The disclaimer has a web address inside single quotes. The quotes are literal
            // characters in the text and are not string delimiters.
            m_TranslationList.Add(TranslationType.AboutPage_Label_Disclaimer,
                "Die verwendeten Icons wurden teilweise von 'https://icons8.com' bezogen");
            // The three schema labels keep the English word "Schema", and two of them keep English
            // words after it ("Counter", "Status" is German-compatible).
            m_TranslationList.Add(TranslationType.AboutPage_Label_SchemaVersion, "Schema Version");
            m_TranslationList.Add(TranslationType.AboutPage_Label_SchemaCount, "Schema Counter");
            m_TranslationList.Add(TranslationType.AboutPage_Label_SchemaState, "Schema Status");
            m_TranslationList.Add(TranslationType.AboutPage_Label_Version, "Version");
            // "Versionsdatum" is one compound word. The Version label on the line above is the
            // bare word.
            m_TranslationList.Add(TranslationType.AboutPage_Label_VersionDate, "Versionsdatum");

            // InvalidArticle reports an article that does not exist at all. InvalidStockArticle on
            // the next line reports one that is missing from the current stock.
            m_TranslationList.Add(TranslationType.ArticleBookingPage_Message_InvalidArticle, "Dieser Artikel existiert nicht!");
            // This sentence is also the first line of
            // StocktakePage_Question_AddInvalidArticleInStocktakePos. That literal is separate and
            // does not follow edits made here.
            m_TranslationList.Add(TranslationType.ArticleBookingPage_Message_InvalidStockArticle, "Dieser Artikel ist in dem aktuellen Lager nicht vorhanden!");

            // The editor page's Description, Room and Text labels are plain nouns without
            // separators.
            m_TranslationList.Add(TranslationType.EditorPage_Label_Description, "Beschreibung");
            m_TranslationList.Add(TranslationType.EditorPage_Label_Room, "Raum");
            m_TranslationList.Add(TranslationType.EditorPage_Label_Text, "Text");

            // The article page title ends in "-ansicht" (view), the same pattern as CustomerPage
            // ("Kundenansicht") and CIncidentPage ("Vorgangsansicht").
            m_TranslationList.Add(TranslationType.ArticlePage_Page_Title, "Artikelansicht");
            m_TranslationList.Add(TranslationType.ArticlePage_Frame_Data, "Artikeldaten");
            m_TranslationList.Add(TranslationType.ArticlePage_Frame_Pricedata, "Preisdaten");
            m_TranslationList.Add(TranslationType.ArticlePage_Frame_ShortText, "Kurztext");
            m_TranslationList.Add(TranslationType.ArticlePage_Frame_LongText, "Langtext");
            // Frame_Info maps to "Sonstiges" (other), as CustomerPage_Frame_Info and
            // CIncidentPage_Frame_Info do.
            m_TranslationList.Add(TranslationType.ArticlePage_Frame_Info, "Sonstiges");
            m_TranslationList.Add(TranslationType.ArticlePage_Label_Number, "Artikelnummer");
            // The slash joins "Deaktiviert" and "Gesperrt" (blocked), so one label covers both
            // states.
            m_TranslationList.Add(TranslationType.ArticlePage_Label_Disabled, "Deaktiviert/Gesperrt");
            // CustomNumber and CustomSearchkey on the next line both start with "Benutzer" (user).
            m_TranslationList.Add(TranslationType.ArticlePage_Label_CustomNumber, "Benutzer Artikelnummer");
            m_TranslationList.Add(TranslationType.ArticlePage_Label_CustomSearchkey, "Benutzer Suchbegriff");
            // "EAN" stays as the standard barcode abbreviation.
            // TimeFlowArticleTemplate_Label_Number repeats it inside a longer label.
            m_TranslationList.Add(TranslationType.ArticlePage_Label_Ean, "EAN");
            m_TranslationList.Add(TranslationType.ArticlePage_Label_Searchkey, "Suchbegriff");
            m_TranslationList.Add(TranslationType.ArticlePage_Label_SalePrice, "Verkaufspreis");
            // SalePriceUnit and Priceunit have the same text, but they are different keys.
            m_TranslationList.Add(TranslationType.ArticlePage_Label_SalePriceUnit, "Preiseinheit");
            // SaleListPrice ("Listenpreis") sits between the two "Preiseinheit" entries, and its
            // text is distinct from them.
            m_TranslationList.Add(TranslationType.ArticlePage_Label_SaleListPrice, "Listenpreis");
            m_TranslationList.Add(TranslationType.ArticlePage_Label_Priceunit, "Preiseinheit");
            // ArticleUnit is "Mengeneinheit", the same as FreeArticlePage_Label_ArticleUnit.
            m_TranslationList.Add(TranslationType.ArticlePage_Label_ArticleUnit, "Mengeneinheit");

            // The list provider's empty-result text matches Common_Label_NoResults exactly.
            m_TranslationList.Add(TranslationType.ListProvider_Error_NothingFound, "Es konnten keine Daten gefunden werden!");

            // The free article title means "free article position". The labels that follow belong
            // to the same page.
            m_TranslationList.Add(TranslationType.FreeArticlePage_Page_Title, "Freie Artikelposition");
            m_TranslationList.Add(TranslationType.FreeArticlePage_Label_Article, "Artikel");
            // "Scannen" is shared in wording with StockBookingPage_Button_Scan. The two are
            // separate entries.
            m_TranslationList.Add(TranslationType.FreeArticlePage_Label_Scan, "Scannen");
            m_TranslationList.Add(TranslationType.FreeArticlePage_Label_Description, "Beschreibung");
            m_TranslationList.Add(TranslationType.FreeArticlePage_Label_ArticleUnit, "Mengeneinheit");
            // Abbreviated so the label fits in a narrow field.
            m_TranslationList.Add(TranslationType.FreeArticlePage_Label_ArticleNrSearchKey, "Art. Nr/Matchcode");
            // This question is about saving a scanned article, and it ends with a question mark.
            m_TranslationList.Add(TranslationType.FreeArticlePage_Question_SaveScannedArticle, "Möchten Sie den eingescannten Artikel speichern?");
            m_TranslationList.Add(TranslationType.FreeArticlePage_Error_ValueNotFound, "Bitte füllen Sie alle Eigenschaften aus!");
            // The three "NotZero" keys, here and on the next two lines, ask for a valid price,
            // price unit and quantity. The texts do not mention zero.
            m_TranslationList.Add(TranslationType.FreeArticlePage_Error_PriceNotZero, "Bitte geben Sie einen gültigen Preis ein!");
            m_TranslationList.Add(TranslationType.FreeArticlePage_Error_PriceUnitNotZero, "Bitte geben Sie eine gültige Preiseinheit ein!");
            m_TranslationList.Add(TranslationType.FreeArticlePage_Error_QuantityNotZero, "Bitte geben Sie eine gültige Menge ein!");
            // The two sentences are on separate lines because of "\n".
            m_TranslationList.Add(TranslationType.FreeArticlePage_Info_Article_Found, "Artikel gefunden.\nDie Daten wurden gespeichert");

            // The scheduler filter reuses the "show own" wording, but as its own key.
            m_TranslationList.Add(TranslationType.FilterItemDialog_CIncident_ShowOwn, "Zeige meine eigenen");
            m_TranslationList.Add(TranslationType.FilterItemDialog_CIncident_ShowOpened, "Zeige die offenen");
            m_TranslationList.Add(TranslationType.FilterItemDialog_CIncident_ShowClosed, "Zeige die geschlossenen");
            m_TranslationList.Add(TranslationType.FilterItemDialog_Scheduler_ShowOwn, "Zeige meine eigenen");
            // The customer filters say "Zeige alle Kunden" and "Zeige alle Interessenten", using
            // the plurals of Control_Output_Customer and Control_Output_Interested.
            m_TranslationList.Add(TranslationType.FilterItemDialog_Customer_ShowCustomers, "Zeige alle Kunden");
            m_TranslationList.Add(TranslationType.FilterItemDialog_Customer_ShowInteresents, "Zeige alle Interessenten");
            // "Favoriten" is the plural of Control_Output_Favourite ("Favorit").
            // Filter_Article_Favorite repeats the plural alone.
            m_TranslationList.Add(TranslationType.FilterItemDialog_Article_ShowFavorites, "Zeige alle Favoriten");

            // Filter_All is the bare "Alle", and the appointment and CIncident filters after it
            // are short inflected adjectives or nouns.
            m_TranslationList.Add(TranslationType.Filter_All, "Alle");
            m_TranslationList.Add(TranslationType.Filter_Appointment_Date, "Datum");
            // DeleteDate reads "Datum löschen" (clear date), a verb phrase, unlike the noun
            // "Datum" on the line above.
            m_TranslationList.Add(TranslationType.Filter_Appointment_DeleteDate, "Datum löschen");
            m_TranslationList.Add(TranslationType.Filter_Appointment_MineOnly, "Meine");
            m_TranslationList.Add(TranslationType.Filter_Appointment_CIncidentOnly, "Vorgänge");
            m_TranslationList.Add(TranslationType.Filter_Appointment_UndoneOnly, "Unerledigte");
            m_TranslationList.Add(TranslationType.Filter_CIncident_NewCIncidentOnly, "Neue Vorgänge");
            // Accepted uses the inflected "Bestätigte". Control_Stat_Accept holds the uninflected
            // "Bestätigt".
            m_TranslationList.Add(TranslationType.Filter_CIncident_Accepted, "Bestätigte");
            m_TranslationList.Add(TranslationType.Filter_CIncident_ActivCIncident, "Aktive Vorgänge");
            m_TranslationList.Add(TranslationType.Filter_CIncident_Closed, "Abgeschlossene");
            m_TranslationList.Add(TranslationType.Filter_Customer_Interessent, "Interessenten");
            m_TranslationList.Add(TranslationType.Filter_Customer, "Kunden");
            m_TranslationList.Add(TranslationType.Filter_Article_Favorite, "Favoriten");
            // InStock maps to "Lagerartikel" (stock article), and InStockPlace on the next line is
            // a full phrase about filtering by place.
            m_TranslationList.Add(TranslationType.Filter_Article_InStock, "Lagerartikel");
            m_TranslationList.Add(TranslationType.Filter_Article_InStockPlace, "Filtern nach Lagerort");
            // This label and Filter_Company_Select on the next line end in " - Auswahl"
            // (selection), with spaces around the hyphen.
            m_TranslationList.Add(TranslationType.Filter_Article_Catalog_Select, "Lieferant / Katalog - Auswahl");
            // The company selection label belongs with Filter_Warning_Company_Select_Text, which
            // asks the user to pick the right company.
            m_TranslationList.Add(TranslationType.Filter_Company_Select, "Mandant - Auswahl");
            // This is a long string literal split over two source lines. It is a single argument.
            m_TranslationList.Add(TranslationType.Filter_Warning_Company_Select_Text,
                "Die Adresse des Mitarbeiters ist in mehreren Mandanten vorhanden. Bitte wählen Sie hier den richtigen Mandant/Firmen aus.");

            // The customer and employee satisfaction titles differ. The three rating texts below
            // are worded for satisfaction in general.
            m_TranslationList.Add(TranslationType.CustomerSatisfactionDialog_Page_Title, "Kundenzufriedenheit");
            m_TranslationList.Add(TranslationType.EmployeeSatisfactionDialog_Page_Title, "Techniker Zufriedenheit");
            // The ratings run from "Sehr zufrieden" (very satisfied) through "Zufrieden" to "Nicht
            // zufrieden".
            m_TranslationList.Add(TranslationType.CustomerSatisfactionDialog_Type_Excellent, "Sehr zufrieden");
            m_TranslationList.Add(TranslationType.CustomerSatisfactionDialog_Type_Avarage, "Zufrieden");
            m_TranslationList.Add(TranslationType.CustomerSatisfactionDialog_Type_Poor, "Nicht zufrieden");
            // WorkDone is a yes/no question ending with "?", like TimeFlowReportPage_WorkDone.
            m_TranslationList.Add(TranslationType.CustomerSatisfactionDialog_WorkDone, "Sind die Arbeiten abgeschlossen?");
            m_TranslationList.Add(TranslationType.CustomerSatisfactionDialog_Error_NoSatisfactionSelect,
                "Bitte wählen Sie die Kundenzufriedenheit für die erledigten Arbeiten!");

            // The overlay text has no final punctuation, unlike most of the full sentences in this
            // pack.
            m_TranslationList.Add(TranslationType.ScannerProvider_Label_DefaultOverlayTopText,
                "Bitte Scannen Sie einen passenden Code");

            // The torch label names the scanner light explicitly, in one hyphenated compound.
            m_TranslationList.Add(TranslationType.ScannerProvider_Label_TorchOn, "Scanner-Taschenlampe einschalten");

            // The record page title "Zeiterfassung" (time recording) is also the title of
            // TimeFlowIncidentPage_Page_Title.
            m_TranslationList.Add(TranslationType.TimeFlowRecordPage_Page_Title, "Zeiterfassung");
            // Employee keys across this pack map to "Techniker" (technician), not to a general
            // word for employee.
            m_TranslationList.Add(TranslationType.TimeFlowRecordPage_Frame_Employee, "Techniker");
            // TimeType is "Stundenart" throughout, here and in the incident, employee and overview
            // pages.
            m_TranslationList.Add(TranslationType.TimeFlowRecordPage_Frame_TimeType, "Stundenart");
            m_TranslationList.Add(TranslationType.TimeFlowRecordPage_Frame_CIncident, "Vorgang");
            m_TranslationList.Add(TranslationType.TimeFlowRecordPage_Frame_WorkTime, "Arbeitszeit");
            m_TranslationList.Add(TranslationType.TimeFlowRecordPage_Frame_PauseTime, "Pausenzeit");
            // "A/M" appears throughout this pack as a fixed abbreviation. Keep it the same
            // everywhere it is used.
            m_TranslationList.Add(TranslationType.TimeFlowRecordPage_Question_Book, "Buchen (A/M)");
            // Delete on this page is "Verwerfen" (discard), not "Löschen".
            m_TranslationList.Add(TranslationType.TimeFlowRecordPage_Question_Delete, "Verwerfen");
            // The three NoEmployee, NoTimeType and NoCIncident errors share the pattern "Bitte
            // wählen Sie ... aus!".
            m_TranslationList.Add(TranslationType.TimeFlowRecordPage_Error_NoEmployee, "Bitte wählen Sie einen Techniker aus!");
            m_TranslationList.Add(TranslationType.TimeFlowRecordPage_Error_NoTimeType, "Bitte wählen Sie eine Stundenart aus!");
            m_TranslationList.Add(TranslationType.TimeFlowRecordPage_Error_NoCIncident, "Bitte wählen Sie einen Vorgang aus!");
            // This text is shown exactly as stored, including its spelling.
            m_TranslationList.Add(TranslationType.TimeFlowRecordPage_Output_SuccessBooked, "Die Stunden wurden erfoglreich auf den Vorgang gebucht!");
            // HistoryStart ends with three dots and HistoryEnd on the next line with an
            // exclamation mark.
            m_TranslationList.Add(TranslationType.TimeFlowRecordPage_Output_HistoryStart, "Die Zeiterfassung wurde gestartet...");
            m_TranslationList.Add(TranslationType.TimeFlowRecordPage_Output_HistoryEnd, "Die Zeiterfassung wurde beendet!");
            // A fragment with no leading space. The caller adds the thing being noted in front of
            // it.
            m_TranslationList.Add(TranslationType.TimeFlowRecordPage_Output_RowAdded, "wurde vermerkt");
            // This started notice is a shorter sentence than AutoTimeFrame_Notification_Started
            // below, which adds an instruction on a second line.
            m_TranslationList.Add(TranslationType.TimeFlowRecordPage_Notification_Started, "Die Zeiterfassung ist aktiv!");

            // The "\n" separates the warning from the instruction that follows it.
            m_TranslationList.Add(TranslationType.AutoTimeFrame_Notification_Started,
                "Die Auto - Zeiterfassung ist noch aktiv!\nWählen Sie jetzt Buchen (A/M) um die erfasste Zeit zum Speichern.");

            // The employee page title means unproductive working times. Its labels reuse
            // "Techniker", "Stundenart" and "Datum".
            m_TranslationList.Add(TranslationType.TimeFlowEmployeePage_Page_Title, "Arbeitszeiten unproduktiv");
            m_TranslationList.Add(TranslationType.TimeFlowEmployeePage_Label_Employee, "Techniker");
            m_TranslationList.Add(TranslationType.TimeFlowEmployeePage_Label_TimeType, "Stundenart");
            m_TranslationList.Add(TranslationType.TimeFlowEmployeePage_Label_Date, "Datum");
            // DateFrom reads "Start (Datum)". The date hint sits in parentheses after the word.
            m_TranslationList.Add(TranslationType.TimeFlowEmployeePage_Label_DateFrom, "Start (Datum)");
            // The "Start"/"End" label pair. The text is kept as stored.
            m_TranslationList.Add(TranslationType.TimeFlowEmployeePage_Label_DateTo, "End (Datum)");
            // "Fehlzeit/en" covers both singular and plural with a slash, the same as
            // TimeFlowEmployeeListPage_Label_FailTime.
            m_TranslationList.Add(TranslationType.TimeFlowEmployeePage_Title_FailTime, "Fehlzeit/en");
            // The doubled punctuation at the end is part of the shown text.
            m_TranslationList.Add(TranslationType.TimeFlowEmployeePage_Question_BookEmployeeTime,
                "Möchten Sie die Mitarbeiterzeit wirklich abschließen?!");
            // The correction question is about undoing a finished booking. SOrderPage,
            // StockBookingPage, StocktakePage and OSMPage have matching BookCorrection texts.
            m_TranslationList.Add(TranslationType.TimeFlowEmployeePage_Question_BookCorrection,
                "Möchten Sie die abgeschlossene Buchung wirklich rückgängig machen?");
            // The wording is close to Filter_Warning_Company_Select_Text but ends by asking for an
            // employee, not a company.
            m_TranslationList.Add(TranslationType.TimeFlowEmployeePage_Warning_LastLoggedUserEmployee,
                "Die Adresse des Mitarbeiters ist in mehreren Mandanten vorhanden. Bitte wählen Sie hier den richtigen Mitarbeiter aus.");

            // The list page title is "Fehlzeiterfassung" (absence recording), one compound word.
            m_TranslationList.Add(TranslationType.TimeFlowEmployeeListPage_Page_Title, "Fehlzeiterfassung");
            m_TranslationList.Add(TranslationType.TimeFlowEmployeeListPage_Label_FailTime, "Fehlzeit/en");
            m_TranslationList.Add(TranslationType.TimeFlowEmployeeListPage_Label_Employee, "Techniker");

            // The charge page title uses the slash form "Pauschale/n", and the label below uses
            // the plain plural "Pauschalen".
            m_TranslationList.Add(TranslationType.TimeFlowChargePage_Page_Title, "Pauschale/n");
            m_TranslationList.Add(TranslationType.TimeFlowChargePage_Label_ArticleCharge, "Pauschalen");
            // The charge error follows the "Bitte wählen Sie ... aus!" pattern used by the other
            // selection errors.
            m_TranslationList.Add(TranslationType.TimeFlowChargePage_Error_TimeChargeNotNull, "Bitte wählen Sie eine Pauschale aus!");

            // Shown when a record has no positions. BookingDetail has a variant that says
            // "gebucht" instead of "gespeichert".
            m_TranslationList.Add(TranslationType.TimeFlowTimePage_Page_NoTimeFlowPos,
                "Die aktuelle Erfassung beinhaltet keine Positionen! Sie kann deshalb nicht gespeichert werden.");
            // TimeFrom and TimeTo read "Uhrzeit von" and "Uhrzeit bis". TimeFlowIncidentPage
            // repeats both texts under its own keys.
            m_TranslationList.Add(TranslationType.TimeFlowTimePage_Label_TimeFrom, "Uhrzeit von");
            m_TranslationList.Add(TranslationType.TimeFlowTimePage_Label_TimeTo, "Uhrzeit bis");
            // "Ganztägig" (all day) also serves SchedulerPage_Label_IsAllDay.
            m_TranslationList.Add(TranslationType.TimeFlowTimePage_Label_AllDay, "Ganztägig");
            // The text says the start time must not be smaller than the end time. The key name
            // says the opposite. Change the text only together with the check that raises it.
            m_TranslationList.Add(TranslationType.TimeFlowTimePage_Error_StartTimeSmallerThenEndTime,
                "Die Startzeit darf nicht kleiner als die Endzeit sein!");

            // The incident page shares its title "Zeiterfassung" with the record page.
            m_TranslationList.Add(TranslationType.TimeFlowIncidentPage_Page_Title, "Zeiterfassung");
            m_TranslationList.Add(TranslationType.TimeFlowIncidentPage_Label_TimeType, "Stundenart");
            m_TranslationList.Add(TranslationType.TimeFlowIncidentPage_Label_Employee, "Techniker");
            m_TranslationList.Add(TranslationType.TimeFlowIncidentPage_Label_TimeFrom, "Uhrzeit von");
            m_TranslationList.Add(TranslationType.TimeFlowIncidentPage_Label_TimeTo, "Uhrzeit bis");
            // TaxEmployee is shown as "Überstunden" (overtime), and TaxCustomer below as an hourly
            // customer surcharge.
            m_TranslationList.Add(TranslationType.TimeFlowIncidentPage_Label_TaxEmployee, "Überstunden");
            m_TranslationList.Add(TranslationType.TimeFlowIncidentPage_Label_TaxCustomer, "Stundenzuschlag (Kunde)");
            // MoreEmployee maps to "Erfassung", the same text as Common_Title_Record.
            m_TranslationList.Add(TranslationType.TimeFlowIncidentPage_Label_MoreEmployee, "Erfassung");
            // TimeWorkTag uses the slash plural "Tätigkeit/en", and OneTimeWorkTag on the next
            // line the plain singular.
            m_TranslationList.Add(TranslationType.TimeFlowIncidentPage_Label_TimeWorkTag, "Tätigkeit/en");
            m_TranslationList.Add(TranslationType.TimeFlowIncidentPage_Label_OneTimeWorkTag, "Tätigkeit");
            // The trailing space is there so a weekday or date can be appended directly.
            m_TranslationList.Add(TranslationType.TimeFlowIncidentPage_Label_Output_Today, "Heute ist ");
            // UseWorkValue is a short verb phrase for a toggle-style label, with no final
            // punctuation.
            m_TranslationList.Add(TranslationType.TimeFlowIncidentPage_Label_UseWorkValue, "Arbeitswert verwenden");
            // This text has no final punctuation. Anything appended follows the last word
            // directly.
            m_TranslationList.Add(TranslationType.TimeFlowIncidentPage_Error_TimeOverflow,
                "Die eingegebene Zeit überschneidet sich mit der Arbeitszeit von Auftrag/Vorgang");
            // These two errors repeat the texts of TimeFlowRecordPage_Error_NoEmployee and
            // _NoTimeType under separate keys.
            m_TranslationList.Add(TranslationType.TimeFlowIncidentPage_Error_EmployeeNotNull, "Bitte wählen Sie einen Techniker aus!");
            m_TranslationList.Add(TranslationType.TimeFlowIncidentPage_Error_TimeTypeNotNull, "Bitte wählen Sie eine Stundenart aus!");
            // The too-short error ends with "!" like the other errors of this page.
            m_TranslationList.Add(TranslationType.TimeFlowIncidentPage_Error_WorkTimeToShort, "Die eingegebene Arbeitszeit ist zu kurz!");
            // The key name refers to a sum over activities. The message describes the assigned
            // total exceeding the recorded hours.
            m_TranslationList.Add(TranslationType.TimeFlowIncidentPage_Error_TimeWorkTagSum,
                "Die gesamt Summe der zugewiesenen Zeiten an Tätigkeiten ist größer als die erfasste Stunden.");

            // The customer page frames that follow split customer data, address, notes, other
            // data, linked addresses and contact data.
            m_TranslationList.Add(TranslationType.CustomerPage_Page_Title, "Kundenansicht");
            // The text is kept as stored.
            m_TranslationList.Add(TranslationType.CustomerPage_Blocked_Notification, "Kunde ist geperrt");
            m_TranslationList.Add(TranslationType.CustomerPage_Frame_Data, "Kundendaten");
            m_TranslationList.Add(TranslationType.CustomerPage_Frame_Address, "Kundenanschrift");
            m_TranslationList.Add(TranslationType.CustomerPage_Frame_Notes, "Notizen");
            m_TranslationList.Add(TranslationType.CustomerPage_Frame_Info, "Sonstiges");
            // MoreAddress reads "Zugehörige Adressen" (related addresses), a plural label.
            m_TranslationList.Add(TranslationType.CustomerPage_Frame_MoreAddress, "Zugehörige Adressen");
            m_TranslationList.Add(TranslationType.CustomerPage_Frame_ContactData, "Kontaktdaten");
            // "Kundennummer" is also the text of CIncidentPage_Label_CustomerNumber.
            m_TranslationList.Add(TranslationType.CustomerPage_Label_Number, "Kundennummer");
            m_TranslationList.Add(TranslationType.CustomerPage_Label_Companyname, "Firmenname");
            m_TranslationList.Add(TranslationType.CustomerPage_Label_Givenname, "Vorname");
            m_TranslationList.Add(TranslationType.CustomerPage_Label_Surname, "Nachname");
            m_TranslationList.Add(TranslationType.CustomerPage_Label_IsInterested, "Interessent");
            // IsPrivate is "Privatkunde", the same as NewCustomerPage_Label_PrivateCustomer.
            m_TranslationList.Add(TranslationType.CustomerPage_Label_IsPrivate, "Privatkunde");
            m_TranslationList.Add(TranslationType.CustomerPage_Label_CustomerManager, "Kundenbetreuer");
            // The counterpart label matches Common_AddressRelationType_Contact
            // ("Ansprechpartner").
            m_TranslationList.Add(TranslationType.CustomerPage_Label_CustomerCounterpart, "Ansprechpartner");
            m_TranslationList.Add(TranslationType.CustomerPage_Menu_Scheduler, "Termine");
            m_TranslationList.Add(TranslationType.CustomerPage_Menu_History, "Historie");
            // The menu entry "Neuer Vorgang" matches NewIncidentPage_Page_Title word for word.
            m_TranslationList.Add(TranslationType.CustomerPage_Menu_NewCIncident, "Neuer Vorgang");

            // The customer scheduler title and frame are the same as the CIncidentScheduler
            // entries. Both pairs are stored separately.
            m_TranslationList.Add(TranslationType.CustomerSchedulerPage_Page_Title, "Verknüpfte Termine");
            m_TranslationList.Add(TranslationType.CustomerSchedulerPage_Frame_Scheduler, "Termin");

            // The history title "Kundenhistorie" parallels CIncidentHistoryPage_Page_Title
            // ("Vorgangshistorie").
            m_TranslationList.Add(TranslationType.CustomerHistoryPage_Page_Title, "Kundenhistorie");
            m_TranslationList.Add(TranslationType.CustomerHistoryPage_Frame_Cincident, "Vorgang");

            // The wrong-value error speaks of quantity ("Menge") and ends with "!".
            m_TranslationList.Add(TranslationType.QuantityInputDialog_Error_WrongValue, "Die eingegebene Menge ist ungültig!");
            m_TranslationList.Add(TranslationType.QuantityInputDialog_Button_Details, "Details");
            // NoDetailsFound has no final punctuation.
            m_TranslationList.Add(TranslationType.QuantityInputDialog_Label_NoDetailsFound, "Es wurden keine Details hinterlegt");
            // This is a composite format string. {0} is the article and {1} is the stock.
            // string.Format throws FormatException if fewer than two arguments are passed.
            m_TranslationList.Add(TranslationType.QuantityInputDialog_Message_StockArticle_NoFound,
                "Artikel '{0}' wurde im Lager '{1}' nicht gefunden!");
            // Four placeholders: {0} is the requested quantity, {1} the available quantity, {2}
            // the article and {3} the stock. For example, 5, 3, "A", "L" gives "Menge 5
            // überschreitet die Verfügbare Menge 3 von Artikel 'A' in Lager 'L'". Keep the index
            // numbers in step with the arguments the caller passes.
            m_TranslationList.Add(TranslationType.QuantityInputDialog_Message_StockArticleQuantity_Exceeded,
                "Menge {0} überschreitet die Verfügbare Menge {1} von Artikel '{2}' in Lager '{3}'");

            // CIncident page title. The frames and menu entries below all belong to this page.
            m_TranslationList.Add(TranslationType.CIncidentPage_Page_Title, "Vorgangsansicht");
            // This notice is also the first line of CIncidentPage_Message_Unconfirmed. Keep both
            // in step when rewording.
            m_TranslationList.Add(TranslationType.CIncidentPage_State_Notification, "Dieser Vorgang ist unbestätigt!");
            m_TranslationList.Add(TranslationType.CIncidentPage_Frame_Data, "Vorgangsdaten");
            m_TranslationList.Add(TranslationType.CIncidentPage_Frame_Subject, "Betreff");
            m_TranslationList.Add(TranslationType.CIncidentPage_Frame_Notes, "Notizen");
            m_TranslationList.Add(TranslationType.CIncidentPage_Frame_Info, "Sonstiges");
            m_TranslationList.Add(TranslationType.CIncidentPage_Frame_Address, "Anschrift");
            // "Einsatzort" (work site) is also used inside
            // CIncidentPage_Message_ChangeDeliveryAddressRel and the related question text.
            m_TranslationList.Add(TranslationType.CIncidentPage_Frame_WorkAddress, "Einsatzort");
            m_TranslationList.Add(TranslationType.CIncidentPage_Frame_ContactInfo, "Erreichbarkeit");
            m_TranslationList.Add(TranslationType.CIncidentPage_Frame_AppointmentInfo, "Termin-Info");
            // SOrder frame uses the slash plural "Bestellung/en". The menu entry below uses the
            // singular "Bestellung".
            m_TranslationList.Add(TranslationType.CIncidentPage_Frame_SOrder, "Bestellung/en");
            // This frame and the TimeFlow menu entry on the next line both contain the fixed "A/M"
            // abbreviation.
            m_TranslationList.Add(TranslationType.CIncidentPage_Frame_OsmWithoutTimeFlow, "Aufmaß ohne A/M");
            m_TranslationList.Add(TranslationType.CIncidentPage_Menu_TimeFlow, "Erfassung (A/M)");
            m_TranslationList.Add(TranslationType.CIncidentPage_Menu_FollowCIncident, "Folgeauftrag");
            m_TranslationList.Add(TranslationType.CIncidentPage_Menu_SOrder, "Bestellung");
            // StockBooking menu reads "Mobil Lagerentnahme". StockBookingPage_Page_Title is the
            // shorter "Lagerentnahme".
            m_TranslationList.Add(TranslationType.CIncidentPage_Menu_StockBooking, "Mobil Lagerentnahme");
            m_TranslationList.Add(TranslationType.CIncidentPage_Menu_Scheduler, "Termine");
            m_TranslationList.Add(TranslationType.CIncidentPage_Menu_TakePhoto, "Fotos");
            // Annex is "Unterlagen" (documents). The CIncidentPage_Annex_* labels at the end of
            // this group name the file columns.
            m_TranslationList.Add(TranslationType.CIncidentPage_Menu_Annex, "Unterlagen");
            m_TranslationList.Add(TranslationType.CIncidentPage_Label_Number, "Vorgangsnummer");
            m_TranslationList.Add(TranslationType.CIncidentPage_Label_CustomerNumber, "Kundennummer");
            // The two image import texts name the source: the device gallery here and the camera
            // on the next line.
            m_TranslationList.Add(TranslationType.CIncidentPage_Label_ImageImportFromGalery, "Von der Geräte Galerie");
            m_TranslationList.Add(TranslationType.CIncidentPage_Label_ImageImportFromCamera, "Von der Kamera aufgenommen");
            // The question goes on a new line below the notice.
            m_TranslationList.Add(TranslationType.CIncidentPage_Message_Unconfirmed,
                "Dieser Vorgang ist unbestätigt!\nWollen Sie ihn jetzt bestätigen?");
            // ChangeDeliveryAddressRel is a short action label. The longer question with the
            // warning sits two entries below.
            m_TranslationList.Add(TranslationType.CIncidentPage_Message_ChangeDeliveryAddressRel, "Einsatzort ändern");
            // Two lines separated by "\n": the missing-address notice, then the offer to create a
            // new address.
            m_TranslationList.Add(TranslationType.CIncidentPage_Message_NoDeliveryAddressRel,
                "Es wurde keine Projektanschrift bzw. Lieferanschrift oder Wartungsobjekt gefunden.\nWollen Sie eine neue Anschrift anlegen?");
            // "\n\n" leaves an empty line before the final question.
            m_TranslationList.Add(TranslationType.CIncidentPage_Message_ChangeDeliveryAddressRelQuestion,
                "Wollen Sie den Einsatzort ändern?\nDie Änderung kann nicht mehr rückgängig gemacht werden.\n\nWollen Sie ändern?");
            // RefNumber and Commission both start with "Kunden-" and end with an abbreviation
            // period.
            m_TranslationList.Add(TranslationType.CIncidentPage_Label_RefNumber, "Kunden-Bestellnr.");
            m_TranslationList.Add(TranslationType.CIncidentPage_Label_Commission, "Kunden-Kommissionsnr.");
            // The annex labels name file name, availability and change date.
            m_TranslationList.Add(TranslationType.CIncidentPage_Annex_Filename, "Dateiname");
            m_TranslationList.Add(TranslationType.CIncidentPage_Annex_File_Available, "Datei verfügbar");
            m_TranslationList.Add(TranslationType.CIncidentPage_Annex_ChangeDate, "Änderungsdatum");

            // The CIncident scheduler entries repeat the customer scheduler texts "Verknüpfte
            // Termine" and "Termin".
            m_TranslationList.Add(TranslationType.CIncidentSchedulerPage_Page_Title, "Verknüpfte Termine");
            m_TranslationList.Add(TranslationType.CIncidentSchedulerPage_Frame_Scheduler, "Termin");

            // "Vorgangshistorie" parallels CustomerHistoryPage_Page_Title.
            m_TranslationList.Add(TranslationType.CIncidentHistoryPage_Page_Title, "Vorgangshistorie");

            // The booking overview title. The labels below hold its section names.
            m_TranslationList.Add(TranslationType.CIncidentBookingDetailPage_Page_Title, "Buchungsübersicht");
            m_TranslationList.Add(TranslationType.CIncidentBookingDetailPage_Label_ExecuteWorkText, "Ausgeführte Arbeiten");
            // Label_Time is the plural "Arbeitszeiten", which differs from
            // TimeFlowRecordPage_Frame_WorkTime ("Arbeitszeit").
            m_TranslationList.Add(TranslationType.CIncidentBookingDetailPage_Label_Time, "Arbeitszeiten");
            m_TranslationList.Add(TranslationType.CIncidentBookingDetailPage_Label_Article, "Eingesetztes Material");
            m_TranslationList.Add(TranslationType.CIncidentBookingDetailPage_Label_CIncident, "Vorgang");
            m_TranslationList.Add(TranslationType.CIncidentBookingDetailPage_Label_ArticleSet, "Ausgeführte Leistungen");
            // TimeCharge and ArticleCharge further down both read "Pauschalen" under different
            // keys.
            m_TranslationList.Add(TranslationType.CIncidentBookingDetailPage_Label_TimeCharge, "Pauschalen");
            m_TranslationList.Add(TranslationType.CIncidentBookingDetailPage_Label_TimeOSM, "Aufmaß");
            // These booking labels are the section headings of the booking overview.
            m_TranslationList.Add(TranslationType.CIncidentBookingDetailPage_Label_SignatureError, "Unterschrift (Ausnahme)");
            // The two menu entries name booked articles and CIncident positions.
            m_TranslationList.Add(TranslationType.CIncidentBookingDetailPage_Menu_BookedArticles, "Gebuchte Artikel");
            m_TranslationList.Add(TranslationType.CIncidentBookingDetailPage_Menu_BoqPositions, "Vorgang - Positionen");
            // "Alle auf-/ zuklappen" expands or collapses all. The space after the slash is part
            // of the text.
            m_TranslationList.Add(TranslationType.CIncidentBookingDetailPage_Label_Collapse, "Alle auf-/ zuklappen");
            m_TranslationList.Add(TranslationType.CIncidentBookingDetailPage_Label_ArticleCharge, "Pauschalen");
            m_TranslationList.Add(TranslationType.CIncidentBookingDetailPage_Label_SignatureStateInfo,
                "Die Unterschrift wurde übersprungen!");
            // This is the "gebucht" variant of TimeFlowTimePage_Page_NoTimeFlowPos.
            m_TranslationList.Add(TranslationType.CIncidentBookingDetailPage_Message_NoPositions,
                "Die aktuelle Erfassung beinhaltet keine Positionen! Sie kann deshalb nicht gebucht werden.");
            // ChangeSignature is a short action text. The delete prompt below is a multi-line
            // warning.
            m_TranslationList.Add(TranslationType.CIncidentBookingDetailPage_Message_ChangeSignature, "Unterschrift ändern");
            // The prompt tells the user to type the word 'LÖSCHEN'. Changing this word changes
            // what the user is told to enter.
            m_TranslationList.Add(TranslationType.CIncidentBookingDetailPage_Message_DeleteSignature,
                "ACHTUNG:\nBitte beachten Sie, dass die aktuelle Unterschrift unwiderruflich gelöscht wird!\n\nWenn Sie wirklich die Unterschrift löschen möchten geben Sie bitte das Wort 'LÖSCHEN' ein.");
            // Ends with "\n" so that a list of items can be appended on the lines after it.
            m_TranslationList.Add(TranslationType.CIncidentBookingDetailPage_Error_DeleteTimeFlow,
                "Der Arbeitszeit-/Materialnachweis kann nicht gelöscht werden\nDie erfasste Daten sollen zuerst manuell entfernt werden:\n");
            // The A/M delete question follows the "wirklich unwiderruflich löschen?" pattern of
            // Control_Question_Delete.
            m_TranslationList.Add(TranslationType.CIncidentBookingDetailPage_Message_DeleteTimeFlow,
                "Möchten Sie den A/M wirklich unwiderruflich löschen?");

            // The main menu title is a name rather than a German word, so it appears unchanged
            // here.
            m_TranslationList.Add(TranslationType.MainMenuPage_Page_Title, "TELRIRIX-Mobil");
            m_TranslationList.Add(TranslationType.MainMenuPage_Label_Cars, "Fahrzeuge");
            // NoCars ("Kein Fahrzeug") is singular, while the Cars label above is the plural
            // "Fahrzeuge".
            m_TranslationList.Add(TranslationType.MainMenuPage_Label_NoCars, "Kein Fahrzeug");
            // The logout label joins logging off and switching user with a slash.
            m_TranslationList.Add(TranslationType.MainMenuPage_Label_Logout, "Abmelden / Benutzer wechseln");
            // "BarCode" and "QR-Code" on the next line keep their usual technical spelling.
            m_TranslationList.Add(TranslationType.MainMenuPage_Label_BarCode, "BarCode");
            m_TranslationList.Add(TranslationType.MainMenuPage_Label_QRCode, "QR-Code");
            // The two categories "Tools" and "App" are English words used unchanged.
            m_TranslationList.Add(TranslationType.MainMenuPage_Category_Tools, "Tools");
            m_TranslationList.Add(TranslationType.MainMenuPage_Category_App, "App");
            m_TranslationList.Add(TranslationType.MainMenuPage_Frame_OpenRecord, "Offene Erfassung");
            // SyncHelpInfo maps to "Datensynchronisation". SyncPage_Page_Title is the shorter
            // "Synchronisation".
            m_TranslationList.Add(TranslationType.MainMenuPage_SyncHelpInfo, "Datensynchronisation");

            m_TranslationList.Add(TranslationType.SyncPage_Page_Title, "Synchronisation");
            // "Jetzt Starten" is quoted by name inside SettingsPage_DeleteAllData_Warning_Text.
            // Change both together so the warning names the button as shown.
            m_TranslationList.Add(TranslationType.SyncPage_Button_Sync, "Jetzt Starten");
            // "Verbinde..." also serves RegisterPage_Label_Connecting as a separate entry.
            m_TranslationList.Add(TranslationType.SyncPage_Label_Connecting, "Verbinde...");
            m_TranslationList.Add(TranslationType.SyncPage_Label_Article_Set, "Artikel/Leistungen synchronisieren");
            // The refused-connection text matches RegisterPage_Label_ConnectionRefused.
            m_TranslationList.Add(TranslationType.SyncPage_Label_ConnectionRefused, "Die Verbindung wurde unterbrochen!");
            // This text is identical to RegisterPage_Message_CannotResolveHost, but the two are
            // stored separately.
            m_TranslationList.Add(TranslationType.SyncPage_Message_CannotResolveHost,
                "Es konnte keine Verbindung zum Server hergestellt werden!\nBitte überprüfen Sie den Netzwerkstatus sowie die IP/Host");
            // The sync success message ends with "!", unlike Control_Action_Save_Info.
            m_TranslationList.Add(TranslationType.SyncPage_Output_SuccessSync, "Die Daten wurden erfolgreich synchronisiert!");
            // "Erneut versuchen" (try again) is also the text of RegisterPage_Label_Repeat.
            m_TranslationList.Add(TranslationType.SyncPage_Label_Repeat, "Erneut versuchen");
            m_TranslationList.Add(TranslationType.SyncPage_Label_FetchingData, "Übertrage Daten...");
            // Two lines separated by "\n": the demo-mode refusal, then the reinstall instruction.
            m_TranslationList.Add(TranslationType.SyncPage_Message_NoSyncInDemoMode,
                "Das Synchronisieren ist im Demomodus nicht erlaubt!\nBitte installieren Sie die Anwendung erneut.");
            // DeviceNotRegistered ends with a period, not an exclamation mark.
            m_TranslationList.Add(TranslationType.SyncPage_Message_DeviceNotRegistered, "Das Gerät ist nicht registriert.");
            // "\n\n" puts the question in its own paragraph.
            m_TranslationList.Add(TranslationType.SyncPage_Message_Check_OpenData,
                "Es wurden noch nicht abgeschlossene Erfassungen gefunden.\n\nWollen Sie statt zu synchronisieren, die offenen Erfassungen ansehen?");

            // The open-sync title and label name data that has not yet been synchronised.
            m_TranslationList.Add(TranslationType.OpenSyncListPage_Page_Title, "Zum synchronisieren");
            m_TranslationList.Add(TranslationType.OpenSyncListPage_Label_OpenSync, "Noch nicht synchronisierte Daten.");

            // SOrder page entries: title, article list, supplier, then the shipment types.
            m_TranslationList.Add(TranslationType.SOrderPage_Page_Title, "Bestellung");
            m_TranslationList.Add(TranslationType.SOrderPage_Label_Article, "Artikelliste");
            m_TranslationList.Add(TranslationType.SOrderPage_Label_Supplier, "Lieferant");
            m_TranslationList.Add(TranslationType.SOrderPage_ShipmentType_DeliveryType, "Lieferart");
            // The shipment types are free delivery, collection, project delivery and call order.
            // DeliveryType on the line above is their frame label.
            m_TranslationList.Add(TranslationType.SOrderPage_ShipmentType_Delivery, "Lieferung frei Haus");
            m_TranslationList.Add(TranslationType.SOrderPage_ShipmentType_Collection, "Abholung");
            m_TranslationList.Add(TranslationType.SOrderPage_ShipmentType_Way, "Lieferung Projekt");
            m_TranslationList.Add(TranslationType.SOrderPage_ShipmentType_IsCallOrder, "Auf Abruf");
            // "LV-Artikel" has no spaces around the hyphen. BoqPos_Article writes "LV - Artikel"
            // with spaces, under a separate key.
            m_TranslationList.Add(TranslationType.SOrderPage_Label_BoqPosNr, "LV-Artikel");
            m_TranslationList.Add(TranslationType.SOrderPage_Question_BookCorrection, "Möchten Sie die abgeschlossene Bestellung wirklich rückgängig machen?");
            // SupplierNotNull and ArticleNotFound below use the "Bitte wählen Sie ... aus!"
            // pattern.
            m_TranslationList.Add(TranslationType.SOrderPage_Error_SupplierNotNull, "Bitte wählen Sie einen Lieferanten aus!");
            m_TranslationList.Add(TranslationType.SOrderPage_Error_ArticleNotFound, "Bitte wählen Sie gültige Artikel aus!");
            // Confirmation prompt that warns the step cannot be undone. StockBooking and Osm use
            // the same pattern.
            m_TranslationList.Add(TranslationType.SOrderPage_Question_BookOrder,
                "Möchten Sie die Bestellung wirklich abschließen?\nDieser Vorgang kann nicht mehr rückgängig gemacht werden!");

            // The register page labels below mirror the SyncPage connecting, refused and repeat
            // texts.
            m_TranslationList.Add(TranslationType.RegisterPage_Page_Title, "Registrierung");
            m_TranslationList.Add(TranslationType.RegisterPage_Label_RegisterDevice, "Registrieren");
            m_TranslationList.Add(TranslationType.RegisterPage_Label_Connecting, "Verbinde...");
            m_TranslationList.Add(TranslationType.RegisterPage_Label_ConnectionRefused, "Die Verbindung wurde unterbrochen!");
            // This connection error is the same two-line text as
            // SyncPage_Message_CannotResolveHost.
            m_TranslationList.Add(TranslationType.RegisterPage_Message_CannotResolveHost,
                "Es konnte keine Verbindung zum Server hergestellt werden!\nBitte überprüfen Sie den Netzwerkstatus sowie die IP/Host");
            // Three sentences, each on its own line because of "\n".
            m_TranslationList.Add(TranslationType.RegisterPage_Output_SuccessRegistered,
                "Das Gerät hat die Daten zur Freischaltung an den Server gesendet!\nBitte überprüfen Sie dies im Programm (Schnittstellen/Mobile Endgeräte) und schalten Sie dieses im Programm frei.\nSollte sich Ihr Gerät nicht in der Liste befinden, überprüfen Sie die Verbindungseinstellungen.");
            // DeviceBlocked has two lines: what happened, then what to do.
            m_TranslationList.Add(TranslationType.RegisterPage_Output_DeviceBlocked,
                "Das Gerät wurde vom Server blockiert!\nBitte schalten Sie dieses im Programm frei.");
            // EmptyUsersResult also has two lines separated by "\n".
            m_TranslationList.Add(TranslationType.RegisterPage_Output_EmptyUsersResult,
                "Es konnten keine Benutzer geladen werden!\nBitte legen Sie einen Mitarbeiter im Programm an.");
            m_TranslationList.Add(TranslationType.RegisterPage_Label_Repeat, "Erneut versuchen");

            // The setup assistant offers a manual and an automatic frame, each with a description
            // ending in three dots.
            m_TranslationList.Add(TranslationType.SetupAssistentPage_Page_Title, "Einrichtung");
            m_TranslationList.Add(TranslationType.SetupAssistentPage_Frame_ManuelSetup, "Manuell einrichten");
            // "Autom." is an abbreviation with a period, so the text is shorter than "Manuell
            // einrichten" on the line above.
            m_TranslationList.Add(TranslationType.SetupAssistentPage_Frame_AutomaticSetup, "Autom. einrichten");
            m_TranslationList.Add(TranslationType.SetupAssistentPage_Desc_Manual,
                "Geben Sie die Verbindungsinformationen zum Server manuell in die Anwendung ein...");
            m_TranslationList.Add(TranslationType.SetupAssistentPage_Desc_Automatic,
                "Geben Sie die Verbindungsinformationen mittels QR-Code in die Anwendung ein...");
            // The start button reads "Los" (go).
            m_TranslationList.Add(TranslationType.SetupAssistentPage_Label_Start, "Los");

            // The report page title "Arbeitsbericht" (work report) precedes the mail subject and
            // body texts.
            m_TranslationList.Add(TranslationType.TimeFlowDocReportPage_Page_Title, "Arbeitsbericht");
            // Ends with a space so a date can be appended to form the mail subject.
            m_TranslationList.Add(TranslationType.TimeFlowDocReportPage_Page_EMailSubject, "Ihr Service- und Montagenachweis vom ");
            // Uses "\r\n" line breaks, unlike the "\n" used elsewhere, because this text becomes a
            // mail body. It ends with "Ihr " so a sender name can be appended.
            m_TranslationList.Add(TranslationType.TimeFlowDocReportPage_Page_EMailText,
                "Sehr geehrte Damen und Herren,\r\n\r\nals Anlage sende ich Ihnen Ihren Service-und Montagenachweis.\r\n\r\nMit freundlichen Grüßen\r\nIhr ");
            // NewEMailText means "create new e-mail" and is plain text with no line breaks.
            m_TranslationList.Add(TranslationType.TimeFlowDocReportPage_Page_NewEMailText, "Neue E-Mail erfassen");

            // The summary page labels below list work done, articles, services, charges and
            // measurement sheet.
            m_TranslationList.Add(TranslationType.TimeFlowReportPage_Page_Title, "Zusammenfassung");
            m_TranslationList.Add(TranslationType.TimeFlowReportPage_Label_ExecuteWorkText, "Ausgeführte Arbeiten");
            m_TranslationList.Add(TranslationType.TimeFlowReportPage_Label_Article, "Artikelliste");
            m_TranslationList.Add(TranslationType.TimeFlowReportPage_Label_ArticleSet, "Leistungsliste");
            m_TranslationList.Add(TranslationType.TimeFlowReportPage_Label_TimeCost, "Pauschalen");
            m_TranslationList.Add(TranslationType.TimeFlowReportPage_Label_TimeOSM, "Aufmaßblatt");
            // AppointmentDone and WorkDone on the next line are yes/no questions ending with "?".
            m_TranslationList.Add(TranslationType.TimeFlowReportPage_AppointmentDone, "Termin erledigt?");
            m_TranslationList.Add(TranslationType.TimeFlowReportPage_WorkDone, "Auftrag erledigt?");

            // The notes title means "own notebook".
            m_TranslationList.Add(TranslationType.UserNotesPage_Page_Title, "Eigenes Notizbuch");

            // Stock booking page: title, scan button and list labels, then errors and questions.
            m_TranslationList.Add(TranslationType.StockBookingPage_Page_Title, "Lagerentnahme");
            m_TranslationList.Add(TranslationType.StockBookingPage_Button_Scan, "Scannen");
            m_TranslationList.Add(TranslationType.StockBookingPage_Label_ArticleList, "Artikelliste");
            // StockArticleList adds the "Lager" prefix to "Artikelliste", which sets it apart from
            // ArticleList on the line above.
            m_TranslationList.Add(TranslationType.StockBookingPage_Label_StockArticleList, "Lagerartikelliste");
            m_TranslationList.Add(TranslationType.StockBookingPage_Label_ArticleImage, "Artikelbild");
            m_TranslationList.Add(TranslationType.StockBookingPage_Label_ArticleScan, "Artikelscan");
            m_TranslationList.Add(TranslationType.StockBookingPage_Label_CIncident, "Vorgang");
            m_TranslationList.Add(TranslationType.StockBookingPage_Label_StockName, "Lager");
            // The three NotNull errors ask for an incident, a stock and at least one article.
            m_TranslationList.Add(TranslationType.StockBookingPage_Error_CIncidentNotNull, "Bitte wählen Sie einen Vorgang aus!");
            m_TranslationList.Add(TranslationType.StockBookingPage_Error_StockNotNull, "Bitte wählen Sie ein Lager aus!");
            m_TranslationList.Add(TranslationType.StockBookingPage_Error_ArticlesNotNull,
                "Bitte wählen Sie mindestens einen Artikel für die Lagerentnahme aus!");
            // Two lines: the confirmation question, then the warning that the step cannot be
            // undone.
            m_TranslationList.Add(TranslationType.StockBookingPage_Question_BookStockBooking,
                "Möchten Sie die Lagerentnahme wirklich abschließen?\nDieser Vorgang kann nicht mehr rückgängig gemacht werden!");
            // The correction question matches the BookCorrection texts of the SOrder and Stocktake
            // pages in form.
            m_TranslationList.Add(TranslationType.StockBookingPage_Question_BookCorrection, "Möchten Sie die abgeschlossene Lagerentnahme wirklich rückgängig machen?");

            // The stocktake title "Lager Inventur" is two words.
            // StocktakePage_Question_BookStocktake uses the compound "Lagerinventur".
            m_TranslationList.Add(TranslationType.StocktakePage_Title, "Lager Inventur");
            m_TranslationList.Add(TranslationType.StocktakePage_Label_List, "Inventur-Liste");
            // The text is kept as stored.
            m_TranslationList.Add(TranslationType.StocktakePage_Button_Scan, "Artkel einscannen");
            // StartDate reads "Beginn der Inventur" (start of the stocktake).
            m_TranslationList.Add(TranslationType.StocktakePage_Label_StartDate, "Beginn der Inventur");
            // The counted-quantity label pairs with the two zero and negative messages below.
            m_TranslationList.Add(TranslationType.StocktakePosPage_Label_StocktakeQuantity, "Gezählter Bestand");
            m_TranslationList.Add(TranslationType.StocktakePosPage_Label_StockPlace, "Lagerort");
            // FilterHidePos hides recorded positions, and FilterShowPos on the next line shows
            // them.
            m_TranslationList.Add(TranslationType.StocktakePosPage_FilterHidePos, "Erfasste Positionen ausblenden");
            m_TranslationList.Add(TranslationType.StocktakePosPage_FilterShowPos, "Erfasste Positionen");
            // The key says "expected", but the text shown is different from that wording.
            m_TranslationList.Add(TranslationType.StocktakePosPage_Label_ExpectedQuantity, "Erweiterter Lagerbestand");
            // Asked when the counted quantity is zero. Negative counts use the message on the next
            // line.
            m_TranslationList.Add(TranslationType.StocktakePosPage_Question_BookStocktakePos, "Der gezählte Bestand ist 0. Wollen Sie trotzdem speichern?");
            // The negative-count message is a statement ending with a period, not a question.
            m_TranslationList.Add(TranslationType.StocktakePosPage_BookNegativStocktakePos, "Der gezählte Bestand darf nicht kleiner als 0 sein.");
            // BookStocktake asks to finish the stocktake, and BookCorrection below asks to undo a
            // finished one.
            m_TranslationList.Add(TranslationType.StocktakePage_Question_BookStocktake, "Möchten Sie die Lagerinventur wirklich abschließen?");
            m_TranslationList.Add(TranslationType.StocktakePage_Question_BookCorrection, "Möchten Sie die abgeschlossene Lagerinventur wirklich rückgängig machen?");
            // Two lines: the missing-article notice, then the question whether to add it.
            m_TranslationList.Add(TranslationType.StocktakePage_Question_AddInvalidArticleInStocktakePos,
                "Dieser Artikel ist in dem aktuellen Lager nicht vorhanden!\nWollen Sie jetzt hinzufügen?");

            // Labels that end in ": " are prefixes, and a value is appended right after them.
            m_TranslationList.Add(TranslationType.BoqPosPage_PosType, "Pos. Typ: ");
            // The article label has no trailing separator, unlike the "Pos. Typ: " prefix on the
            // line above.
            m_TranslationList.Add(TranslationType.BoqPosPage_Article, "Artikel");
            // "Freie/r" covers two grammatical forms with one slash.
            m_TranslationList.Add(TranslationType.BoqPosPage_FreeArticle, "Freie/r Artikel");
            m_TranslationList.Add(TranslationType.BoqPosPage_Set, "Leistung");
            m_TranslationList.Add(TranslationType.BoqPosPage_FreeSet, "Freie Leistung");
            // "Zeit" and "Freie Zeit" name the time position types, next to article and service.
            m_TranslationList.Add(TranslationType.BoqPosPage_Time, "Zeit");
            m_TranslationList.Add(TranslationType.BoqPosPage_FreeTime, "Freie Zeit");
            // Pos_Number and Article_Number on the next line end in ": ". For example, joining
            // "Positionsnummer: " with "10" gives "Positionsnummer: 10".
            m_TranslationList.Add(TranslationType.BoqPosPage_Pos_Number, "Positionsnummer: ");
            m_TranslationList.Add(TranslationType.BoqPosPage_Article_Number, "Artikel-Nr.: ");
            m_TranslationList.Add(TranslationType.BoqPos_Article, "LV - Artikel");
            // NoBoqPos is a full sentence ending with a period, the same form as
            // ServiceObjectPage_Info.
            m_TranslationList.Add(TranslationType.BoqPos_NoBoqPos, "Es wurde für den Vorgang keine Position gefunden.");

            // The service object value labels pair "Soll-Wert" and "Ist-Wert", the longer forms of
            // Control_Output_Confirm and Control_Output_Actual.
            m_TranslationList.Add(TranslationType.ServiceObjectPage_TargetValue, "Soll-Wert");
            m_TranslationList.Add(TranslationType.ServiceObjectPage_Value, "Ist-Wert");
            m_TranslationList.Add(TranslationType.ServiceObjectPage_Unit, "Einheit");
            m_TranslationList.Add(TranslationType.ServiceObjectPage_Note, "Notiz");
            // Device, Service and ServiceObject map to "Gerät", "Wartung" and "Anlage".
            m_TranslationList.Add(TranslationType.ServiceObjectPage_Device, "Gerät");
            m_TranslationList.Add(TranslationType.ServiceObjectPage_Service, "Wartung");
            m_TranslationList.Add(TranslationType.ServiceObjectPage_ServiceObject, "Anlage");
            m_TranslationList.Add(TranslationType.ServiceObjectPage_MeasureValue, "Messwerte");
            // The description is an instruction to pick a part of the system first, ending with a
            // period.
            m_TranslationList.Add(TranslationType.ServiceObjectPage_Description, "Bitte wählen Sie zuerst einen Teil der Anlage aus.");
            m_TranslationList.Add(TranslationType.ServiceObjectPage_Info, "Es wurde für den Vorgang keine Anlage gefunden.");

            // The signature titles for the technician and for the customer differ in the final
            // noun only.
            m_TranslationList.Add(TranslationType.SignaturePadProvider_EmployeePage_Title, "Unterschrift des Technikers");
            m_TranslationList.Add(TranslationType.SignaturePadProvider_CustomerPage_Title, "Unterschrift des Kunden");
            m_TranslationList.Add(TranslationType.SignaturePadProvider_Page_Title, "Unterschrift");
            m_TranslationList.Add(TranslationType.SignaturePadProvider_Label_SignFrom, "Unterschrift durch");
            // The failure reason frame reads "Keine Unterschrift" (no signature).
            m_TranslationList.Add(TranslationType.SignaturePadProvider_Frame_SignatureFailureReason, "Keine Unterschrift");
            m_TranslationList.Add(TranslationType.SignaturePadProvider_Frame_Disclaimer, "Hinweis");
            m_TranslationList.Add(TranslationType.SignaturePadProvider_Label_Delete, "Löschen");
            m_TranslationList.Add(TranslationType.SignaturePadProvider_Label_Customer, "Kunde");
            m_TranslationList.Add(TranslationType.SignaturePadProvider_Label_Employee, "Techniker");
            // The skip button "Überspringen" matches the wording of
            // CIncidentBookingDetailPage_Label_SignatureStateInfo.
            m_TranslationList.Add(TranslationType.SignaturePadProvider_Button_Skip, "Überspringen");
            // Both disclaimers end with "\n" so further text starts on a new line.
            m_TranslationList.Add(TranslationType.SignaturePadProvider_Message_CustomerDisclaimer,
                "Der Auftrag, das o.a. Material, die ordnungsgemäße Ausführung der Arbeiten und die o.a. Arbeitsstunden werden hermit bestätigt und anerkannt.\n");
            // The employee disclaimer warns that later changes void the signature. It ends with
            // "\n" like the customer one.
            m_TranslationList.Add(TranslationType.SignaturePadProvider_Message_EmployeeDisclaimer,
                "Bedenken Sie bitte, dass nach der Kunden Unterschrift keine Änderungen an dieser Erfassung mehr durchgeführt werden können, ohne dass die Unterschrift ihre Gültigkeit verliert!\n");
            // SignNotNull and SignCannotSaved on the next line are the two signature errors, both
            // ending with "!".
            m_TranslationList.Add(TranslationType.SignaturePadProvider_Error_SignNotNull, "Die Unterschrift darf nicht leer sein!");
            m_TranslationList.Add(TranslationType.SignaturePadProvider_Error_SignCannotSaved, "Die Unterschrift konnte nicht gespeichert werden!");

            // The camera provider title is just "Foto".
            m_TranslationList.Add(TranslationType.CameraProvider_Page_Title, "Foto");
            m_TranslationList.Add(TranslationType.CameraProvider_Frame_Camera, "Kamera");
            m_TranslationList.Add(TranslationType.CameraProvider_Frame_Galery, "Galerie");
            // SavedImages reads "Gespeicherte Bilder". The frames on the lines above name camera
            // and gallery.
            m_TranslationList.Add(TranslationType.CameraProvider_Frame_SavedImages, "Gespeicherte Bilder");
            m_TranslationList.Add(TranslationType.CameraProvider_Frame_PhotoName, "Eingabe: Name/Beschreibung");
            // Each camera description ends with three dots, matching the settings and setup
            // description style.
            m_TranslationList.Add(TranslationType.CameraProvider_Desc_OpenCamera, "Erstellen Sie ein Foto mit der Kamera...");
            m_TranslationList.Add(TranslationType.CameraProvider_Desc_OpenGalery, "Importieren Sie ein Foto direkt aus der Galerie...");
            // The text is kept as stored.
            m_TranslationList.Add(TranslationType.CameraProvider_Desc_OpenSavedImage, "Alle bereits verknüpften Fotos auf einem blick...");
            // The two camera and gallery access errors differ only in the object named.
            m_TranslationList.Add(TranslationType.CameraProvider_Error_CannotAccessGalery,
                "Die Anwendung konnte nicht auf die Galerie zugreifen!\nBitte überprüfen Sie ggf. Die App-Berechtigungen");
            // The camera access error is the gallery text above with "Kamera" in place of
            // "Galerie".
            m_TranslationList.Add(TranslationType.CameraProvider_Error_CannotAccessCamera,
                "Die Anwendung konnte nicht auf die Kamera zugreifen!\nBitte überprüfen Sie ggf. Die App-Berechtigungen");

            // The photo view title and the thumbnail frame "Vorschau" (preview) are short labels.
            m_TranslationList.Add(TranslationType.PhotoViewProvider_Page_Title, "Foto Übersicht");
            m_TranslationList.Add(TranslationType.PhotoViewProvider_Frame_Thumbnail, "Vorschau");

            // The settings page has four frames: display, connection, permissions and others. Each
            // has a matching description below.
            m_TranslationList.Add(TranslationType.SettingsPage_Page_Title, "Systemeinstellungen");
            m_TranslationList.Add(TranslationType.SettingsPage_Frame_Common, "Darstellung");
            m_TranslationList.Add(TranslationType.SettingsPage_Frame_Connection, "Verbindung");
            m_TranslationList.Add(TranslationType.SettingsPage_Frame_Permission, "Berechtigungen");
            m_TranslationList.Add(TranslationType.SettingsPage_Frame_Others, "Sonstiges");
            // The common description ends with three dots, like the three descriptions after it.
            m_TranslationList.Add(TranslationType.SettingsPage_Desc_Common,
                "Passen Sie das Aussehen sowie die Sprache der Anwendung nach Ihren wünschen an...");
            m_TranslationList.Add(TranslationType.SettingsPage_Desc_Connection,
                "Konfigurieren Sie die individuellen Verbindungseinstellungen zum Server...");
            m_TranslationList.Add(TranslationType.SettingsPage_Desc_Permission,
                "Bestimmen Sie die App-Berechtigungen des Betriebssystems...");
            m_TranslationList.Add(TranslationType.SettingsPage_Desc_Others, "Definieren Sie alle weiteren optionalen Systemeinstellungen...");
            // This restart notice is a full sentence. MessageBox_Restart_Title holds the short
            // title word.
            m_TranslationList.Add(TranslationType.SettingsPage_Notification_Text, "Es ist ein Neustart der Anwendung erforderlich!");
            // The delete-all label joins the deletion and the new setup with a slash. Its product
            // name part is a name and is not translated.
            m_TranslationList.Add(TranslationType.SettingsPage_DeleteAllData, "Löschung / TELRIRIX-Mobil neu einrichten");
            m_TranslationList.Add(TranslationType.SettingsPage_DeleteAllData_Text, "Alle Stammdaten und Erfassungen löschen und TELRIRIX-Mobil neu synchronisieren");
            // Three paragraphs via "\n" and "\n\n": the question, the effect on the data, then the
            // time note.
            m_TranslationList.Add(TranslationType.SettingsPage_DeleteAllData_Question_Text,
                "Wollen Sie die Synchronisation neu starten?\nBeachten Sie dass alle Daten aus TELRIRIX-Mobil gelöscht und aus TELRIRIX-Control neu geholt werden.\n\nDiese Synchronisation kann je nach der Gerät-Kapazität länger dauern.");
            // Built from several literals joined with "+". The 'LÖSCHEN' word in the prompt
            // matches the one used in the signature deletion prompt.
            m_TranslationList.Add(TranslationType.SettingsPage_DeleteAllData_Warning_Text,
                "ACHTUNG  ACHTUNG  ACHTUNG !!!:\nBitte beachten Sie, dass alle Daten aus TELRIRIX-Mobil unwiderruflich gelöscht werden!\nAlle Daten aus TELRIRIX - Control werden danach neu geholt bzw. neu synchronisiert. " +
                "Im nächsten Fenster, klicken Sie auf 'Jetzt Starten' um die Synchronisation neu zu starten.\n" +
                "Diese Synchronisation kann je nach der Gerät-Kapazität länger dauern.\n\nWenn Sie wirklich die TELRIRIX - Mobil Daten löschen möchten geben Sie bitte das Wort 'LÖSCHEN' ein.");

            // User history page: title, a "Parameter" frame, then four grid column headers.
            m_TranslationList.Add(TranslationType.UserHistoryPage_Page_Title, "Benutzerhistorie");
            m_TranslationList.Add(TranslationType.UserHistoryPage_Frame_InfoHeader, "Parameter");
            m_TranslationList.Add(TranslationType.UserHistoryPage_Grid_Date, "Datum");
            m_TranslationList.Add(TranslationType.UserHistoryPage_Grid_User, "Benutzer");
            m_TranslationList.Add(TranslationType.UserHistoryPage_Grid_Action, "Aktion");
            m_TranslationList.Add(TranslationType.UserHistoryPage_Grid_Description, "Beschreibung");

            // The overview settings title repeats "Benutzerhistorie" under its own key.
            m_TranslationList.Add(TranslationType.UserHistoryOverviewSettingsPage_Page_Title, "Benutzerhistorie");
            m_TranslationList.Add(TranslationType.UserHistoryOverviewSettingsPage_Label_AllUsers, "Alle Benutzer");
            // The date frame says "Datum (ab)" (date from), marking it as a lower bound.
            m_TranslationList.Add(TranslationType.UserHistoryOverviewSettingsPage_Frame_Date, "Datum (ab)");
            m_TranslationList.Add(TranslationType.UserHistoryOverviewSettingsPage_Frame_User, "Benutzer");

            // The four common settings frames name language, font size, font family and background
            // colour.
            m_TranslationList.Add(TranslationType.CommonSettingsPage_Frame_Language, "Sprache");
            m_TranslationList.Add(TranslationType.CommonSettingsPage_Frame_FontSize, "Schriftgröße");
            m_TranslationList.Add(TranslationType.CommonSettingsPage_Frame_FontFamily, "Schriftart");
            m_TranslationList.Add(TranslationType.CommonSettingsPage_Frame_BackColor, "Hintergrundfarbe");
            // SetupDone has two lines: a short heading, then the explanation after "\n".
            m_TranslationList.Add(TranslationType.CommonSettingsPage_Message_SetupDone,
                "Einrichtung abgeschlossen!\nDas Setup wurde erfolgreich beendet, die Anwendung kann nun verwendet werden!");

            // "[:Port]" shows that a port number may be appended to the host.
            m_TranslationList.Add(TranslationType.ConnectionSettingsPage_Frame_PublicHost, "Server-IP / Servername [:Port]");
            // The private host label is the public one with a "WLAN" prefix, including the same
            // "[:Port]" hint.
            m_TranslationList.Add(TranslationType.ConnectionSettingsPage_Frame_PrivateHost, "WLAN Server-IP / Servername [:Port]");
            m_TranslationList.Add(TranslationType.ConnectionSettingsPage_Frame_PrivateHost_Text, "Verbindung die bei aktivem WLAN verwendet wird.");
            // PrivateHostName narrows the connection to one WLAN name. The text below explains it
            // in one sentence.
            m_TranslationList.Add(TranslationType.ConnectionSettingsPage_Frame_PrivateHostName, "WLAN-Name (SSID) beschränken");
            m_TranslationList.Add(TranslationType.ConnectionSettingsPage_Frame_PrivateHostName_Text, "Verbindung auf ein bestimmtes WLAN begrenzen.");

            // The gallery permission label pairs with the SavePicturesInGaleryConfigurationType
            // options.
            m_TranslationList.Add(TranslationType.PermissionSettingsPage_Frame_SaveToGalery, "Fotos in die Galerie speichern");

            // LoginInfo notes that a fresh login is required. It is a separate text from the
            // restart notice.
            m_TranslationList.Add(TranslationType.OtherSettingsPage_LoginInfo, "Erfordert einen erneuten Login");
            // DebugMode appears to the user as "Erweiterter Modus" (extended mode), not as a debug
            // label.
            m_TranslationList.Add(TranslationType.OtherSettingsPage_Frame_DebugMode, "Erweiterter Modus");
            m_TranslationList.Add(TranslationType.OtherSettingsPage_Frame_TaskMode, "Aufgaben auf der Startseite anzeigen");
            m_TranslationList.Add(TranslationType.OtherSettingsPage_Frame_LoginAfterResume, "Anmelden nach Minimierung");
            // Two of these settings contain the fixed "A/M" abbreviation, which matches the rest
            // of the pack.
            m_TranslationList.Add(TranslationType.OtherSettingsPage_Frame_ShowArticlesInTimeFlowReport, "Zeige Artikel in der A/M-Zusammenfassung");
            m_TranslationList.Add(TranslationType.OtherSettingsPage_Frame_TimeFlowPrintPdfReport, "A/M mit Arbeitsbericht als PDF erstellen");
            m_TranslationList.Add(TranslationType.OtherSettingsPage_Frame_DatabaseDeleteScheduler, "Datenbank unwiderruflich bereinigen");
            m_TranslationList.Add(TranslationType.OtherSettingsPage_Frame_FutureAppointment, "Termine die in der Zukunft liegen ausblenden");
            m_TranslationList.Add(TranslationType.OtherSettingsPage_Frame_AppCalendar_Show, "Termine als Kalender darstellen");
            // The overlap toggle label is followed by the longer warning that confirms the change.
            m_TranslationList.Add(TranslationType.OtherSettingsPage_Frame_TimeFlowOverlap_Show, "Zeiterfassung, Überschneidung erlauben");
            // A multi-paragraph warning. The "\n\n" sets the final question apart.
            m_TranslationList.Add(TranslationType.OtherSettingsPage_Frame_TimeFlowOverlapText_Show,
                "ACHTUNG\nDurch diese Änderung ist es möglich, dass sich Arbeitszeiten überschneiden.\nSie erhalten bei Überschneidungen nur noch einen Hinweis und sind dafür selbst Verantwortlich.\n\nWollen Sie die Änderung übernehmen?");
            // The text promises rounding up in steps of 15 minutes. For example, 61 minutes
            // becomes 75. Keep this wording in line with whatever rounding the setting actually
            // does.
            m_TranslationList.Add(TranslationType.OtherSettingsPage_Frame_RoundedTime, "Stunden aufrunden nach 15 Minutentakt");

            // The auto time labels name the display toggle and a time type question ending with
            // "?".
            m_TranslationList.Add(TranslationType.AutoTimePage_Frame_ShowActiv, "Automatische Zeiterfassung zeigen");
            m_TranslationList.Add(TranslationType.AutoTimePage_Frame_Timetype, "Stundenart?");

            // Work time overview page: title, a "Parameter" frame, labels, then the grid headers.
            m_TranslationList.Add(TranslationType.WorkTimeOverviewPage_Page_Title, "Zeitauswertung");
            m_TranslationList.Add(TranslationType.WorkTimeOverviewPage_Frame_InfoHeader, "Parameter");
            m_TranslationList.Add(TranslationType.WorkTimeOverviewPage_Label_TimeSpan, "Zeitraum");
            m_TranslationList.Add(TranslationType.WorkTimeOverviewPage_Label_Employee, "Techniker");
            m_TranslationList.Add(TranslationType.WorkTimeOverviewPage_Label_Timetype, "Stundenart");
            m_TranslationList.Add(TranslationType.WorkTimeOverviewPage_Label_WorkTime, "Arbeitszeit");
            m_TranslationList.Add(TranslationType.WorkTimeOverviewPage_Label_PauseTime, "Pausenzeit");
            // NoTimeFlow is wrapped in dashes and spaces, "- Keine Erfassungen -", as a
            // placeholder line.
            m_TranslationList.Add(TranslationType.WorkTimeOverviewPage_Label_NoTimeFlow, "- Keine Erfassungen -");
            m_TranslationList.Add(TranslationType.WorkTimeOverviewPage_Grid_Date, "Datum");
            // Grid_Employeecost is the abbreviation "Reg. Std.", with periods after both parts.
            m_TranslationList.Add(TranslationType.WorkTimeOverviewPage_Grid_Employeecost, "Reg. Std.");
            m_TranslationList.Add(TranslationType.WorkTimeOverviewPage_Grid_Employee, "Techniker");
            m_TranslationList.Add(TranslationType.WorkTimeOverviewPage_Grid_Time, "Zeit");
            m_TranslationList.Add(TranslationType.WorkTimeOverviewPage_Grid_Timetype, "Stundenart");

            // The overview settings page shares its title with the overview page and adds start
            // date, end date and filters.
            m_TranslationList.Add(TranslationType.WorkTimeOverviewSettingsPage_Page_Title, "Zeitauswertung");
            m_TranslationList.Add(TranslationType.WorkTimeOverviewSettingsPage_Frame_StartDate, "Startdatum");
            m_TranslationList.Add(TranslationType.WorkTimeOverviewSettingsPage_Frame_EndDate, "Enddatum");
            m_TranslationList.Add(TranslationType.WorkTimeOverviewSettingsPage_Frame_Employee, "Techniker");
            m_TranslationList.Add(TranslationType.WorkTimeOverviewSettingsPage_Frame_TimeType, "Stundenart");
            // AllEmployees and AllTimetypes on the next line are the "Alle ..." choices of the two
            // filters.
            m_TranslationList.Add(TranslationType.WorkTimeOverviewSettingsPage_Label_AllEmployees, "Alle Techniker");
            m_TranslationList.Add(TranslationType.WorkTimeOverviewSettingsPage_Label_AllTimetypes, "Alle Stundenarten");
            // WrongTimeSpan reports an invalid period and ends with "!".
            m_TranslationList.Add(TranslationType.WorkTimeOverviewSettingsPage_Error_WrongTimeSpan, "Der angegebene Zeitraum ist ungültig!");

            // Scheduler page: title, resource users, frames, labels, questions and the time error.
            m_TranslationList.Add(TranslationType.SchedulerPage_Page_Title, "Terminansicht");
            // ResouceUsers maps to "Planeinheiten" (planning units). Use the member name as it is
            // spelled.
            m_TranslationList.Add(TranslationType.SchedulerPage_ResouceUsers_Title, "Planeinheiten");
            m_TranslationList.Add(TranslationType.SchedulerPage_Frame_Data, "Termindaten");
            // The key name has a typo ("Scheudler"). Lookups must use this spelling.
            m_TranslationList.Add(TranslationType.ScheudlerPage_Frame_Subject, "Betreff");
            // The time and employee frames both start with "Terminplanung - ".
            m_TranslationList.Add(TranslationType.SchedulerPage_Frame_Time, "Terminplanung - Datum/Zeit");
            m_TranslationList.Add(TranslationType.SchedulerPage_Frame_Employee, "Terminplanung - Mitarbeiter");
            m_TranslationList.Add(TranslationType.SchedulerPage_Frame_Description, "Beschreibung");
            m_TranslationList.Add(TranslationType.SchedulerPage_Label_Location, "Ort");
            m_TranslationList.Add(TranslationType.SchedulerPage_Label_IsPrivate, "Privat");
            m_TranslationList.Add(TranslationType.SchedulerPage_Label_IsDone, "Erledigt");
            m_TranslationList.Add(TranslationType.SchedulerPage_Label_IsAllDay, "Ganztägig");
            // StartDate and EndDate read "Beginn" and "Ende". The time labels below add "Uhrzeit".
            m_TranslationList.Add(TranslationType.SchedulerPage_Label_StartDate, "Beginn");
            m_TranslationList.Add(TranslationType.SchedulerPage_Label_EndDate, "Ende");
            m_TranslationList.Add(TranslationType.SchedulerPage_Label_StartTime, "Beginn Uhrzeit");
            m_TranslationList.Add(TranslationType.SchedulerPage_Label_EndTime, "Ende Uhrzeit");
            m_TranslationList.Add(TranslationType.SchedulerPage_Label_Category, "Kategorie");
            // The link label is "Verknüpfung", related to the "Verknüpfte Termine" titles.
            m_TranslationList.Add(TranslationType.SchedulerPage_Label_Link, "Verknüpfung");
            // The key is spelled "Panned". Use it exactly as written.
            m_TranslationList.Add(TranslationType.SchedulerPage_Label_Panned_For, "Geplant für");
            // Close and Open questions differ in the final verb, "abschließen" and "öffnen".
            m_TranslationList.Add(TranslationType.SchedulerPage_Question_CloseScheduler, "Möchten Sie den aktuellen Termin wirklich abschließen?");
            m_TranslationList.Add(TranslationType.SchedulerPage_Question_OpenScheduler, "Möchten Sie den aktuellen Termin wirklich öffnen?");
            // The state notice says the appointment is not yet done. It is a separate entry from
            // SchedulerAppointment_Undone.
            m_TranslationList.Add(TranslationType.SchedulerPage_State_Notification, "Dieser Termin ist noch nicht erledigt!");
            // The rule stated here is that the start time may not be later than the end time.
            m_TranslationList.Add(TranslationType.SchedulerPage_StartTime_EndTime_Error,
                "Beginn Uhrzeit darf nicht größer als Ende Uhrzeit!");

            // Task page labels for start, due date, owner and delegate, then the three importance
            // levels.
            m_TranslationList.Add(TranslationType.SchedulerTaskPage_Page_Title, "Aufgaben");
            m_TranslationList.Add(TranslationType.SchedulerTaskPage_Page_Label_StartDate, "Beginnt am");
            m_TranslationList.Add(TranslationType.SchedulerTaskPage_Page_Label_EndDate, "Fällig am");
            m_TranslationList.Add(TranslationType.SchedulerTaskPage_Page_Label_Owner, "Zuständig");
            m_TranslationList.Add(TranslationType.SchedulerTaskPage_Page_Label_DelegatedTo, "Delegiert an");
            // The importance entries are stored in the order high, low, normal. The display order
            // comes from the caller.
            m_TranslationList.Add(TranslationType.SchedulerTaskPage_ImportanceTypeHigh, "Hoch");
            m_TranslationList.Add(TranslationType.SchedulerTaskPage_ImportanceTypeLow, "Niedrig");
            m_TranslationList.Add(TranslationType.SchedulerTaskPage_ImportanceTypeNormal, "Normal");

            // The appointment states are done, undone and cancelled.
            m_TranslationList.Add(TranslationType.SchedulerAppointment_Done, "Erledigt");
            m_TranslationList.Add(TranslationType.SchedulerAppointment_Undone, "Unerledigt");
            m_TranslationList.Add(TranslationType.SchedulerAppointment_Canceled, "Ausgefallen");

            // The database viewer title, and a frame label that joins class and table with a
            // slash.
            m_TranslationList.Add(TranslationType.TabContentViewerSettings_Page_Title, "Datenbank Viewer");
            m_TranslationList.Add(TranslationType.TabContentViewerSettings_Frame_Class, "Klasse/Tabelle");

            // New incident page: title, labels, errors and questions.
            m_TranslationList.Add(TranslationType.NewIncidentPage_Page_Title, "Neuer Vorgang");
            m_TranslationList.Add(TranslationType.NewIncidentPage_Label_ActualBookings, "Erfassungen");
            m_TranslationList.Add(TranslationType.NewIncidentPage_Label_Subject, "Betreff");
            // ReachablePhone uses " / " and ReachableWhen on the next line uses a space only.
            m_TranslationList.Add(TranslationType.NewIncidentPage_Label_ReachablePhone, "Erreichbar / Telefon");
            m_TranslationList.Add(TranslationType.NewIncidentPage_Label_ReachableWhen, "Erreichbar Wann");
            // This error ends with ": ". For example, adding "Betreff" gives "Bitte füllen Sie das
            // Feld aus: Betreff". NewAddressPage_Error_ValueNotNull has the same text.
            m_TranslationList.Add(TranslationType.NewIncidentPage_Error_ValueNotNull, "Bitte füllen Sie das Feld aus: ");
            // The question is on its own line after the notice.
            m_TranslationList.Add(TranslationType.NewIncidentPage_Question_ValueNotSetSaveNow,
                "Kundenwunsch wurden nicht angegeben!\nMöchten Sie trotzdem speichern?");
            // The key name has a typo ("NewIOncident"). Lookups must use this spelling.
            m_TranslationList.Add(TranslationType.NewIOncidentPage_Question_SuccessSave, "Der Vorgang wurde erfolgreich gespeichert!");

            // New contact page: title, contact type label and two errors.
            m_TranslationList.Add(TranslationType.NewContactPage_Page_Title, "Neue Kontaktdaten");
            m_TranslationList.Add(TranslationType.NewContactPage_Label_ContactType, "Kontaktart");
            m_TranslationList.Add(TranslationType.NewContactPage_Error_ValueNotNull, "Bitte füllen Sie alle Eigenschaften aus!");
            // MainAddressNotSet has two lines via "\n" and no final punctuation on the second one.
            m_TranslationList.Add(TranslationType.NewContactPage_Error_MainAddressNotSet,
                "Die Hauptanschrift wurde nicht gefunden!\nBitte hinterlegen Sie diese");

            // New address page: a title, then the new-address and existing-address options, each
            // with a description.
            m_TranslationList.Add(TranslationType.NewAddressPage_Page_Title, "Neue Anschrift");
            m_TranslationList.Add(TranslationType.NewAddressPage_Page_NewAddress, "Neue Adresse");
            m_TranslationList.Add(TranslationType.NewAddressPage_Page_NewAddressDescription, "Legen Sie eine neue Adresse für den Kunden an");
            m_TranslationList.Add(TranslationType.NewAddressPage_Page_OldAddress, "Vorhandene Adresse");
            m_TranslationList.Add(TranslationType.NewAddressPage_Page_OldAddressDescription,
                "Wählen Sie eine vorhandene Adresse als Neue Kundenadresse aus");
            // SelectAddress and ContactData are plain labels for this page.
            m_TranslationList.Add(TranslationType.NewAddressPage_Label_SelectAddress, "Anschrift auswählen");
            m_TranslationList.Add(TranslationType.NewAddressPage_Label_ContactData, "Kontaktdaten");
            m_TranslationList.Add(TranslationType.NewAddressPage_Error_ValueNotNull, "Bitte füllen Sie das Feld aus: ");
            // Ends with "\n " so the linked customer can be appended on a new line.
            m_TranslationList.Add(TranslationType.NewAddressPage_Error_CustomerExist,
                "Kunde kann nicht angelegt werden.\n\nDie gewählte Adresse ist bereits mit einem Kunden / Interessenten verknüpft:\n ");

            // The new customer title joins customer and prospect with " / ".
            m_TranslationList.Add(TranslationType.NewCustomerPage_Page_Title, "Neuer Kunde / Interessent");
            m_TranslationList.Add(TranslationType.NewCustomerPage_Page_TitleDescription,
                "Bitte wählen Sie wie die neue Kundenadresse erstellt werden soll");
            m_TranslationList.Add(TranslationType.NewCustomerPage_Label_Company, "Mandanten/Firmen");
            m_TranslationList.Add(TranslationType.NewCustomerPage_Label_PrivateCustomer, "Privatkunde");
            // IsInterested on this page is "Interessiert" (interested), an adjective.
            // CustomerPage_Label_IsInterested uses the noun "Interessent".
            m_TranslationList.Add(TranslationType.NewCustomerPage_Label_IsInterested, "Interessiert");
            m_TranslationList.Add(TranslationType.NewCustomerPage_Label_Notes, "Notizen");
            // The main address frame "Hauptanschrift" matches the word used in
            // NewContactPage_Error_MainAddressNotSet.
            m_TranslationList.Add(TranslationType.NewCustomerPage_Frame_MainAddress, "Hauptanschrift");

            // Measurement (Osm) page: execute date, incident, then the empty-list error and the
            // booking questions.
            m_TranslationList.Add(TranslationType.OsmPage_Label_ExecuteDate, "Ausführungsdatum");
            m_TranslationList.Add(TranslationType.OsmPage_Label_CIncident, "Vorgang");
            m_TranslationList.Add(TranslationType.OsmPage_Error_ArticlesNotNull,
                "Die Aufmaß-Liste darf nicht leer sein! Bitte erfassen Sie mindestens eine Aufmaß-Position.");
            // Two lines: the confirmation question, then the same cannot-be-undone warning as the
            // order and stock booking questions.
            m_TranslationList.Add(TranslationType.OsmPage_Question_OsmBooking,
                "Möchten Sie die Aufmaß-Erfassung wirklich abschließen?\nDieser Vorgang kann nicht mehr rückgängig gemacht werden!");
            // This member starts with "OSMPage" in capitals, while its neighbours use "OsmPage".
            // C# enum names are case-sensitive, so lookups must match exactly.
            m_TranslationList.Add(TranslationType.OSMPage_Question_BookCorrection, "Möchten Sie die abgeschlossene Aufmaß-Erfassung wirklich rückgängig machen?");

            // Measurement position page: title, location and LV position labels.
            m_TranslationList.Add(TranslationType.OsmPosPage_Page_Title, "Aufmaß");
            m_TranslationList.Add(TranslationType.OsmPosPage_Label_OsmRoom, "Aufmaßort");
            m_TranslationList.Add(TranslationType.OsmPosPage_Label_BoqPosNr, "LV-Position");
            // Contains the Greek sigma, so the text needs a font that has this glyph.
            m_TranslationList.Add(TranslationType.OsmPosPage_Label_BoqPosOldQuantity, "Σ Aufmaß");
            // The formula label and the ArticleSet label ("Artikel/Lst.") on the next line are
            // short field captions.
            m_TranslationList.Add(TranslationType.OsmPosPage_Label_BoqCalculationFormula, "Berechnungsformel");
            m_TranslationList.Add(TranslationType.OsmPosPage_Label_ArticleSet, "Artikel/Lst.");
            // The position errors ask for a location, a measurement, an LV position, a non-zero
            // quantity and a position.
            m_TranslationList.Add(TranslationType.OsmPosPage_Error_OsmRoomNotNull, "Bitte wählen Sie einen Aufmaßort für das Aufmaß aus!");
            m_TranslationList.Add(TranslationType.OsmPosPage_Error_OsmNotNull, "Bitte wählen Sie zuerst ein Aufmaß aus!");
            m_TranslationList.Add(TranslationType.OsmPosPage_Error_ChooseLVPos, "Bitte wählen Sie zuerst eine LV-Position aus!");
            // The zero in this message is quoted as '0' with literal single quotes.
            m_TranslationList.Add(TranslationType.OsmPosPage_Error_QuantityNotZero, "Die Menge darf nicht '0' sein!");
            m_TranslationList.Add(TranslationType.OsmPosPage_Error_OsmPositionNull, "Bitte wählen Sie eine Position für das Aufmaß aus!");

            // Login page: frame, user, company, pin fields, button, messages and menu entries.
            m_TranslationList.Add(TranslationType.LoginPage_Frame_LoginData, "Logindaten");
            m_TranslationList.Add(TranslationType.LoginPage_Label_Username, "Benutzername");
            m_TranslationList.Add(TranslationType.LoginPage_Label_Company, "Mandant");
            m_TranslationList.Add(TranslationType.LoginPage_Label_Pin, "Pin");
            // "Pin merken" (remember pin) is the checkbox text beside the Pin label.
            m_TranslationList.Add(TranslationType.LoginPage_Label_SavePin, "Pin merken");
            m_TranslationList.Add(TranslationType.LoginPage_Button_Login, "Anmelden");
            // NoCompanys and NoUsers both ask the user to choose an active item.
            m_TranslationList.Add(TranslationType.LoginPage_Message_NoCompanys, "Bitte wählen Sie einen aktiven Mandanten aus!");
            m_TranslationList.Add(TranslationType.LoginPage_Message_NoUsers, "Bitte wählen Sie einen aktiven Benutzer aus!");
            m_TranslationList.Add(TranslationType.LoginPage_Message_InvalidPin, "Der angegebene Pin ist nicht korrekt!");
            // Two lines via "\n": no users found, then the offer to reload them from the server.
            m_TranslationList.Add(TranslationType.LoginPage_Message_ReSyncUsers, "Es wurden keine Benutzer gefunden!\nMöchten Sie die Benutzer erneut vom Server laden?");
            m_TranslationList.Add(TranslationType.LoginPage_Menu_ReSyncUsers, "Benutzer vom Server laden");
            m_TranslationList.Add(TranslationType.LoginPage_Menu_Support, "Support");
            // DeleteDefault reads "Musterdaten löschen" (delete sample data).
            m_TranslationList.Add(TranslationType.LoginPage_Menu_DeleteDefault, "Musterdaten löschen");

            // Welcome page: title, thank-you text and the two buttons for setup and demo mode.
            m_TranslationList.Add(TranslationType.WelcomePage_Page_Title, "Willkommen");
            m_TranslationList.Add(TranslationType.WelcomePage_Frame_Description, "Vielen Dank dass Sie sich für TELRIRIX-Mobil entschieden haben.");
            m_TranslationList.Add(TranslationType.WelcomePage_Button_Start, "Einrichten");
            // The demo button text "Demomodus" matches the wording of
            // SyncPage_Message_NoSyncInDemoMode.
            m_TranslationList.Add(TranslationType.WelcomePage_Button_Demo, "Demomodus");

            // The GPS entries keep the abbreviation "GPS" and add German words with " - " or a
            // space.
            m_TranslationList.Add(TranslationType.GPS_Title, "GPS");
            m_TranslationList.Add(TranslationType.GPS_Setting, "GPS Einstellung anpassen");

            m_TranslationList.Add(TranslationType.GPSHistory_Title, "GPS - Historie");

            m_TranslationList.Add(TranslationType.GPSPage_Title, "GPS - Koordinaten");
            m_TranslationList.Add(TranslationType.GPSPage_Label_List, "GPS - Liste");
            m_TranslationList.Add(TranslationType.GPSPage_EventType, "Ereignis");
            // Latitude maps to "Breite" and longitude on the next line to "Länge".
            m_TranslationList.Add(TranslationType.GPSPage_Latitude, "Breite");
            m_TranslationList.Add(TranslationType.GPSPage_Longitude, "Länge");
            m_TranslationList.Add(TranslationType.GPSPage_Timestamp, "Zeitstempel");
            // The event texts name signature and automatic time recording events. Each is a short
            // phrase without punctuation.
            m_TranslationList.Add(TranslationType.GPSPage_CustomerSignature, "Unterschrift Kunde");
            m_TranslationList.Add(TranslationType.GPSPage_Delete_Signature, "Unterschrift gelöscht");
            // The three Time_Collection texts share the "Auto A/M" prefix and differ in the final
            // past participle.
            m_TranslationList.Add(TranslationType.GPSPage_Time_Collection_Start, "Auto A/M gestartet");
            // The text is kept as stored.
            m_TranslationList.Add(TranslationType.GPSPage_Time_Collection_End, "Auto A/M bendet");
            m_TranslationList.Add(TranslationType.GPSPage_Time_Collection_Save, "Auto A/M gespeichert");

            // The error journal title joins "Fehler" and "Journal" with a hyphen.
            m_TranslationList.Add(TranslationType.SaveErrorJournal_Page_Title, "Fehler-Journal");

            // This label ends with a space, so any number placed after it reads "Artikel Nr. / EAN
            // 12345".
            m_TranslationList.Add(TranslationType.TimeFlowArticleTemplate_Label_Number, "Artikel Nr. / EAN ");
            // If this is joined with a price, the MwSt text and a unit, the result reads for
            // example "Preis / Einheit: 12,50 € inkl. MwSt / Stk".
            m_TranslationList.Add(TranslationType.TimeFlowArticleTemplate_Label_Price, "Preis / Einheit: ");
            // Begins and ends with spaces and contains the euro sign. It is meant to sit between a
            // price and a unit.
            m_TranslationList.Add(TranslationType.TimeFlowArticleTemplate_Label_MwSt, " € inkl. MwSt / ");

            // The usable quantity label ends with ": ". Appending "7" gives "Verfügbare Menge: 7".
            m_TranslationList.Add(TranslationType.StockPosTemplate_Label_UseableQuantity, "Verfügbare Menge: ");
            // Lowercase words for joining ranges in generated HTML.
            m_TranslationList.Add(TranslationType.Html_von, "von");
            // "bis" and "von" above are bare words with no surrounding spaces, so any joining
            // spaces have to be added around them.
            m_TranslationList.Add(TranslationType.Html_bis, "bis");

            // The serial number title and the select label on the next line close the list. New
            // entries can go anywhere in Load, because order does not affect lookup.
            m_TranslationList.Add(TranslationType.ArticleIdent_Page_Title, "Seriennummer");
            m_TranslationList.Add(TranslationType.ArticleIdent_Page_Select, "Seriennummer auswählen");
        }

        /// <summary>
        /// Liefert eine Übersetzung anhand des angegebenen Übersetzungstyps
        /// </summary>
        /// <param name="type">Übersetzungstyp</param>
        /// <returns>Gibt die Übersetzung des angegebenen Übersetzungstyps als String zurück</returns>
        public string GetTranslation(TranslationType type)
        {
            // Load may not have run yet. In that case the dictionary is still null, and the method
            // falls back to the key name instead of throwing.
            if(m_TranslationList != null)
            {
                // The out argument of TryGetValue assigns this variable on every path, so it needs
                // no initial value.
                string translation;
                // TryGetValue leaves translation null when the key is missing, so the check below
                // covers both a missing entry and an entry stored as an empty string.
                m_TranslationList.TryGetValue(type, out translation);

                // IsNullOrEmpty does not treat whitespace as empty. A stored text of a single
                // space would be returned as it is and would not fall back to the key name.
                if (string.IsNullOrEmpty(translation))
                {
                    // The enum member name serves as visible fallback text. For example, a missing
                    // GPS_Title would display "GPS_Title".
                    translation = type.ToString();
                }

                // On this path the result is never null or empty. It is either the stored German
                // text or the enum name, and for an undefined enum value ToString yields its
                // number, for example "9999".
                return translation;
            }

            // Same fallback as above, for when Load has never been called.
            return type.ToString();
        }

        #endregion
    }
}
