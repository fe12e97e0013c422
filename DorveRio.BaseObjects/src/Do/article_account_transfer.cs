/*
 * Defines a stored Realm record that links a company, an incident and an article to a transfer,
 * with a correction flag, a remaining quantity, a transfer date and a deletion mark. The
 * enum-valued type is not stored directly. Its name is kept in the string column type_helper and
 * converted on every read and write.
 */
namespace DorveRio.Do
{
    using Calnotor.ERP.Shared;
    using System;

    #region ArticleAccountTransfer

    /// <summary>
    /// Articel Kontoubergange
    /// </summary>
    public class article_account_transfer : Realms.RealmObject, DorveRio.BaseObjects.Base.ICompanyTable, DorveRio.BaseObjects.Base.ITableWithID, Calnotor.TableObjects.ITableObject
    {
        /// <summary>
        /// Interner Schlüssel
        /// </summary>
        [Realms.Indexed]
        public long id { get; set; }

        /// <summary>
        /// Realm does not store this property, and only code in the same assembly can set it.
        /// </summary>
        [Realms.Ignored]
        public Calnotor.TableObjects.ITableRepository Repository { get; internal set; }


        /// <summary>
        /// Feld für Mandantenzugehörigkeit
        /// </summary>
        public company company_id { get; set; }

        /// <summary>
        /// Realm does not store this property, so only type_helper reaches the database.
        /// </summary>
        [Realms.Ignored]
        public ArticleAccountTransferType? type {
            get
            {
                ArticleAccountTransferType typevalue;
                // The success flag of the parse is not checked, so the getter returns whatever the
                // call left in the out value.
                Calnotor.Common.Types.TryEnumParseName(type_helper, true, out typevalue);
                return typevalue;
            }
            set
            {
                // Assigning null stores an empty string, because ToString on an empty nullable
                // returns "".
                type_helper = value.ToString();
            }
        }

        /// <summary>
        /// This is the stored column behind type, holding the enum name written by its setter.
        /// </summary>
        public string type_helper { get; set; }

        /// <summary>
        /// Incident(Vorgang) - Zugriff auf Vorgangbuchungspositionen
        /// </summary>
        public c_incident c_incident_id { get; set; }

        /// <summary>
        /// Artikel
        /// </summary>
        public article article_id { get; set; }

        /// <summary>
        /// Korrekturbuchung
        /// </summary>
        public bool is_corrective { get; set; }

        /// <summary>
        /// Restzählbarer Anteil
        /// </summary>
        public double rest_in_quantity { get; set; }

        /// <summary>
        /// Übertragungsdatum
        /// </summary>
        public DateTimeOffset transfer_date { get; set; }

        /// <summary>
        /// Löschvormerkung
        /// </summary>
        public delete_journal delete_journal_id { get; set; }
    }
    #endregion
}
