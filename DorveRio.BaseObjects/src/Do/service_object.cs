/*
 * Persists a maintenance object in Realm, linked to its company, customer and the service
 * agreement it belongs to, and builds a display label from its number and name.
 */
using System;
using Realms;
using DorveRio.BaseObjects.Base;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
    /// <summary>
    /// Wartungsobjekte, welche instanziert vom Service_agreement wartungspflichtig sind und Ausrüstung beinhalten können
    /// </summary>
    public class service_object : RealmObject, ICompanyTable, ITableWithID, ITableObject
    {
        [Realms.Ignored]
        public ITableRepository Repository { get; internal set; }

        [Realms.Indexed]
        public long id { get; set; }

        public company company_id { get; set; }

        public customer customer_id { get; set; }

        public service_agreement service_agreement_id { get; set; }

        public string number { get; set; }

        public string name { get; set; }

        /// <summary>
        /// Getter-only, so Realm does not store it; number "17" and name "Pumpe" give "Wartung: 17
        /// Pumpe", while a null name leaves "Wartung: 17 " with a trailing space.
        /// </summary>
        public string number_name
        {
            get
            {
                return "Wartung: " + number + " " + name;
            }
        }

        public string note { get; set; }

        public DateTimeOffset create_date { get; set; }

        public address creator_address_id { get; set; }

        public delete_journal delete_journal_id { get; set; }
    }
}
