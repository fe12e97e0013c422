using Realms;
using DorveRio.BaseObjects.Base;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
    /// <summary>
    /// Ursachen für einen fehlgeschlagenen Unterschriftsvorgang (z. B. Unterschrift wird verweigert, Kunde abwesend, ...)
    /// </summary>
    public class signature_failure_reason : RealmObject, IPublicTable, ITableWithID, ITableObject
    {
        /// <summary>
        /// IPublicTable instead of ICompanyTable: reasons carry no company link, unlike the service
        /// tables.
        /// </summary>
        [Realms.Ignored]
        public ITableRepository Repository { get; internal set; }

        [Realms.Indexed]
        public long id { get; set; }

        public string description { get; set; }

        public delete_journal delete_journal_id { get; set; }
    }
}
