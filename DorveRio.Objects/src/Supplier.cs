/*
 * Gives the five supplier columns as static FieldPropertyInfo values, each from typeof(supplier)
 * and a column name, so callers can write Supplier.Number instead of the literal "number".
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    /// <summary>
    /// field metadata about supplier
    /// </summary>
    public static class Supplier
    {
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(supplier), "id");

        public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(supplier), "company_id");

        public static FieldPropertyInfo AddressId = new FieldPropertyInfo(typeof(supplier), "address_id");

        public static FieldPropertyInfo Number = new FieldPropertyInfo(typeof(supplier), "number");

        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(supplier), "delete_journal_id");
    }
}
