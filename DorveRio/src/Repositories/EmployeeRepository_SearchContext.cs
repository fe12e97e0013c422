/*
 * Adds employee search steps. It drops employees sharing the excluded employee's address and keeps
 * only those of Filters.FilterCompanyObj when that is set. The query then goes to the base
 * ApplySearch.
 */
using DorveRio.Do;
using System.Linq;

namespace DorveRio.Repositories
{
    public class EmployeeRepository_SearchContext : SearchContext<employee>
    {
        public employee ExcludeEmployeeObj;

        public override IQueryable<employee> ApplySearch(IQueryable<employee> query)
        {
            if (ExcludeEmployeeObj != null)
            {
                var tempId = ExcludeEmployeeObj.address_id;
               query = query.Where(e => e.address_id != tempId);
            }
            if (Filters?.FilterCompanyObj != null)
            {
                query = query.Where(e => e.company_id == Filters.FilterCompanyObj);
            }
            return base.ApplySearch(query);
        }
    }  
}
