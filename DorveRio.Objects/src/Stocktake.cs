/*
 * Holds one shared FieldPropertyInfo for each listed member of stocktake, each built from that
 * type and a snake_case name string. The class is static with no methods, so callers read fields
 * such as Stocktake.ClosedDate. Each field is set once by its initializer, in declaration order.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    /// <summary>
    /// "stocktake" is a single part, so the class is Stocktake rather than StockTake, and it is a
    /// different class from Stock.
    /// </summary>
    public static class Stocktake
    {
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(stocktake), "id" );
        public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(stocktake), "uid" );
        public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(stocktake), "company_id" );
        /// <summary>
        /// StockId is only a handle for the "stock_id" name on stocktake and does not refer to any
        /// field of the Stock class.
        /// </summary>
        public static FieldPropertyInfo StockId = new FieldPropertyInfo(typeof(stocktake), "stock_id" );
        public static FieldPropertyInfo Note = new FieldPropertyInfo(typeof(stocktake), "note" );
        public static FieldPropertyInfo StartDate = new FieldPropertyInfo(typeof(stocktake), "start_date" );
        public static FieldPropertyInfo EndDate = new FieldPropertyInfo(typeof(stocktake), "end_date" );
        /// <summary>
        /// ClosedState and ClosedStateHelper are two independent handles, and the constructor
        /// receives nothing that ties one to the other.
        /// </summary>
        public static FieldPropertyInfo ClosedState = new FieldPropertyInfo(typeof(stocktake), "closed_state" );
        public static FieldPropertyInfo ClosedStateHelper = new FieldPropertyInfo(typeof(stocktake), "closed_state_helper" );
        public static FieldPropertyInfo ClosedDate = new FieldPropertyInfo(typeof(stocktake), "closed_date" );
        public static FieldPropertyInfo ClosedAddressId = new FieldPropertyInfo(typeof(stocktake), "closed_address_id" );
        public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(stocktake), "create_date" );
        public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo(typeof(stocktake), "creator_user_id" );
        public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo(typeof(stocktake), "creator_address_id" );
        public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo(typeof(stocktake), "app_modified_date" );
        /// <summary>
        /// A new field must keep typeof(stocktake) and match the member's name exactly in its
        /// string, since a typo in the literal is not caught at compile time.
        /// </summary>
        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(stocktake), "delete_journal_id" );
    }
}
