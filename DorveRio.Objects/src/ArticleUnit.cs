
/*
 * Three public static fields each pass typeof article_unit and one column-name string to the
 * FieldPropertyInfo constructor.
 */
namespace DorveRio.Objects
{
    /// <summary>
    /// Column descriptors for the article_unit record type, one per column.
    /// </summary>
    public static class ArticleUnit
    {
        public static DorveRio.Objects.Field.FieldPropertyInfo Id = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.article_unit), "id");
        public static DorveRio.Objects.Field.FieldPropertyInfo UnitText = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.article_unit), "unit_text");
        /// <summary>
        /// Shares its column string with other classes; only the typeof argument tells them apart.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo DeleteJournalId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.article_unit), "delete_journal_id");

    }
}
