
/*
 * Lists the columns of DorveRio.Do.boq as static FieldPropertyInfo handles, with one constructor
 * call per column name string. Like the sibling classes, it starts with "id" and ends with
 * "delete_journal_id", and each C# field is the PascalCase form of its string.
 */
namespace DorveRio.Objects
{
    public static class Boq
    {
        public static DorveRio.Objects.Field.FieldPropertyInfo Id = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq), "id");
        public static DorveRio.Objects.Field.FieldPropertyInfo Uid = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq), "uid");
        public static DorveRio.Objects.Field.FieldPropertyInfo CompanyId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq), "company_id");
        public static DorveRio.Objects.Field.FieldPropertyInfo Number = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq), "number");
        /// <summary>
        /// The string is the plural "commissions" and is passed unchanged, so this handle names
        /// exactly that string.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo Commissions = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq), "commissions");
        public static DorveRio.Objects.Field.FieldPropertyInfo CreateDate = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq), "create_date");
        public static DorveRio.Objects.Field.FieldPropertyInfo CreatorUserId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq), "creator_user_id");
        /// <summary>
        /// AppModifiedDate comes from "app_modified_date" and is a separate entry from CreateDate
        /// above.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo AppModifiedDate = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq), "app_modified_date");
        public static DorveRio.Objects.Field.FieldPropertyInfo DeleteJournalId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq), "delete_journal_id");

    }
}
