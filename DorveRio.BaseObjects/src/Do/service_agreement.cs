/*
 * Persists a service agreement in Realm for one company and customer, with number, subject,
 * description, active flag, creation date and creator, holding related rows as object links.
 */
using System;
using Realms;
using DorveRio.BaseObjects.Base;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
    /// <summary>
    /// Serviceverträge, wartungspflichtige Geräte werden anhand dieser Verträge geplant
    /// </summary>
    public class service_agreement : RealmObject, ICompanyTable, ITableWithID, ITableObject
    {
        /// <summary>
        /// Ignored keeps Realm from storing the repository; the internal setter lets only this
        /// assembly attach one.
        /// </summary>
        [Realms.Ignored]
        public ITableRepository Repository { get; internal set; }

        /// <summary>
        /// Indexing speeds lookups by id but, unlike a primary key, does not block duplicates.
        /// </summary>
        [Realms.Indexed]
        public long id { get; set; }

        public company company_id { get; set; }

        public customer customer_id { get; set; }

        public string number { get; set; }

        public string subject { get; set; }

        public string description { get; set; }

        public bool is_active { get; set; }

        public DateTimeOffset create_date { get; set; }

        public address creator_address_id { get; set; }

        public delete_journal delete_journal_id { get; set; }
    }
}
