/*
 * Device of a ServiceObjectDto with name, ident_number and note; measure and task rows point to
 * it.
 */
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class ServiceObjectDeviceDto : PublicDataTransferObject
    {
        public ServiceObjectDto service_object_id;
        public string name;
        public string ident_number;
        public string note;
        public DeleteJournalDto delete_journal_id;
    }
}
