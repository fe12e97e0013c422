using System;
using Realms;

namespace DorveRio.Do
{
    /// <summary>
    /// Persisted by Realm; books a quantity of one article against a time entry, scoped to a
    /// company and tracked for deletion.
    /// </summary>
    public class time_flow_charge : RealmObject, BaseObjects.Base.ICompanyTable, BaseObjects.Base.ITableWithID, Calnotor.TableObjects.ITableObject, BaseObjects.Base.ITableWithNew, BaseObjects.Base.IEditableTable
    {
        /// <summary>
        /// Not stored in the database; Realm skips properties marked Ignored, so the repository
        /// must be set again after loading.
        /// </summary>
        [Ignored]
        public Calnotor.TableObjects.ITableRepository Repository { get; internal set; }

        [Indexed]
        public long id { get; set; } = 0;

        [Indexed]
        public string uid { get; set; }

        public company company_id { get; set; }

        /// <summary>
        /// Artikel, für welchen Menge gebucht werden soll.
        /// </summary>
        public article article_id { get; set; }

        /// <summary>
        /// Anzahl der gebuchten Artikel.
        /// </summary>
        public double? quantity { get; set; }

        /// <summary>
        /// Abrechnungssatz, wenn der Artikel in einem Abrechnungssatz definiert wurde.
        /// </summary>
        public time_flow time_flow_id { get; set; }

        /// <summary>
        /// DateTimeOffset is stored by Realm; a record left unset holds the default value.
        /// </summary>
        public DateTimeOffset create_date { get; set; }

        public user creator_user_id { get; set; }
        
        public DateTimeOffset app_modified_date { get; set; }
        /// <summary>
        /// Stays null until the record is entered in a delete journal.
        /// </summary>
        public delete_journal delete_journal_id { get; set; }
    }
}
