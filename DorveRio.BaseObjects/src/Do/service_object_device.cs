using Realms;
using DorveRio.BaseObjects.Base;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
    /// <summary>
    /// Wartungsobjektausstattungen, die in den entsprechenden Wartungsobjekten
    /// enthalten sind, in der Wartung werden dann jeweils die vorhanden Ausstattungen abgehakt
    /// </summary>
    public class service_object_device : RealmObject, ITableWithID, ITableObject
    {
        [Realms.Ignored]
        public ITableRepository Repository { get; internal set; }

        [Realms.Indexed]
        public long id { get; set; }

        /// <summary>
        /// Devices have no company_id and are not an ICompanyTable; they reach a company only
        /// through this service object link.
        /// </summary>
        public service_object service_object_id { get; set; }

        public string name { get; set; }

        public string ident_number { get; set; }

        public string note { get; set; }

        public delete_journal delete_journal_id { get; set; }
    }
}
