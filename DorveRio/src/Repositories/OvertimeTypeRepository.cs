/*
 * Lists undeleted overtime types. It applies an OvertimeTypeFilterContext when Filters is set,
 * then requires each search word to appear in the name.
 */
using Realms;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Utilities.HelpClass;
using System.Linq;

namespace DorveRio.Repositories
{
    public class OvertimeTypeRepository : IPageRepository<overtime_type>
    {
        public IQueryable<overtime_type> All()
        {
            return CommonSettings.DbRepository.All<overtime_type>().Where(a => a.delete_journal_id == null);
        }

        public IQueryable<overtime_type> Search(SearchContext context)
        {
            var query = All();
            if (context?.Filters != null)
            {
                query = (context.Filters as OvertimeTypeFilterContext).ApplyFilter(query);
            }
            if (!string.IsNullOrEmpty(context?.SearchText))
            {
                var searchParts = HelperClass.GetSplitWord(context.SearchText, true);
                // Words are added as expression Where calls on the query without enumerating it
                // first. Each word must appear in name, ignoring case, so "night extra" needs both
                // words.
                foreach (var searchWord in searchParts)
                {
                    System.Linq.Expressions.Expression<System.Func<overtime_type, bool>> predicate = o => o.name.Contains(searchWord, System.StringComparison.OrdinalIgnoreCase);
                    query = query.Where(predicate);
                }

            }
            return query;
        }

        public string GetObjectValue(object objectInfo)
        {
            return (objectInfo as overtime_type).name;
        }
    }
}
