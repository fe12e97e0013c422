/*
 * Describes one measured value stored by Realm: a name, a text value, a unit and a note, tied to
 * an incident, a maintenance entry and a device, ordered by sort_order_nr. Every property except
 * Repository is persisted.
 */
using System;

using DorveRio.BaseObjects.Base;

using Calnotor.TableObjects;

using Realms;

namespace DorveRio.Do
{
    [Preserve(AllMembers = true)]
    public class c_incident_service_object_measure : RealmObject, ITableWithID, ITableObject

    {

        #region ITableObject

        /// <summary>
        /// Realm does not store this property; only code in this assembly can set it.
        /// </summary>
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        #endregion



        [Indexed]

		public long id { get; set; }

        

        public c_incident c_incident_id { get; set; }

        

        

        public service_object_maintenance service_object_maintenance_id { get; set; }

        

        

        public service_object_device service_object_device_id { get; set; }

        

        

		public short sort_order_nr { get; set; }

        

        

		public string name { get; set; }

        

        

		public string value { get; set; }

        

        

		public string unit { get; set; }

        

        

		public string note { get; set; }

        

        

        public DateTimeOffset create_date { get; set; }

        

        

        public address creator_address_id { get; set; }

        

        

        public delete_journal delete_journal_id { get; set; }

        
           
    }
}
