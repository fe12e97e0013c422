/*
 * Provides supplier lookups for paged lists. Search restricts All() to a company passed as the
 * context's additional object, and then matches search words against the address and the supplier
 * number in memory. GetObjectValue gives the display name from the address.
 */
using System;
using System.Linq;
using Realms;
using Calnotor.BO;
using Calnotor.TableObjects;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Utilities.HelpClass;


namespace DorveRio.Repositories
{
    public class SupplierRepository : IPageRepository<supplier>
    {
        public IQueryable<supplier> All()
        {
            return CommonSettings.DbRepository.All<supplier>().Where(a=> a.delete_journal_id == null);
        }

        public IQueryable<supplier> Search(SearchContext context)
        {
            var query = this.All();

            if (context != null && context.AdditionalObj != null)
            {
                // AdditionalObj must be a company, because the direct cast throws for any other
                // type.
                company comp = (company)context?.AdditionalObj;

                if (comp != null)
                    query = query.Where(a => a.company_id == comp);
            }
            if (!string.IsNullOrEmpty(context?.SearchText))
            {
                var splitText = HelperClass.GetSplitWord(context.SearchText, true);
                var queryList = query.AsEnumerable();

                foreach (var word in splitText)
                {
                    // Each word must match the address full name, the full city or the supplier
                    // number, ignoring case. Several words must all match, so "meier berlin" needs
                    // both words.
                    queryList = queryList.Where(o => (o.address_id != null && o.address_id.full_name.Contains(word, StringComparison.OrdinalIgnoreCase))
                                                       || (o.address_id != null && o.address_id.full_city.Contains(word, StringComparison.OrdinalIgnoreCase))
                                                       || (o.number != null && o.number.Contains(word, StringComparison.OrdinalIgnoreCase)));
                }

                query = queryList.AsQueryable();
            }

            return query;
        }

        public string GetObjectValue(object objectInfo)
        {
            return (objectInfo as supplier).address_id.name;
        }
    }
}
