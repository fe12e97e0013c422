/*
 * Realm-stored record linking a company, incident and employee to a work date, start and end
 * times, two numeric values, a kilometre quantity and a delete-journal entry.
 */
using System;
using Realms;

namespace DorveRio.Do
{
    public class time_flow_compensation : RealmObject, BaseObjects.Base.ICompanyTable, BaseObjects.Base.ITableWithID, Calnotor.TableObjects.ITableObject
    {
        /// <summary>
        /// Realm does not persist this property, so it holds a value only on the instance where it
        /// was set.
        /// </summary>
        [Ignored] public Calnotor.TableObjects.ITableRepository Repository { get; internal set; }

        /// <summary>
        /// Indexed for fast lookups, and 0 until an id is assigned.
        /// </summary>
        [Indexed] public long id { get; set; } = 0;

        public company company_id { get; set; }

        public c_incident c_incident_id { get; set; }

        public employee employee_id { get; set; }

        public string description { get; set; }

        public double value { get; set; } = 0;

        public double end_value { get; set; } = 0;

        public DateTimeOffset work_date { get; set; }

        public DateTimeOffset work_start_time { get; set; }
        public DateTimeOffset work_end_time { get; set; }

        public double km_quantity { get; set; } = 0;

        public delete_journal delete_journal_id { get; set; }
    }
}
