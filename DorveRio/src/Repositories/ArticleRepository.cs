/*
 * Lists and searches articles, restricted to non-deleted rows whose type_helper is "Article".
 * Search first applies an optional ArticleFilterContext taken from the context. For each search
 * word, it then builds an OR over the article fields selected in the filter's SearchFields and
 * adds it as another Where, so every word must match somewhere. FindArticle and FindAllArticle
 * look up articles by exact number or EAN.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Calnotor.Common;
using DorveRio.Do;
using DorveRio.Common;
using DorveRio.Ui.Utilities.HelpClass;
using Realms;
using Xamarin.Forms;
using Calnotor.ERP.Shared;

namespace DorveRio.Repositories
{
    public class ArticleRepository : IPageRepository<article>
    {
        public IQueryable<article> All()
        {
            return CommonSettings.DbRepository.All<article>().Where(a => a.type_helper == "Article" && a.delete_journal_id == null);
        }

        public IQueryable<article> Search(SearchContext context)
        {
            var query = All();
            // Filters of any other type are ignored, and the search then covers all fields.
            var filter = context?.Filters as ArticleFilterContext;
            if (filter != null)
            {
                query = filter.ApplyFilter(query);
            }

            if (!string.IsNullOrEmpty(context?.SearchText))
            {
                string[] words = HelperClass.GetSplitWord(context.SearchText);

                foreach (string searchValue in words)
                {
                    // Read inside the loop but the same for every word; with no filter, every
                    // field is searched.
                    ArticleSearchFields searchFields = filter?.SearchFields ?? ArticleSearchFields.All;
                    // No chosen field (None, until the user picks search fields) searches every field.
                    if (searchFields == ArticleSearchFields.None)
                        searchFields = ArticleSearchFields.All;
                    // Each enumerated ArticleSearchFields value is passed to the lambda, which
                    // returns an expression only for values selected in searchFields and null
                    // otherwise. With Number and SearchKey selected and the word "ab", only those
                    // two members yield a Contains test.
                    var expr = FilterExpressionHelper.CreateOrExpression<article, ArticleSearchFields>(Enums.Enumerate<ArticleSearchFields>(),
                        (v) =>
                        {
                            Expression<Func<article, bool>> fieldExpr = null;

                            // The default value is skipped, so it never adds a clause, even though
                            // HasFlag with a zero value is always true.
                            if (v != default(ArticleSearchFields) && searchFields.HasFlag(v))
                            {
                                if (v == ArticleSearchFields.Number)
                                {
                                    fieldExpr = (o => (o.number != null  && o.number.Contains(searchValue, StringComparison.OrdinalIgnoreCase)));
                                }
                                else if (v == ArticleSearchFields.SearchKey)
                                {
                                    fieldExpr = (o => (o.searchkey != null  && o.searchkey.Contains(searchValue, StringComparison.OrdinalIgnoreCase)));
                                }
                                else if (v == ArticleSearchFields.RichText1)
                                {
                                    fieldExpr = (o => (o.rich_text_id1 != null && o.rich_text_id1.Contains(searchValue, StringComparison.OrdinalIgnoreCase)));
                                }
                                else if (v == ArticleSearchFields.CustomNumber)
                                {
                                    fieldExpr = (o => (o.custom_number != null && o.custom_number.Contains(searchValue, StringComparison.OrdinalIgnoreCase)));
                                }
                                else if (v == ArticleSearchFields.CustomSearchKey)
                                {
                                    fieldExpr = (o => (o.custom_searchkey != null && o.custom_searchkey.Contains(searchValue, StringComparison.OrdinalIgnoreCase)));
                                }
                                else
                                {
                                    // Reached for any selected member other than the five named
                                    // fields, such as a combined value whose bits are all set in
                                    // searchFields; it tests all five fields at once.
                                    fieldExpr = (o => (o.number != null && o.number.Contains(searchValue, StringComparison.OrdinalIgnoreCase))
                                                || (o.searchkey != null && o.searchkey.Contains(searchValue, StringComparison.OrdinalIgnoreCase))
                                                || (o.rich_text_id1 != null && o.rich_text_id1.Contains(searchValue, StringComparison.OrdinalIgnoreCase))
                                                || (o.custom_number != null && o.custom_number.Contains(searchValue, StringComparison.OrdinalIgnoreCase))
                                                || (o.custom_searchkey != null && o.custom_searchkey.Contains(searchValue, StringComparison.OrdinalIgnoreCase))
                                                );
                                }
                            }

                            return fieldExpr;
                        }
                       );

                    query = query.Where(expr);

                }
            }

            return query;
        }

        public article FindArticle(string articleNumber)
        {
            // Returns the first article whose number or EAN equals the text exactly, or null when
            // none does. When several match, which one comes first depends on the query order.
            return All().FirstOrDefault(a => a.number == articleNumber || a.ean == articleNumber);
        }

        public IQueryable<article> FindAllArticle(string articleNumber)
        {
            return All().Where(a => a.number == articleNumber || a.ean == articleNumber);
        }

        public string GetObjectValue(object objectInfo)
        {
            article obj = (article)objectInfo;
            // Builds two-line display text: the number, then rich_text_id1.
            return $"{obj.number}\n{obj.rich_text_id1}";
        }
    }
}
