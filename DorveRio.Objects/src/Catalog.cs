
/*
 * Defines static FieldPropertyInfo handles for the columns of DorveRio.Do.catalog, each built from
 * that type and a snake_case name. Two of the columns, kind and article_presence, are each
 * followed by a matching helper entry.
 */
namespace DorveRio.Objects
{
    public static class Catalog
    {
        public static DorveRio.Objects.Field.FieldPropertyInfo Id = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.catalog), "id");
        public static DorveRio.Objects.Field.FieldPropertyInfo AddressId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.catalog), "address_id");
        public static DorveRio.Objects.Field.FieldPropertyInfo Name = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.catalog), "name");
        public static DorveRio.Objects.Field.FieldPropertyInfo Kind = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.catalog), "kind");
        /// <summary>
        /// kind_helper is its own entry with its own string, and nothing here links it to Kind, so
        /// each one must be kept or renamed separately.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo KindHelper = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.catalog), "kind_helper");
        public static DorveRio.Objects.Field.FieldPropertyInfo ArticlePresence = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.catalog), "article_presence");
        public static DorveRio.Objects.Field.FieldPropertyInfo ArticlePresenceHelper = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.catalog), "article_presence_helper");
        /// <summary>
        /// CompanyIds, from "company_ids", is plural; Company.Id in the Company class is a
        /// different entry built on DorveRio.Do.company.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo CompanyIds = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.catalog), "company_ids");
        public static DorveRio.Objects.Field.FieldPropertyInfo DeleteJournalId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.catalog), "delete_journal_id");

    }
}
