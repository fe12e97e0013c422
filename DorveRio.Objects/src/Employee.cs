		/*
		 * Holds twelve FieldPropertyInfo instances for DorveRio.Do.employee, each built once on
		 * first use of Employee from that type and the snake_case form of the field name. Its
		 * creator entry is CreatorAddressId, not the CreatorUserId used by the order and request
		 * classes.
		 */
		using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
   public static class Employee {

          public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(DorveRio.Do.employee), "id");
          public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(DorveRio.Do.employee), "company_id");
          public static FieldPropertyInfo AddressId = new FieldPropertyInfo(typeof(DorveRio.Do.employee), "address_id");
          public static FieldPropertyInfo Number = new FieldPropertyInfo(typeof(DorveRio.Do.employee), "number");
          public static FieldPropertyInfo JoinDate = new FieldPropertyInfo(typeof(DorveRio.Do.employee), "join_date");
          public static FieldPropertyInfo LeaveDate = new FieldPropertyInfo(typeof(DorveRio.Do.employee), "leave_date");
          /// <summary>
          /// Image and ImageFileRefId are separate entries, "image" and "image_file_ref_id".
          /// Choosing one does not bring in the other.
          /// </summary>
          public static FieldPropertyInfo Image = new FieldPropertyInfo(typeof(DorveRio.Do.employee), "image");
          public static FieldPropertyInfo ImageFileRefId = new FieldPropertyInfo(typeof(DorveRio.Do.employee), "image_file_ref_id");
          /// <summary>
          /// IsArchived keeps its Is prefix in the string, giving "is_archived".
          /// </summary>
          public static FieldPropertyInfo IsArchived = new FieldPropertyInfo(typeof(DorveRio.Do.employee), "is_archived");
          public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(DorveRio.Do.employee), "create_date");
          public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo(typeof(DorveRio.Do.employee), "creator_address_id");
          public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(DorveRio.Do.employee), "delete_journal_id");

      }
}
