		/*
		 * Holds fourteen FieldPropertyInfo instances for DorveRio.Do.c_request, created once on
		 * first use of CRequest. Each uses the snake_case form of its field name. The set matches
		 * COrder's except that it has no RootPosId, AcceptState, AcceptStateHelper, StateHelper,
		 * AcceptDate or AcceptAddressId entries.
		 */
		using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
   public static class CRequest {

          public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(DorveRio.Do.c_request), "id");
          public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(DorveRio.Do.c_request), "uid");
          public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(DorveRio.Do.c_request), "company_id");
          /// <summary>
          /// Same split of the leading C as in COrder: CIncidentId becomes "c_incident_id".
          /// </summary>
          public static FieldPropertyInfo CIncidentId = new FieldPropertyInfo(typeof(DorveRio.Do.c_request), "c_incident_id");
          public static FieldPropertyInfo Number = new FieldPropertyInfo(typeof(DorveRio.Do.c_request), "number");
          public static FieldPropertyInfo Subject = new FieldPropertyInfo(typeof(DorveRio.Do.c_request), "subject");
          public static FieldPropertyInfo Note = new FieldPropertyInfo(typeof(DorveRio.Do.c_request), "note");
          public static FieldPropertyInfo BoqId = new FieldPropertyInfo(typeof(DorveRio.Do.c_request), "boq_id");
          /// <summary>
          /// ClosedState and ClosedStateHelper stay two distinct entries, "closed_state" and
          /// "closed_state_helper".
          /// </summary>
          public static FieldPropertyInfo ClosedState = new FieldPropertyInfo(typeof(DorveRio.Do.c_request), "closed_state");
          public static FieldPropertyInfo ClosedStateHelper = new FieldPropertyInfo(typeof(DorveRio.Do.c_request), "closed_state_helper");
          public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(DorveRio.Do.c_request), "create_date");
          public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo(typeof(DorveRio.Do.c_request), "creator_user_id");
          public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo(typeof(DorveRio.Do.c_request), "app_modified_date");
          public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(DorveRio.Do.c_request), "delete_journal_id");

      }
}
