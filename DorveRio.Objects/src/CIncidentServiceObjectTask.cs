/*
 * Provides static FieldPropertyInfo descriptors for the members of c_incident_service_object_task,
 * in the same shape as the measure descriptors. Each pairs typeof of the type with a nameof
 * string, so a member that is renamed or removed stops the build. No descriptor depends on
 * another.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    public static class CIncidentServiceObjectTask
    {
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(c_incident_service_object_task), nameof(c_incident_service_object_task.id));
        public static FieldPropertyInfo CIncidentId = new FieldPropertyInfo(typeof(c_incident_service_object_task), nameof(c_incident_service_object_task.c_incident_id));
        /// <summary>
        /// ServiceObjectMaintenanceId and ServiceObjectDeviceId use the same member names as in
        /// CIncidentServiceObjectMeasure. Each descriptor here is bound to
        /// typeof(c_incident_service_object_task), so the two sets are distinct objects.
        /// </summary>
        public static FieldPropertyInfo ServiceObjectMaintenanceId = new FieldPropertyInfo(typeof(c_incident_service_object_task), nameof(c_incident_service_object_task.service_object_maintenance_id));
        public static FieldPropertyInfo ServiceObjectDeviceId = new FieldPropertyInfo(typeof(c_incident_service_object_task), nameof(c_incident_service_object_task.service_object_device_id));
        public static FieldPropertyInfo SortOrderNr = new FieldPropertyInfo(typeof(c_incident_service_object_task), nameof(c_incident_service_object_task.sort_order_nr));
        /// <summary>
        /// Quantity passes "quantity"; COfferPos.Quantity passes the same string but with a
        /// different type.
        /// </summary>
        public static FieldPropertyInfo Quantity = new FieldPropertyInfo(typeof(c_incident_service_object_task), nameof(c_incident_service_object_task.quantity));
        public static FieldPropertyInfo ArticleId = new FieldPropertyInfo(typeof(c_incident_service_object_task), nameof(c_incident_service_object_task.article_id));
        public static FieldPropertyInfo Description = new FieldPropertyInfo(typeof(c_incident_service_object_task), nameof(c_incident_service_object_task.description));
        public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(c_incident_service_object_task), nameof(c_incident_service_object_task.create_date));
        public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo(typeof(c_incident_service_object_task), nameof(c_incident_service_object_task.creator_address_id));
        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(c_incident_service_object_task), nameof(c_incident_service_object_task.delete_journal_id));
    }
}
