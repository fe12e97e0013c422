		/*
		 * Holds six FieldPropertyInfo instances for DorveRio.Do.service_object_device, created
		 * once on first use of ServiceObjectDevice. It has no CompanyId or creator entries.
		 */
		using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
   public static class ServiceObjectDevice {

          public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(DorveRio.Do.service_object_device), "id");
          public static FieldPropertyInfo ServiceObjectId = new FieldPropertyInfo(typeof(DorveRio.Do.service_object_device), "service_object_id");
          public static FieldPropertyInfo Name = new FieldPropertyInfo(typeof(DorveRio.Do.service_object_device), "name");
          /// <summary>
          /// IdentNumber gives "ident_number", keeping the short form Ident as written.
          /// </summary>
          public static FieldPropertyInfo IdentNumber = new FieldPropertyInfo(typeof(DorveRio.Do.service_object_device), "ident_number");
          public static FieldPropertyInfo Note = new FieldPropertyInfo(typeof(DorveRio.Do.service_object_device), "note");
          public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(DorveRio.Do.service_object_device), "delete_journal_id");

      }
}
