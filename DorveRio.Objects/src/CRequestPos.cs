		/*
		 * Holds nine FieldPropertyInfo instances for DorveRio.Do.c_request_pos, built once on
		 * first use of CRequestPos from that type and snake_case names. Unlike COrderPos, it has
		 * no price entries and no AppModifiedDate.
		 */
		using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
   public static class CRequestPos {

          public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(DorveRio.Do.c_request_pos), "id");
          public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(DorveRio.Do.c_request_pos), "uid");
          public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(DorveRio.Do.c_request_pos), "company_id");
          /// <summary>
          /// CRequestId gives "c_request_id", with the leading C split off as its own word.
          /// </summary>
          public static FieldPropertyInfo CRequestId = new FieldPropertyInfo(typeof(DorveRio.Do.c_request_pos), "c_request_id");
          public static FieldPropertyInfo BoqPosId = new FieldPropertyInfo(typeof(DorveRio.Do.c_request_pos), "boq_pos_id");
          public static FieldPropertyInfo Quantity = new FieldPropertyInfo(typeof(DorveRio.Do.c_request_pos), "quantity");
          public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(DorveRio.Do.c_request_pos), "create_date");
          public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo(typeof(DorveRio.Do.c_request_pos), "creator_user_id");
          public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(DorveRio.Do.c_request_pos), "delete_journal_id");

      }
}
