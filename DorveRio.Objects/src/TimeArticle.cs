/*
 * Lists the seven time_article columns as static FieldPropertyInfo values, each from
 * typeof(time_article) and a column name.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    /// <summary>
    /// field metadata about time_article
    /// </summary>
    public static class TimeArticle
    {
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(time_article), "id");

        public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(time_article), "uid");

        public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(time_article), "company_id");

        public static FieldPropertyInfo ArticleId = new FieldPropertyInfo(typeof(time_article), "article_id");

        /// <summary>
        /// TimeTypeId and EmployeeId use the same column strings, time_type_id and employee_id, as
        /// the matching fields in TimeFlow, but they are built with a different type argument.
        /// </summary>
        public static FieldPropertyInfo TimeTypeId = new FieldPropertyInfo(typeof(time_article), "time_type_id");

        public static FieldPropertyInfo EmployeeId = new FieldPropertyInfo(typeof(time_article), "employee_id");

        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(time_article), "delete_journal_id");
    }
}
