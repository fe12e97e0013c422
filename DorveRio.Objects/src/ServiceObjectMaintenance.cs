		/*
		 * Holds six FieldPropertyInfo instances for DorveRio.Do.service_object_maintenance, built
		 * once on first use of ServiceObjectMaintenance from that type and snake_case field names.
		 */
		using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
   public static class ServiceObjectMaintenance {

          public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(DorveRio.Do.service_object_maintenance), "id");
          public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(DorveRio.Do.service_object_maintenance), "company_id");
          public static FieldPropertyInfo ServiceObjectId = new FieldPropertyInfo(typeof(DorveRio.Do.service_object_maintenance), "service_object_id");
          /// <summary>
          /// ServiceObjectInfo ("service_object_info") and ServiceObjectId ("service_object_id")
          /// differ only in their last word, so pick carefully between them.
          /// </summary>
          public static FieldPropertyInfo ServiceObjectInfo = new FieldPropertyInfo(typeof(DorveRio.Do.service_object_maintenance), "service_object_info");
          public static FieldPropertyInfo ServiceObjectDeviceId = new FieldPropertyInfo(typeof(DorveRio.Do.service_object_maintenance), "service_object_device_id");
          public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(DorveRio.Do.service_object_maintenance), "delete_journal_id");

      }
}
