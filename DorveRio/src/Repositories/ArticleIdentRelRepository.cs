/*
 * Serves article_ident_rel records for paged lists and hides rows that carry a delete journal id.
 * Search starts from records without a discharge date and can narrow them to one stock passed in
 * the search context. It then requires every search word to match either the ident number or the
 * article number.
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
    public class ArticleIdentRelRepository : IPageRepository<article_ident_rel>
    {
        public static IQueryable<article_ident_rel> All()
        {
            return CommonSettings.DbRepository.All<article_ident_rel>().Where(a => a.delete_journal_id == null);
        }

        public static IQueryable<article_ident_rel> AllWithoutDischargeDate()
        {
            return All().Where(a => a.discharge_date == null);
        }

        public IQueryable<article_ident_rel> ObjectsToPushSync()
        {
            return All().Where(t => t.id == 0);
        }

        public IQueryable<article_ident_rel> Search(SearchContext context)
        {
            var query = AllWithoutDischargeDate();

            // An AdditionalObj of any type other than stock is ignored, which leaves records from
            // all stocks in the result.
            if (context != null && context.AdditionalObj != null)
            {
                var stock_obj = context?.AdditionalObj as stock;
                if (stock_obj != null)
                {
                    query = query.Where(a => a.stock_id == stock_obj);
                }
            }

            if (!string.IsNullOrEmpty(context?.SearchText))
            {
                string[] words = HelperClass.GetSplitWord(context.SearchText);

                // Each word adds its own Where, so words combine with AND, while the ident number
                // and article number tests within one word combine with OR. For "ab 12", a record
                // must contain both "ab" and "12".
                foreach (string searchValue in words)
                {
                    var expr = (Expression<Func<article_ident_rel, bool>>)(o =>
                    (o.article_ident_id.ident_number != null && o.article_ident_id.ident_number.Contains(searchValue, StringComparison.OrdinalIgnoreCase))
                    || (o.article_ident_id.article_id != null && o.article_ident_id.article_id.number.Contains(searchValue, StringComparison.OrdinalIgnoreCase))
                    );

                    query = query.Where(expr);
                }
            }

            return query;
        }

        public static IQueryable<article_ident_rel> GetArticleIdentRel(stock stockIdObj)
        {
            // Repeats the discharge-date condition of AllWithoutDischargeDate and adds the stock
            // match.
            return All().Where(a => a.stock_id == stockIdObj && a.discharge_date == null);
        }

        public string GetObjectValue(object objectInfo)
        {
            // The cast throws InvalidCastException for any other object type; a null ident number
            // becomes an empty string.
            article_ident_rel obj = (article_ident_rel)objectInfo ;
            return obj.article_ident_id.ident_number ?? "";
        }
    }
}
