/*
 * Holds one static FieldPropertyInfo for each listed member of c_incident_service_object_measure,
 * pairing that type with a member name produced by nameof, so a renamed member fails to compile
 * here. The descriptors are independent of each other and are created when the class is
 * initialized.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    public static class CIncidentServiceObjectMeasure
    {
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(c_incident_service_object_measure), nameof(c_incident_service_object_measure.id));
        /// <summary>
        /// CIncidentId wraps the member c_incident_id and passes the string "c_incident_id"; this
        /// descriptor does not reference the CIncident class.
        /// </summary>
        public static FieldPropertyInfo CIncidentId = new FieldPropertyInfo(typeof(c_incident_service_object_measure), nameof(c_incident_service_object_measure.c_incident_id));
        public static FieldPropertyInfo ServiceObjectMaintenanceId = new FieldPropertyInfo(typeof(c_incident_service_object_measure), nameof(c_incident_service_object_measure.service_object_maintenance_id));
        public static FieldPropertyInfo ServiceObjectDeviceId = new FieldPropertyInfo(typeof(c_incident_service_object_measure), nameof(c_incident_service_object_measure.service_object_device_id));
        /// <summary>
        /// SortOrderNr, Name, Value and Unit each wrap a separate member; this class only names
        /// them and keeps no relation between them.
        /// </summary>
        public static FieldPropertyInfo SortOrderNr = new FieldPropertyInfo(typeof(c_incident_service_object_measure), nameof(c_incident_service_object_measure.sort_order_nr));
        public static FieldPropertyInfo Name = new FieldPropertyInfo(typeof(c_incident_service_object_measure), nameof(c_incident_service_object_measure.name));
        public static FieldPropertyInfo Value = new FieldPropertyInfo(typeof(c_incident_service_object_measure), nameof(c_incident_service_object_measure.value));
        public static FieldPropertyInfo Unit = new FieldPropertyInfo(typeof(c_incident_service_object_measure), nameof(c_incident_service_object_measure.unit));
        public static FieldPropertyInfo Note = new FieldPropertyInfo(typeof(c_incident_service_object_measure), nameof(c_incident_service_object_measure.note));
        public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(c_incident_service_object_measure), nameof(c_incident_service_object_measure.create_date));
        public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo(typeof(c_incident_service_object_measure), nameof(c_incident_service_object_measure.creator_address_id));
        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(c_incident_service_object_measure), nameof(c_incident_service_object_measure.delete_journal_id));
    }
}
