		/*
		 * Holds fifteen FieldPropertyInfo instances for
		 * DorveRio.Do.time_flow_service_object_measure, created once, in declaration order, on
		 * first use of TimeFlowServiceObjectMeasure. Each string is the snake_case form of its
		 * field name, so even the long names follow one mechanical rule. Three entries reuse class
		 * names from this namespace as prefixes: ServiceObjectMaintenanceId, ServiceObjectDeviceId
		 * and TimeFlowId.
		 */
		using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
   public static class TimeFlowServiceObjectMeasure {

          public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(DorveRio.Do.time_flow_service_object_measure), "id");
          public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(DorveRio.Do.time_flow_service_object_measure), "uid");
          public static FieldPropertyInfo TimeFlowId = new FieldPropertyInfo(typeof(DorveRio.Do.time_flow_service_object_measure), "time_flow_id");
          /// <summary>
          /// ServiceObjectMaintenanceId splits into four words, "service_object_maintenance_id",
          /// one per capital letter.
          /// </summary>
          public static FieldPropertyInfo ServiceObjectMaintenanceId = new FieldPropertyInfo(typeof(DorveRio.Do.time_flow_service_object_measure), "service_object_maintenance_id");
          public static FieldPropertyInfo ServiceObjectDeviceId = new FieldPropertyInfo(typeof(DorveRio.Do.time_flow_service_object_measure), "service_object_device_id");
          /// <summary>
          /// The Nr abbreviation is kept as written, so SortOrderNr maps to "sort_order_nr".
          /// </summary>
          public static FieldPropertyInfo SortOrderNr = new FieldPropertyInfo(typeof(DorveRio.Do.time_flow_service_object_measure), "sort_order_nr");
          public static FieldPropertyInfo Name = new FieldPropertyInfo(typeof(DorveRio.Do.time_flow_service_object_measure), "name");
          public static FieldPropertyInfo Value = new FieldPropertyInfo(typeof(DorveRio.Do.time_flow_service_object_measure), "value");
          public static FieldPropertyInfo Unit = new FieldPropertyInfo(typeof(DorveRio.Do.time_flow_service_object_measure), "unit");
          public static FieldPropertyInfo Note = new FieldPropertyInfo(typeof(DorveRio.Do.time_flow_service_object_measure), "note");
          public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(DorveRio.Do.time_flow_service_object_measure), "create_date");
          /// <summary>
          /// This class has both creator entries, CreatorUserId and CreatorAddressId, while
          /// Employee has only the address one and COrder only the user one.
          /// </summary>
          public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo(typeof(DorveRio.Do.time_flow_service_object_measure), "creator_user_id");
          public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo(typeof(DorveRio.Do.time_flow_service_object_measure), "creator_address_id");
          public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo(typeof(DorveRio.Do.time_flow_service_object_measure), "app_modified_date");
          public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(DorveRio.Do.time_flow_service_object_measure), "delete_journal_id");

      }
}
