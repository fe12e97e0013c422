/*
 * Lists set rows of the article table that have no delete journal entry, first narrowed by an
 * optional ArticleFilterContext and then by search text. The search text is split into words, and
 * each word adds its own Where. Within one word, FilterExpressionHelper.CreateOrExpression ORs one
 * Contains test per enum value selected in the filter's SearchFields. GetObjectValue turns a
 * picked row into display text.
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
    /// <summary>
    /// Same search as articles, restricted to rows typed "Set".
    /// </summary>
    public class ArticleSetRepository : IPageRepository<article>
    {
        public IQueryable<article> All()
        {
            // Sets share the article table with plain articles, so the type_helper test is what
            // separates this list from ArticleRepository.All.
            return CommonSettings.DbRepository.All<article>().Where(a => a.type_helper == "Set" && a.delete_journal_id == null);
        }

        public IQueryable<article> Search(SearchContext context)
        {
            var query = All();
            var filter = context?.Filters as ArticleFilterContext;
            if (filter != null)
            {
                // Filter conditions are applied first, so the text search only narrows rows
                // already limited by favourite, stock and catalog.
                query = filter.ApplyFilter(query);
            }

            if (!string.IsNullOrEmpty(context?.SearchText))
            {
                string[] words = HelperClass.GetSplitWord(context.SearchText);

                foreach (string searchValue in words)
                {
                    // Without a filter, every field is searched. Unlike the article search, None
                    // is not widened to All here, so the filter's value is used as set.
                    ArticleSearchFields searchFields = filter?.SearchFields ?? ArticleSearchFields.All;
                    var expr = FilterExpressionHelper.CreateOrExpression<article, ArticleSearchFields>(Enums.Enumerate<ArticleSearchFields>(),
                        (v) =>
                        {
                            Expression<Func<article, bool>> fieldExpr = null;

                            // Unlike the article search, there is no catch-all branch, so a flag
                            // value not listed here adds no condition.
                            if (searchFields.HasFlag(v))
                            {
                                // A zero enum value passes HasFlag for any mask but matches none
                                // of the branches below, so it also yields null.
                                if (v == ArticleSearchFields.Number)
                                {
                                    fieldExpr = (o => (o.number != null && o.number.Contains(searchValue, StringComparison.OrdinalIgnoreCase)));
                                }
                                else if (v == ArticleSearchFields.SearchKey)
                                {
                                    fieldExpr = (o => (o.searchkey != null && o.searchkey.Contains(searchValue, StringComparison.OrdinalIgnoreCase)));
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
                            }
                            return fieldExpr;
                        }
                       );

                    // Every word must match at least one selected field.
                    query = query.Where(expr);
                }
            }

            return query;
        }

        public string GetObjectValue(object objectInfo)
        {
            article obj = (article)objectInfo;
            // The number goes on the first line and the article text on the second, as in the
            // article list.
            return $"{obj.number}\n{obj.rich_text_id1}";
        }
    }
}
