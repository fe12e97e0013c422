namespace DorveRio.Do
{
    using Calnotor.ERP.Shared;
    using System;

    #region ArticleBooking

    /// <summary>
    /// Artikelbuchungkopf
    /// </summary>
    public class article_booking : Realms.RealmObject, DorveRio.BaseObjects.Base.ICompanyTable, DorveRio.BaseObjects.Base.ITableWithID, Calnotor.TableObjects.ITableObject, DorveRio.BaseObjects.Base.ITableWithCreatorId, DorveRio.BaseObjects.Base.ITableWithNew, DorveRio.BaseObjects.Base.IEditableTable
    {
        /// <summary>
        /// Interner Schlüssel
        /// </summary>
        [Realms.Indexed]
        public long id { get; set; }

        /// <summary>
        /// global eindeutige ID
        /// </summary>
        [Realms.Indexed]
        public string uid { get; set; }


        /// <summary>
        /// Ignored by Realm, so the repository reference must be set again on each loaded instance.
        /// </summary>
        [Realms.Ignored]
        public Calnotor.TableObjects.ITableRepository Repository { get; internal set; }


        /// <summary>
        /// Feld für Mandantenzugehörigkeit
        /// </summary>
        public company company_id { get; set; }

        /// <summary>
        /// Persisted through closed_state_helper as the enum name; changing an enum member's name
        /// makes stored rows unreadable.
        /// </summary>
        [Realms.Ignored]
        public ClosedStateType closed_state
        {
            get
            {
                // Strict parse, unlike the transfer type, so a null, empty or unknown stored name
                // fails here instead of falling back to a default.
                return Calnotor.Common.Types.EnumParseName<ClosedStateType>(closed_state_helper, false);
            }
            set
            {
                closed_state_helper = value.ToString();
            }
        }

        /// <summary>
        /// Backing text column for closed_state; write it through closed_state so it always holds a
        /// valid enum name.
        /// </summary>
        public string closed_state_helper { get; set; }

        /// <summary>
        /// Datum abgeschlossen 
        /// </summary>
        public DateTimeOffset? closed_date { get; set; }

        /// <summary>
        /// Adresse abgeschlossen durch
        /// </summary>
        public address closed_address_id { get; set; }

        /// <summary>
        /// Persisted through booking_type_helper as the enum name, not the numeric value, so
        /// reordering members keeps stored data valid.
        /// </summary>
        [Realms.Ignored]
        public ArticleBookingType booking_type
        {
            get
            {
                // Strict parse, so a booking whose type was never set cannot be read through this
                // property.
                return Calnotor.Common.Types.EnumParseName<ArticleBookingType>(booking_type_helper, false);
            }
            set
            {
                booking_type_helper = value.ToString();
            }
        }

        /// <summary>
        /// Backing text column for booking_type; Realm maps this field and ignores the enum
        /// property.
        /// </summary>
        public string booking_type_helper { get; set; }

        /// <summary>
        /// Datenbankreferenz
        /// </summary>
        public string src_ref_db { get; set; }

        /// <summary>
        /// Tabellreferenz
        /// </summary>
        public string src_ref_table { get; set; }

        /// <summary>
        /// SchlüsselId in Tabelle
        /// </summary>
        public stock src_ref_id { get; set; }

        /// <summary>
        /// Parent - Referenz auf Bewegungsarten in Vorgängen
        /// </summary>
        public c_incident parent_id { get; set; }

        /// <summary>
        /// Beleg, Sendung, Verkaufsdatum
        /// </summary>
        public DateTimeOffset? number_date { get; set; }

        /// <summary>
        /// Beleg, Sendungs, Verkausfnummer
        /// </summary>
        public string number { get; set; }

        /// <summary>
        /// Erstell Datum
        /// </summary>
        public DateTimeOffset create_date { get; set; }

        /// <summary>
        /// Ersteller User
        /// </summary>
        public user creator_user_id { get; set; }

        /// <summary>
        /// Ersteller Adresse - Referenziert auf Tabelle Adresse für das Erstellen des Datensatzes
        /// </summary>
        public address creator_address_id { get; set; }

        /// <summary>
        /// App Last Changed Date
        /// </summary>
        public DateTimeOffset app_modified_date { get; set; }

        /// <summary>
        /// Löschvormerkung
        /// </summary>
        public delete_journal delete_journal_id { get; set; }
    }
    #endregion
}
