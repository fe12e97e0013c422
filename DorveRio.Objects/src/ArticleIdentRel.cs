
/*
 * Gives each column of the DorveRio.Do.article_ident_rel type a named static handle, built once by
 * passing that type and the column's snake_case name to the FieldPropertyInfo constructor. Callers
 * read these fields instead of repeating the name strings, and each field name is the PascalCase
 * form of its string. The fields are initialized in textual order on first use of the class, so an
 * exception from any one constructor call surfaces as a TypeInitializationException when any field
 * is accessed.
 */
namespace DorveRio.Objects
{
    public static class ArticleIdentRel
    {
        public static DorveRio.Objects.Field.FieldPropertyInfo Id = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.article_ident_rel), "id");
        public static DorveRio.Objects.Field.FieldPropertyInfo ArticleIdentId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.article_ident_rel), "article_ident_id");
        public static DorveRio.Objects.Field.FieldPropertyInfo StockId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.article_ident_rel), "stock_id");
        /// <summary>
        /// The string here is "source_article_ident_rel", with no id suffix, so the PascalCase name
        /// SourceArticleIdentRel has none either; renaming the C# field leaves the string passed to
        /// the constructor unchanged.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo SourceArticleIdentRel = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.article_ident_rel), "source_article_ident_rel");
        public static DorveRio.Objects.Field.FieldPropertyInfo RefId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.article_ident_rel), "ref_id");
        public static DorveRio.Objects.Field.FieldPropertyInfo RefTable = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.article_ident_rel), "ref_table");
        public static DorveRio.Objects.Field.FieldPropertyInfo RefDb = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.article_ident_rel), "ref_db");
        public static DorveRio.Objects.Field.FieldPropertyInfo Remark = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.article_ident_rel), "remark");
        public static DorveRio.Objects.Field.FieldPropertyInfo DischargeDate = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.article_ident_rel), "discharge_date");
        public static DorveRio.Objects.Field.FieldPropertyInfo CreateDate = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.article_ident_rel), "create_date");
        public static DorveRio.Objects.Field.FieldPropertyInfo CreatorAddressId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.article_ident_rel), "creator_address_id");
        public static DorveRio.Objects.Field.FieldPropertyInfo DeleteJournalId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.article_ident_rel), "delete_journal_id");

    }
}
