		/*
		 * Holds four FieldPropertyInfo instances for DorveRio.Do.device_config: Section, Name,
		 * Value and DeleteJournalId. Unlike most classes alongside it, it has no Id entry.
		 */
		using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
   public static class DeviceConfig {

          public static FieldPropertyInfo Section = new FieldPropertyInfo(typeof(DorveRio.Do.device_config), "section");
          public static FieldPropertyInfo Name = new FieldPropertyInfo(typeof(DorveRio.Do.device_config), "name");
          public static FieldPropertyInfo Value = new FieldPropertyInfo(typeof(DorveRio.Do.device_config), "value");
          public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(DorveRio.Do.device_config), "delete_journal_id");

      }
}
