/*
 * Holds one static FieldPropertyInfo per stock_pos column, each made from typeof(stock_pos) and
 * the column name, so code can address these columns by field rather than by string. Like
 * StockPlace, it has no Uid entry.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    /// <summary>
    /// field metadata about stock_pos
    /// </summary>
    public static class StockPos
    {
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(stock_pos), "id");

        public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(stock_pos), "company_id");

        public static FieldPropertyInfo StockId = new FieldPropertyInfo(typeof(stock_pos), "stock_id");

        /// <summary>
        /// The string stock_place_id reuses the stock_place type name that StockPlace describes.
        /// StocktakePos uses the same string on its own type.
        /// </summary>
        public static FieldPropertyInfo StockPlaceId = new FieldPropertyInfo(typeof(stock_pos), "stock_place_id");

        public static FieldPropertyInfo ArticleIdentNumbers = new FieldPropertyInfo(typeof(stock_pos), "article_ident_numbers");

        public static FieldPropertyInfo ArticleId = new FieldPropertyInfo(typeof(stock_pos), "article_id");

        public static FieldPropertyInfo ArticleUnitId = new FieldPropertyInfo(typeof(stock_pos), "article_unit_id");

        public static FieldPropertyInfo PriceUnit = new FieldPropertyInfo(typeof(stock_pos), "price_unit");

        /// <summary>
        /// The four quantity fields name separate columns. This class holds no rule tying
        /// AvailableQuantity to StockQuantity or ReservedQuantity.
        /// </summary>
        public static FieldPropertyInfo StockQuantity = new FieldPropertyInfo(typeof(stock_pos), "stock_quantity");

        public static FieldPropertyInfo ReservedQuantity = new FieldPropertyInfo(typeof(stock_pos), "reserved_quantity");

        public static FieldPropertyInfo AvailableQuantity = new FieldPropertyInfo(typeof(stock_pos), "available_quantity");

        public static FieldPropertyInfo BuyPrice = new FieldPropertyInfo(typeof(stock_pos), "buy_price");

        public static FieldPropertyInfo SalePrice = new FieldPropertyInfo(typeof(stock_pos), "sale_price");

        public static FieldPropertyInfo SafetyQuantity = new FieldPropertyInfo(typeof(stock_pos), "safety_quantity");

        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(stock_pos), "delete_journal_id");
    }
}
