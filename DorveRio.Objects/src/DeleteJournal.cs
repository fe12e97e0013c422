		/*
		 * Holds two FieldPropertyInfo instances for DorveRio.Do.delete_journal, Id as "id" and
		 * UserId as "user_id".
		 */
		using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
   public static class DeleteJournal {

          public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(DorveRio.Do.delete_journal), "id");
          public static FieldPropertyInfo UserId = new FieldPropertyInfo(typeof(DorveRio.Do.delete_journal), "user_id");

      }
}
