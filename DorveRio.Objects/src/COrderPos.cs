		/*
		 * Holds twelve FieldPropertyInfo instances for DorveRio.Do.c_order_pos, each pairing that
		 * type with the snake_case form of the field name. They are created once, in order, on
		 * first use of COrderPos and shared by every reader.
		 */
		using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
   public static class COrderPos {

          public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(DorveRio.Do.c_order_pos), "id");
          public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(DorveRio.Do.c_order_pos), "uid");
          public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(DorveRio.Do.c_order_pos), "company_id");
          /// <summary>
          /// COrderId gives "c_order_id", splitting off the leading C the same way CIncidentId does
          /// in COrder.
          /// </summary>
          public static FieldPropertyInfo COrderId = new FieldPropertyInfo(typeof(DorveRio.Do.c_order_pos), "c_order_id");
          public static FieldPropertyInfo BoqPosId = new FieldPropertyInfo(typeof(DorveRio.Do.c_order_pos), "boq_pos_id");
          public static FieldPropertyInfo Quantity = new FieldPropertyInfo(typeof(DorveRio.Do.c_order_pos), "quantity");
          /// <summary>
          /// A four-word name becomes a four-part string: FinalSalePriceSum maps to
          /// "final_sale_price_sum".
          /// </summary>
          public static FieldPropertyInfo FinalSalePriceSum = new FieldPropertyInfo(typeof(DorveRio.Do.c_order_pos), "final_sale_price_sum");
          public static FieldPropertyInfo PriceUnit = new FieldPropertyInfo(typeof(DorveRio.Do.c_order_pos), "price_unit");
          public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(DorveRio.Do.c_order_pos), "create_date");
          public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo(typeof(DorveRio.Do.c_order_pos), "creator_user_id");
          public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo(typeof(DorveRio.Do.c_order_pos), "app_modified_date");
          public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(DorveRio.Do.c_order_pos), "delete_journal_id");

      }
}
