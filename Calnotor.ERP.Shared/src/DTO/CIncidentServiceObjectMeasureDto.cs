/*
 * One measured value on a CIncidentDto for a ServiceObjectMaintenanceDto and a
 * ServiceObjectDeviceDto. Name, value, unit and note are all strings, so numbers travel as text;
 * rows are ordered by sort_order_nr.
 */
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class CIncidentServiceObjectMeasureDto : PublicDataTransferObject
    {
        public CIncidentDto c_incident_id;
        public ServiceObjectMaintenanceDto service_object_maintenance_id;
        public ServiceObjectDeviceDto service_object_device_id;
        public short sort_order_nr;
        public string name;
        public string value;
        public string unit;
        public string note;
        public DeleteJournalDto delete_journal_id;
    }
}
