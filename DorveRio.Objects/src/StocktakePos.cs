/*
 * Maps each stocktake_pos column to a static FieldPropertyInfo built from typeof(stocktake_pos)
 * and the column's name. The class's static initializers set the fields before any of them is
 * read.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    /// <summary>
    /// field metadata about stocktake_pos
    /// </summary>
    public static class StocktakePos
    {
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(stocktake_pos), "id");

        public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(stocktake_pos), "uid");

        public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(stocktake_pos), "company_id");

        public static FieldPropertyInfo StocktakeId = new FieldPropertyInfo(typeof(stocktake_pos), "stocktake_id");

        public static FieldPropertyInfo ArticleId = new FieldPropertyInfo(typeof(stocktake_pos), "article_id");

        /// <summary>
        /// Both StockPlaceId and StockPosId are kept, with the strings stock_place_id and
        /// stock_pos_id, matching the entity names that StockPlace and StockPos describe.
        /// </summary>
        public static FieldPropertyInfo StockPlaceId = new FieldPropertyInfo(typeof(stocktake_pos), "stock_place_id");

        public static FieldPropertyInfo StockPosId = new FieldPropertyInfo(typeof(stocktake_pos), "stock_pos_id");

        /// <summary>
        /// ExpectedQuantity, StocktakeQuantity and DifferenceQuantity are three stored columns, and
        /// no computation between them happens here.
        /// </summary>
        public static FieldPropertyInfo ExpectedQuantity = new FieldPropertyInfo(typeof(stocktake_pos), "expected_quantity");

        public static FieldPropertyInfo StocktakeDate = new FieldPropertyInfo(typeof(stocktake_pos), "stocktake_date");

        public static FieldPropertyInfo StocktakeQuantity = new FieldPropertyInfo(typeof(stocktake_pos), "stocktake_quantity");

        public static FieldPropertyInfo QuantityStateColor = new FieldPropertyInfo(typeof(stocktake_pos), "quantity_state_color");

        public static FieldPropertyInfo DifferenceQuantity = new FieldPropertyInfo(typeof(stocktake_pos), "difference_quantity");

        /// <summary>
        /// CreateDate, CreatorUserId, AppModifiedDate and DeleteJournalId close the list here as
        /// they do in SOrderPos, with the same column strings on a different type.
        /// </summary>
        public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(stocktake_pos), "create_date");

        public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo(typeof(stocktake_pos), "creator_user_id");

        public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo(typeof(stocktake_pos), "app_modified_date");

        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(stocktake_pos), "delete_journal_id");
    }
}
