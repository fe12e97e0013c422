/*
 * Names the five columns of stock_place as static FieldPropertyInfo values built from
 * typeof(stock_place) and each column's name. Unlike SOrder, it has no Uid entry.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    /// <summary>
    /// field metadata about stock_place
    /// </summary>
    public static class StockPlace
    {
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(stock_place), "id");

        public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(stock_place), "company_id");

        /// <summary>
        /// The column string stock_id is also used by StockPos.StockId, on its own type.
        /// </summary>
        public static FieldPropertyInfo StockId = new FieldPropertyInfo(typeof(stock_place), "stock_id");

        public static FieldPropertyInfo Name = new FieldPropertyInfo(typeof(stock_place), "name");

        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(stock_place), "delete_journal_id");
    }
}
