/*
 * Describes one task line stored by Realm, tied to an incident, a maintenance entry, a device and
 * an article, with a quantity and a description. Tasks are ordered by sort_order_nr, and every
 * property except Repository is persisted.
 */
using System;

using DorveRio.BaseObjects.Base;

using Calnotor.TableObjects;

using Realms;

namespace DorveRio.Do
{
    [Preserve(AllMembers = true)]
    public class c_incident_service_object_task : RealmObject, ITableWithID, ITableObject

    {

        #region ITableObject

        [Ignored]
        public ITableRepository Repository { get; internal set; }

        #endregion



        /// <summary>
        /// The index speeds up lookups by id, but id is not a primary key, so Realm does not reject
        /// duplicate ids.
        /// </summary>
        [Indexed]

		public long id { get; set; }

        

        public c_incident c_incident_id { get; set; }

        

        

        public service_object_maintenance service_object_maintenance_id { get; set; }

        

        

        public service_object_device service_object_device_id { get; set; }

        

        

		public short sort_order_nr { get; set; }

        

        

		/// <summary>
		/// Because it is nullable, a task can be stored with no quantity at all, which is distinct
		/// from zero.
		/// </summary>
		public double? quantity { get; set; }

        

        

        public article article_id { get; set; }

        

        

		public string description { get; set; }

        

        

        public DateTimeOffset create_date { get; set; }

        

        

        public address creator_address_id { get; set; }

        

        

        public delete_journal delete_journal_id { get; set; }

        
           
    }
}
