/*
 * One task line on a CIncidentDto for a service object maintenance and device. It holds an
 * ArticleDto and a description, and its quantity is nullable, so a line may carry no amount.
 */
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class CIncidentServiceObjectTask : PublicDataTransferObject
    {
        public CIncidentDto c_incident_id;
        public ServiceObjectMaintenanceDto service_object_maintenance_id;
        public ServiceObjectDeviceDto service_object_device_id;
        public short sort_order_nr;
        public decimal? quantity;
        public ArticleDto article_id;
        public string description;
        public DeleteJournalDto delete_journal_id;
    }
}
