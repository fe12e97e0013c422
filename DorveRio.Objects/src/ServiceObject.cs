		/*
		 * Holds eleven FieldPropertyInfo instances for DorveRio.Do.service_object, built once on
		 * first use of ServiceObject from that type and snake_case names. Its ServiceAgreementId
		 * entry carries the name of the ServiceAgreement class as "service_agreement_id".
		 */
		using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
   public static class ServiceObject {

          public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(DorveRio.Do.service_object), "id");
          public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(DorveRio.Do.service_object), "company_id");
          public static FieldPropertyInfo CustomerId = new FieldPropertyInfo(typeof(DorveRio.Do.service_object), "customer_id");
          public static FieldPropertyInfo ServiceAgreementId = new FieldPropertyInfo(typeof(DorveRio.Do.service_object), "service_agreement_id");
          public static FieldPropertyInfo Number = new FieldPropertyInfo(typeof(DorveRio.Do.service_object), "number");
          public static FieldPropertyInfo Name = new FieldPropertyInfo(typeof(DorveRio.Do.service_object), "name");
          /// <summary>
          /// NumberName is its own entry, "number_name", distinct from Number ("number") and Name
          /// ("name").
          /// </summary>
          public static FieldPropertyInfo NumberName = new FieldPropertyInfo(typeof(DorveRio.Do.service_object), "number_name");
          public static FieldPropertyInfo Note = new FieldPropertyInfo(typeof(DorveRio.Do.service_object), "note");
          public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(DorveRio.Do.service_object), "create_date");
          public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo(typeof(DorveRio.Do.service_object), "creator_address_id");
          public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(DorveRio.Do.service_object), "delete_journal_id");

      }
}
