/*
 * Serves stock records from the shared store through All, which hides rows with a
 * delete_journal_id. Search can narrow to one company passed as the context's additional object,
 * then keeps stocks whose name contains every typed word, ignoring case; GetObjectValue shows the
 * stock name.
 */
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Utilities.HelpClass;
using System;
using System.Linq;
using Realms;

namespace DorveRio.Repositories
{
    public class StockRepository : IPageRepository<stock>
    {
        public IQueryable<stock> All()
        {
            return CommonSettings.DbRepository.All<stock>().Where(a => a.delete_journal_id == null);
        }

        public IQueryable<stock> Search(SearchContext context)
        {
            var query = All();
            if (context?.AdditionalObj != null)
            {
                // Only a company narrows the list; an additional object of any other type is
                // ignored.
                var comp = context?.AdditionalObj as company;
                if (comp != null)
                {
                    query = query.Where(a => a.company_id == comp);
                }
            }

            if (!string.IsNullOrEmpty(context?.SearchText))
            {
                var array = HelperClass.GetSplitWord(context.SearchText, true);
                foreach (var item in array)
                {
                    // Filters are chained one per word, so every word must appear in the name.
                    query = query.Where(o => o.name.Contains(item, StringComparison.OrdinalIgnoreCase));
                }
            }

            // No ordering is applied, so results come in store order.
            return query;
        }

        public string GetObjectValue(object objectInfo)
        {
            var stock = objectInfo as stock;
            return stock.name;
        }
    }
}
