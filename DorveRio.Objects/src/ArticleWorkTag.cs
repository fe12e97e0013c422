
/*
 * Holds one FieldPropertyInfo per column of DorveRio.Do.article_work_tag, each pairing that type
 * with the snake_case name string it is constructed from.
 */
namespace DorveRio.Objects
{
    public static class ArticleWorkTag
    {
        public static DorveRio.Objects.Field.FieldPropertyInfo Id = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.article_work_tag), "id");
        /// <summary>
        /// Only the type argument tells this "number" entry apart from Boq.Number, which passes the
        /// same string with DorveRio.Do.boq.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo Number = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.article_work_tag), "number");
        public static DorveRio.Objects.Field.FieldPropertyInfo Name = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.article_work_tag), "name");
        public static DorveRio.Objects.Field.FieldPropertyInfo SalePrice = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.article_work_tag), "sale_price");
        public static DorveRio.Objects.Field.FieldPropertyInfo DeleteJournalId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.article_work_tag), "delete_journal_id");

    }
}
