/*
 * Same fields as CIncidentServiceObjectMeasureDto, but the measured value belongs to a
 * TimeFlowDto. Name, value, unit and note are strings, ordered by sort_order_nr.
 */
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class TimeFlowServiceObjectMeasureDto : PublicDataTransferObject
    {
        public TimeFlowDto time_flow_id;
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
