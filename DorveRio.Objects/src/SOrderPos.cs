/*
 * Lists the columns of s_order_pos as static FieldPropertyInfo values, each pairing
 * typeof(s_order_pos) with one column name, so callers can name a column through a field like
 * SOrderPos.Quantity. It follows the same layout as SOrder. Several names, such as Id, Uid,
 * CompanyId, DesiredDeliveryDate and DeleteJournalId, appear in both classes. Each of these
 * same-named fields is still bound to its own type argument.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    /// <summary>
    /// field metadata about s_order_pos
    /// </summary>
    public static class SOrderPos
    {
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(s_order_pos), "id");

        public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(s_order_pos), "uid");

        public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(s_order_pos), "company_id");

        /// <summary>
        /// The column string s_order_id reuses s_order, the entity type that SOrder describes.
        /// </summary>
        public static FieldPropertyInfo SOrderId = new FieldPropertyInfo(typeof(s_order_pos), "s_order_id");

        public static FieldPropertyInfo BoqPosId = new FieldPropertyInfo(typeof(s_order_pos), "boq_pos_id");

        public static FieldPropertyInfo ArticleId = new FieldPropertyInfo(typeof(s_order_pos), "article_id");

        /// <summary>
        /// Quantity, CancelledQuantity and DeliveredQuantity are three separate columns. This class
        /// only names them and holds no rule linking their values.
        /// </summary>
        public static FieldPropertyInfo Quantity = new FieldPropertyInfo(typeof(s_order_pos), "quantity");

        public static FieldPropertyInfo ShortRichTextId = new FieldPropertyInfo(typeof(s_order_pos), "short_rich_text_id");

        public static FieldPropertyInfo PriceUnit = new FieldPropertyInfo(typeof(s_order_pos), "price_unit");

        public static FieldPropertyInfo ArticleUnitId = new FieldPropertyInfo(typeof(s_order_pos), "article_unit_id");

        public static FieldPropertyInfo PosType = new FieldPropertyInfo(typeof(s_order_pos), "pos_type");

        public static FieldPropertyInfo PosTypeHelper = new FieldPropertyInfo(typeof(s_order_pos), "pos_type_helper");

        /// <summary>
        /// BuyPrice, ListBuyPrice and SalePrice each get their own entry. The list_buy_price string
        /// must keep its prefix, since it names a different column from buy_price.
        /// </summary>
        public static FieldPropertyInfo BuyPrice = new FieldPropertyInfo(typeof(s_order_pos), "buy_price");

        public static FieldPropertyInfo ListBuyPrice = new FieldPropertyInfo(typeof(s_order_pos), "list_buy_price");

        public static FieldPropertyInfo SalePrice = new FieldPropertyInfo(typeof(s_order_pos), "sale_price");

        public static FieldPropertyInfo IsScanned = new FieldPropertyInfo(typeof(s_order_pos), "is_scanned");

        public static FieldPropertyInfo DesiredDeliveryDate = new FieldPropertyInfo(typeof(s_order_pos), "desired_delivery_date");

        public static FieldPropertyInfo ConfirmedDeliveryDate = new FieldPropertyInfo(typeof(s_order_pos), "confirmed_delivery_date");

        public static FieldPropertyInfo AllowEquivalent = new FieldPropertyInfo(typeof(s_order_pos), "allow_equivalent");

        public static FieldPropertyInfo CancelledQuantity = new FieldPropertyInfo(typeof(s_order_pos), "cancelled_quantity");

        public static FieldPropertyInfo DeliveredQuantity = new FieldPropertyInfo(typeof(s_order_pos), "delivered_quantity");

        public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(s_order_pos), "create_date");

        public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo(typeof(s_order_pos), "creator_user_id");

        public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo(typeof(s_order_pos), "app_modified_date");

        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(s_order_pos), "delete_journal_id");
    }
}
