/*
 * Exposes one shared FieldPropertyInfo per listed member of stock, each pairing that type with a
 * snake_case name. Callers write Stock.Name instead of the type and the string.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    public static class Stock
    {
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(stock), "id" );
        public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(stock), "company_id" );
        public static FieldPropertyInfo Name = new FieldPropertyInfo(typeof(stock), "name" );
        public static FieldPropertyInfo AddressId = new FieldPropertyInfo(typeof(stock), "address_id" );
        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(stock), "delete_journal_id" );
    }
}
