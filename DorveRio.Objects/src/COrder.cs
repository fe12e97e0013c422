		/*
		 * Exposes twenty FieldPropertyInfo instances for DorveRio.Do.c_order as public static
		 * fields, each built from that type and a lowercase, underscore-separated string. Static
		 * initializers run once, in declaration order, the first time COrder is used. After that,
		 * every read of a field returns the same instance. Code can then name an order field as,
		 * say, COrder.Number instead of building a new FieldPropertyInfo from the type and a
		 * string.
		 */
		using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
   public static class COrder {

          /// <summary>
          /// Each string is the snake_case form of the field name, so Id gives "id" and
          /// AcceptAddressId gives "accept_address_id". The compiler does not check the string
          /// against c_order, so a misspelled name still builds.
          /// </summary>
          public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(DorveRio.Do.c_order), "id");
          public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(DorveRio.Do.c_order), "uid");
          public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(DorveRio.Do.c_order), "company_id");
          public static FieldPropertyInfo RootPosId = new FieldPropertyInfo(typeof(DorveRio.Do.c_order), "root_pos_id");
          /// <summary>
          /// The leading C counts as its own word, so CIncidentId becomes "c_incident_id" rather
          /// than "cincident_id".
          /// </summary>
          public static FieldPropertyInfo CIncidentId = new FieldPropertyInfo(typeof(DorveRio.Do.c_order), "c_incident_id");
          public static FieldPropertyInfo AcceptState = new FieldPropertyInfo(typeof(DorveRio.Do.c_order), "accept_state");
          /// <summary>
          /// AcceptState and AcceptStateHelper are separate entries with separate strings, and
          /// ClosedState/ClosedStateHelper below follow the same pairing. StateHelper has no plain
          /// State entry beside it.
          /// </summary>
          public static FieldPropertyInfo AcceptStateHelper = new FieldPropertyInfo(typeof(DorveRio.Do.c_order), "accept_state_helper");
          public static FieldPropertyInfo StateHelper = new FieldPropertyInfo(typeof(DorveRio.Do.c_order), "state_helper");
          public static FieldPropertyInfo AcceptDate = new FieldPropertyInfo(typeof(DorveRio.Do.c_order), "accept_date");
          public static FieldPropertyInfo AcceptAddressId = new FieldPropertyInfo(typeof(DorveRio.Do.c_order), "accept_address_id");
          public static FieldPropertyInfo Number = new FieldPropertyInfo(typeof(DorveRio.Do.c_order), "number");
          public static FieldPropertyInfo Subject = new FieldPropertyInfo(typeof(DorveRio.Do.c_order), "subject");
          public static FieldPropertyInfo Note = new FieldPropertyInfo(typeof(DorveRio.Do.c_order), "note");
          public static FieldPropertyInfo BoqId = new FieldPropertyInfo(typeof(DorveRio.Do.c_order), "boq_id");
          public static FieldPropertyInfo ClosedState = new FieldPropertyInfo(typeof(DorveRio.Do.c_order), "closed_state");
          public static FieldPropertyInfo ClosedStateHelper = new FieldPropertyInfo(typeof(DorveRio.Do.c_order), "closed_state_helper");
          public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(DorveRio.Do.c_order), "create_date");
          public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo(typeof(DorveRio.Do.c_order), "creator_user_id");
          public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo(typeof(DorveRio.Do.c_order), "app_modified_date");
          public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(DorveRio.Do.c_order), "delete_journal_id");

      }
}
