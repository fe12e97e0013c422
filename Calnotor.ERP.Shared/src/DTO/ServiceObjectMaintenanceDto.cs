/*
 * Company maintenance entry for a ServiceObjectDto and a ServiceObjectDeviceDto; measure and task
 * rows refer to it.
 */
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class ServiceObjectMaintenanceDto : CompanyDataTransferObject
    {
        public ServiceObjectDto service_object_id;
        public ServiceObjectDeviceDto service_object_device_id;
        public DeleteJournalDto delete_journal_id;
        public CompanyDto company_id { get; set; }
    }
}
