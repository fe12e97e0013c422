/*
 * Serves service_object records from the shared store through All, which hides rows with a
 * delete_journal_id. Search keeps objects whose name or number contains every typed word, ignoring
 * case, and returns them sorted by name; GetServiceObject reloads a live record by id.
 */
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Utilities.HelpClass;
using System;
using System.Linq;
using Realms;

namespace DorveRio.Repositories
{
  
    public class ServiceObjectRepository : IPageRepository<service_object>
    {
        public IQueryable<service_object> All()
        {
            return CommonSettings.DbRepository.All<service_object>().Where(a => a.delete_journal_id == null);
        }

        public IQueryable<service_object> Search(SearchContext context)
        {
            var query = All();            
            if (!string.IsNullOrEmpty(context?.SearchText))
            {
                // Each word adds its own filter, so "pump 12" keeps only objects matching both
                // "pump" and "12" in name or number.
                var array = HelperClass.GetSplitWord(context.SearchText, true);
                foreach (var item in array)
                {
                    query = query.Where(o => (o.name != null && o.name.Contains(item, StringComparison.OrdinalIgnoreCase))
                            || (o.number != null && o.number.Contains(item, StringComparison.OrdinalIgnoreCase)));
                }
            }
            // The name ordering applies even when no search text is given.
            return query.OrderBy(o => o.name);
        }

        public string GetObjectValue(object objectInfo)
        {
            var serviceObject = objectInfo as service_object;
            return serviceObject.name;
        }

        public service_object GetServiceObject(service_object serviceObj)
        {
            // Looks up by id, so a removed record or an unknown id yields null.
            return All().FirstOrDefault(a => a.id == serviceObj.id);
        }

    }
}
