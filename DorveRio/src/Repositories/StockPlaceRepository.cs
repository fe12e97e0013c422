/*
 * Serves stock_place records from the shared store through All, which hides rows with a
 * delete_journal_id. Search only returns places once a stock is passed as the context's additional
 * object, then keeps those whose name contains every typed word; GetObjectValue shows the place
 * name.
 */
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Utilities.HelpClass;
using System;
using System.Linq;
using Realms;

namespace DorveRio.Repositories
{
    public class StockPlaceRepository: IPageRepository<stock_place>
    {
        public IQueryable<stock_place> All()
        {
            return CommonSettings.DbRepository.All<stock_place>().Where(a => a.delete_journal_id == null);
        }

        public IQueryable<stock_place> Search(SearchContext context)
        {
            // A stock is required: without one, or with any other object type, the result is
            // empty.
            var stock_id_obj = context?.AdditionalObj as stock;
            if (stock_id_obj != null)
            {
                var query = All().Where(s => s.stock_id == stock_id_obj);

                if(!string.IsNullOrEmpty(context?.SearchText))
                {
                    var array = HelperClass.GetSplitWord(context.SearchText, true);
                    foreach (var item in array)
                    {
                        // Chained per word, so each word must appear in the place name, ignoring
                        // case.
                        query = query.Where(o => o.name.Contains(item, StringComparison.OrdinalIgnoreCase));
                    }                    
                }                 
                return query;
            }
            return Enumerable.Empty<stock_place>().AsQueryable();
        }

        public string GetObjectValue(object objectInfo)
        {
            var stockPlace = objectInfo as stock_place;
            return stockPlace.name;
        }
    }
}
