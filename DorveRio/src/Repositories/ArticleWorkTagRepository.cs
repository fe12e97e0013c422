/*
 * Lists non-deleted article work tags and searches them by number or name, requiring every search
 * word to appear in one of the two. Search results are always sorted by number, with or without
 * search text.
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
    public class ArticleWorkTagRepository : IPageRepository<article_work_tag>
    {
        public IQueryable<article_work_tag> All()
        {
            return CommonSettings.DbRepository.All<article_work_tag>().Where(a => a.delete_journal_id == null);
        }

        public IQueryable<article_work_tag> Search(SearchContext context)
        {
            var query = All();

            if (!string.IsNullOrEmpty(context?.SearchText))
            {
                string[] words = HelperClass.GetSplitWord(context.SearchText);

                foreach (string searchValue in words)
                {
                    // Within one word, number and name combine with OR; across words, the chained
                    // Where calls combine with AND.
                    var expr = (Expression<Func<article_work_tag, bool>>)(o => (o.number.Contains(searchValue, StringComparison.OrdinalIgnoreCase))
                                                    || (o.name.Contains(searchValue, StringComparison.OrdinalIgnoreCase))
                                                    );

                    query = query.Where(expr);
                }
            }

            return query.OrderBy(a => a.number);
        }

        public article_work_tag FindArticleWorkTag(string awtNumber, string awtName)
        {
            // Both number and name must match exactly; returns null when no tag has that pair.
            return All().FirstOrDefault(a => a.number == awtNumber && a.name == awtName);
        }

        public string GetObjectValue(object objectInfo)
        {
            article_work_tag obj = (article_work_tag)objectInfo;
            // Lists show the tag by its name, not its number.
            return obj.name;
        }
    }
}
