/*
 * Lists, searches and creates stocktake lines (stocktake_pos) for paged lists. Search first
 * narrows All() with a StocktakePosFilterContext, whose ApplyFilter restricts the lines to one
 * stocktake and chooses counted or uncounted ones, and then matches search words in memory.
 * CopyStockPosToStocktakePos seeds a stocktake with one line per stock position. The Find methods
 * look lines up by stocktake and article.
 */
using System;
using System.Linq;
using Realms;
using Calnotor.BO;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Utilities.HelpClass;

namespace DorveRio.Repositories
{
    public class StocktakePosRepository : IPageRepository<stocktake_pos>
    {
        public IQueryable<stocktake_pos> All()
        {
            return CommonSettings.DbRepository.All<stocktake_pos>().Where(a=> a.delete_journal_id == null);
        }

        public IQueryable<stocktake_pos> Search(SearchContext context)
        {
            var query = this.All();

            if (context?.Filters != null)
            {
                // Filters must be a StocktakePosFilterContext, because the as-cast yields null for
                // any other type and the call then fails.
                query = (context.Filters as StocktakePosFilterContext).ApplyFilter(query);
            }
            if (!string.IsNullOrEmpty(context?.SearchText))
            {
                var splitText = HelperClass.GetSplitWord(context.SearchText, true);
                // The text match runs in memory because it uses case-insensitive Contains. Each
                // word narrows the result further, so a line must match every word in at least one
                // article field or in the stock place name. For example, "screw hall" keeps only
                // lines that match both words.
                var queryList = query.AsEnumerable();

                foreach (var word in splitText)
                {
                    queryList = queryList.Where(o => (o.article_id.number != null && o.article_id.number.Contains(word, StringComparison.OrdinalIgnoreCase))
                                                   || (o.article_id.rich_text_id1 != null && o.article_id.rich_text_id1.Contains(word, StringComparison.OrdinalIgnoreCase)) 
                                                   || (o.article_id.searchkey != null && o.article_id.searchkey.Contains(word, StringComparison.OrdinalIgnoreCase))
                                                   || (o.article_id.custom_number != null && o.article_id.custom_number != null && o.article_id.custom_number.Contains(word, StringComparison.OrdinalIgnoreCase))
                                                   || (o.article_id.custom_searchkey != null && o.article_id.custom_searchkey != null && o.article_id.custom_searchkey.Contains(word, StringComparison.OrdinalIgnoreCase))
                                                   || (o.stock_place_id != null && o.stock_place_id.name != null && o.stock_place_id.name.Contains(word, StringComparison.OrdinalIgnoreCase)));
                }

                query = queryList.AsQueryable();
            }

            return query;
        }

        public string GetObjectValue(object objectInfo)
        {
            return ((stocktake_pos)objectInfo).article_id.number;
        }

        public IQueryable<stocktake_pos> ObjectsToPushSync()
        {
            // Only lines with id 0 are returned, ordered by stock place.
            return All().Where(t => t.id == 0).OrderBy(t => t.stock_place_id);
        }

        public IQueryable<stocktake_pos> ObjectsToPushSync(stocktake stocktakeObj)
        {
            return All().Where(t => t.stocktake_id == stocktakeObj).OrderBy(t => t.stock_place_id);
        }

        public stocktake_pos FindStocktakePosId(stocktake stocktakeId, article articleId)
        {
            return All().Where(t => t.stocktake_id == stocktakeId && t.article_id == articleId).FirstOrDefault();
        }

        public IQueryable<stocktake_pos> FindAllStocktakePos(stocktake stocktakeId, IQueryable<article> articleList)
        {
            // Lines whose article number matches any of the listed articles are kept; with an
            // empty list all lines of the stocktake are returned.
            var queryList = All().Where(s => s.stocktake_id == stocktakeId).AsEnumerable();

            var numbers = articleList.AsEnumerable().Select(a => a.number).ToList();
            if (numbers.Count > 0)
            {
                // Matching is by article number, not by article object, so a line is kept when its
                // article has the same number as a listed article.
                queryList = queryList.Where(o => o.article_id != null && numbers.Contains(o.article_id.number));
            }

            return queryList.AsQueryable();
        }

        public stocktake_pos FindStocktakePosWithLinkArticle(stocktake stocktakeId, article articleId)
        {
            var query = All().Where(s => s.stocktake_id == stocktakeId && s.article_id == articleId);

            // A line is returned only when exactly one matches. Zero matches, or two lines for the
            // same article, both give null.
            if (query.Any() && query.Count() == 1)
            {
                return query.FirstOrDefault();
            }

            return null;
        }

        public IQueryable<stocktake_pos> GetStocktakePosList(stocktake stocktakeId)
        {
            return All().Where(t => t.stocktake_id == stocktakeId);
        }

        public IQueryable<stocktake_pos> CopyStockPosToStocktakePos(stock stockId, stocktake stocktakeId)
        {
            var items = RepositoryItem.StockPos.GetStockPosList(stockId);

            using (ITableTransaction writer = CommonSettings.DbRepository.BeginWrite())
            {
                foreach (var item in items)
                {
                    // Each stock position becomes one line that holds the stock quantity as
                    // expected_quantity and links back to the position. All lines are committed in
                    // one transaction, and then the stocktake's full list is returned, including
                    // any lines it already had.
                    var stocktakePos = new stocktake_pos
                    {
                        stocktake_id = stocktakeId,
                        article_id = item.article_id,
                        stock_place_id = item.stock_place_id,
                        stock_pos_id = item,
                        expected_quantity = item.stock_quantity,
                        company_id = stocktakeId.company_id,
                    };

                    CommonSettings.DbRepository.SaveObj(stocktakePos);
                }

                writer.Commit();
            }

            return GetStocktakePosList(stocktakeId);
        }
    }
    public class StocktakePosFilterContext : ListFilter<stocktake_pos>
    {
        public bool IsAll = false;
        public bool IsRecordList = false;
        public stocktake StocktakeId;
        public stock_place StockPlaceId;
        public override IQueryable<stocktake_pos> ApplyFilter(IQueryable<stocktake_pos> query)
        {
            // Every result is limited to the lines of StocktakeId.
            query = query.Where(a => a.stocktake_id == this.StocktakeId);

            // IsRecordList shows only counted lines and ignores IsAll and StockPlaceId. Otherwise
            // only uncounted lines are shown unless IsAll is set, optionally narrowed to one stock
            // place.
            if (this.IsRecordList)
                query = query.Where(a => a.stocktake_quantity != null);
            else
            {
                if (!this.IsAll)
                    query = query.Where(a => a.stocktake_quantity == null);

                if (this.StockPlaceId != null)
                    query = query.Where(a => a.stock_place_id == this.StockPlaceId);
            }

            return query;
        }
    }
}
