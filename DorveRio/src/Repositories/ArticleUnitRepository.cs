/*
 * Lists non-deleted article units and searches them by unit text. Every word from the search text
 * adds its own case-insensitive Contains filter, so a unit must contain all the words. An empty
 * search returns every non-deleted unit in query order.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Calnotor.Common;
using DorveRio.Do;
using DorveRio.Common;
using DorveRio.Ui.Utilities.HelpClass;
using Realms;

namespace DorveRio.Repositories
{
    public class ArticleUnitRepository : IPageRepository<article_unit>
    {
        public IQueryable<article_unit> All()
        {
            return CommonSettings.DbRepository.All<article_unit>().Where(a => a.delete_journal_id == null);
        }

        public IQueryable<article_unit> Search(SearchContext context)
        {
            var query = this.All();
            
                // A null context or empty search text skips the word filters.
                if (!string.IsNullOrEmpty(context?.SearchText))
            {
                string[] words = HelperClass.GetSplitWord(context.SearchText);

                foreach (string searchValue in words)
                {
                    var expr = (Expression<Func<article_unit, bool>>)(o => (o.unit_text.Contains(searchValue, StringComparison.OrdinalIgnoreCase))
                                                    );

                    query = query.Where(expr);
                }
            }

            return query;
        }

        public string GetObjectValue(object objectInfo)
        {
            article_unit obj = (article_unit)objectInfo;
            // The cast throws for any object that is not an article_unit.
            return obj.unit_text;
        }
    }
}
