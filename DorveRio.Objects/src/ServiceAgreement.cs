		/*
		 * Holds ten FieldPropertyInfo instances for DorveRio.Do.service_agreement, created once on
		 * first use of ServiceAgreement. Each string is the snake_case field name, such as
		 * CustomerId to "customer_id".
		 */
		using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
   public static class ServiceAgreement {

          public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(DorveRio.Do.service_agreement), "id");
          public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(DorveRio.Do.service_agreement), "company_id");
          public static FieldPropertyInfo CustomerId = new FieldPropertyInfo(typeof(DorveRio.Do.service_agreement), "customer_id");
          public static FieldPropertyInfo Number = new FieldPropertyInfo(typeof(DorveRio.Do.service_agreement), "number");
          public static FieldPropertyInfo Subject = new FieldPropertyInfo(typeof(DorveRio.Do.service_agreement), "subject");
          public static FieldPropertyInfo Description = new FieldPropertyInfo(typeof(DorveRio.Do.service_agreement), "description");
          /// <summary>
          /// The Is prefix stays in the string, so IsActive maps to "is_active".
          /// </summary>
          public static FieldPropertyInfo IsActive = new FieldPropertyInfo(typeof(DorveRio.Do.service_agreement), "is_active");
          public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(DorveRio.Do.service_agreement), "create_date");
          /// <summary>
          /// Like Employee, the creator entry here is CreatorAddressId, "creator_address_id", with
          /// no CreatorUserId.
          /// </summary>
          public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo(typeof(DorveRio.Do.service_agreement), "creator_address_id");
          public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(DorveRio.Do.service_agreement), "delete_journal_id");

      }
}
