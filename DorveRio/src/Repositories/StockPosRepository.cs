/*
 * Serves stock_pos records from the shared store through All, which hides rows with a
 * delete_journal_id. Search requires a stock from the context, then applies an optional
 * StockPosFilterContext by stock place, then matches each typed word in memory against several
 * article fields. The Find methods look up positions by stock and article, FindAllStockPos matches
 * articles by number, and GetObjectValue shows the article number.
 */
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Utilities.HelpClass;
using System;
using System.Collections.Generic;
using System.Linq;
using Realms;

namespace DorveRio.Repositories
{
    public class StockPosRepository : IPageRepository<stock_pos>
    {
        public IQueryable<stock_pos> All()
        {
            return CommonSettings.DbRepository.All<stock_pos>().Where(a => a.delete_journal_id == null);
        }

        public IQueryable<stock_pos> Search(SearchContext context)
        {
            // Without a stock in the context, Search returns an empty set.
            var stock_id_obj = context?.AdditionalObj as stock;
            if (stock_id_obj != null)
            {
                var query = All();

                query = query.Where(s => s.stock_id == stock_id_obj);

                if (context?.Filters != null)
                {
                    var filters = context?.Filters as StockPosFilterContext;
                    if (filters != null)
                    {
                        // The stock place filter runs before the text filter, so words only match
                        // positions at that place.
                        query = filters.ApplyFilter(query);
                    }
                }

                if (!string.IsNullOrEmpty(context?.SearchText))
                {
                    var array = HelperClass.GetSplitWord(context.SearchText, true);
                    // The word filter reads the related article's fields and runs in memory on
                    // this enumerable, not in the store.
                    IEnumerable<stock_pos> data = query.AsEnumerable();
                    foreach (var item in array)
                    {
                        // A word matches through the article's number, search key, rich text,
                        // custom number or custom search key; all words must match.
                        data = data.Where(o =>
                                          (o.article_id.number != null && o.article_id.number.Contains(item, StringComparison.OrdinalIgnoreCase)) ||
                                          (o.article_id.searchkey != null && o.article_id.searchkey.Contains(item, StringComparison.OrdinalIgnoreCase)) ||
                                          (o.article_id.rich_text_id1 != null && o.article_id.rich_text_id1.Contains(item, StringComparison.OrdinalIgnoreCase)) ||
                                          (o.article_id.custom_number != null && o.article_id.custom_number.Contains(item, StringComparison.OrdinalIgnoreCase)) ||
                                          (o.article_id.custom_searchkey != null && o.article_id.custom_searchkey.Contains(item, StringComparison.OrdinalIgnoreCase))
                                        );
                    }
                    query = data.AsQueryable();
                }
                return query;
            }
            return Enumerable.Empty<stock_pos>().AsQueryable();
        }

        public stock_pos FindStockPos(stock stockId, article articleId)
        {
            // Returns the first live position for the stock and article, or null when there is
            // none.
            return All().Where(s => s.stock_id == stockId && s.article_id == articleId).FirstOrDefault();
        }

        public stock_pos FindStockPosWithLinkArticle(stock stockId, article articleId)
        {
            var list = All().Where(s => s.stock_id == stockId && s.article_id == articleId);
            // Returns a position only when exactly one matches; with two positions for the same
            // stock and article the result is null.
            if(list.Any() && list.Count() == 1)
            {
                return list.FirstOrDefault();
            }
            return null;
        }

        public IQueryable<stock_pos> FindAllStockPos(stock stockId, IQueryable<article> articleList)
        {
            var query = All().Where(s => s.stock_id == stockId).AsEnumerable();
            // Positions whose article number matches any listed article are kept; an empty
            // list keeps every position of the stock.
            var numbers = articleList.AsEnumerable().Select(a => a.number).ToList();
            if (numbers.Count > 0)
            {
                // Matching by article number, not by object, also keeps positions of a different
                // article record that shares a listed number.
                query = query.Where(o => o.article_id != null && numbers.Contains(o.article_id.number));
            }
            // The result is an in-memory sequence wrapped as a queryable.
            return query.AsQueryable();
        }

        public IQueryable<stock_pos> GetStockPosList(stock stockId)
        {
            // All live positions of the stock, with no ordering.
            return All().Where(s => s.stock_id == stockId);
        }

        public string GetObjectValue(object objectInfo)
        {
            var stockPos = objectInfo as stock_pos;
            return stockPos.article_id.number;
        }
    }

    /// <summary>
    /// Filter used by StockPosRepository.Search; with StockPlaceObject left null it changes
    /// nothing.
    /// </summary>
    public class StockPosFilterContext : ListFilter<stock_pos>
    {
        public stock_place StockPlaceObject = null;
        public override IQueryable<stock_pos> ApplyFilter(IQueryable<stock_pos> query)
        {
            if(StockPlaceObject != null)
            {
                // Keeps only positions linked to the chosen stock place.
                query = query.Where(a => a.stock_place_id != null && a.stock_place_id == StockPlaceObject);
            }
            return query;
        }
    }

}
