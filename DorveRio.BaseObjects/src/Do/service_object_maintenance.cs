using Realms;
using DorveRio.BaseObjects.Base;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
    /// <summary>
    /// Stammdaten der Wartung, zu einem Wartungsobjekt wird im Produkt und Produktdialog
    /// eine Wartung und Service_object_maintenance angelegt, danach .
    /// wenn vorhanden auch noch ein Service_object_device, Zustand wird anschließend im Servic_object_maintenance_transaction geführt  
    /// </summary>
    public class service_object_maintenance : RealmObject, ICompanyTable, ITableWithID, ITableObject
    {
        [Realms.Ignored]
        public ITableRepository Repository { get; internal set; }

        [Realms.Indexed]
        public long id { get; set; }

        public company company_id { get; set; }

        public service_object service_object_id { get; set; }

        /// <summary>
        /// Read through the linked service object, e.g. "Wartung: 17 Pumpe", and not stored, having
        /// no setter. Throws NullReferenceException while service_object_id is null.
        /// </summary>
        public string service_object_info { 
        	get { 
        		return this.service_object_id.number_name;
        	}
    	}

        /// <summary>
        /// A Realm object link, so it may be null when no device applies.
        /// </summary>
        public service_object_device service_object_device_id { get; set; }

        public delete_journal delete_journal_id { get; set; }
    }
}
