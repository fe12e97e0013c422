/*
 * Reads active employees, meaning not deleted, not archived and without a leave date. Search runs
 * the context's ApplySearch, then an in-memory word search, and orders the result by number.
 * FindLastLoggedUser and CurrentLoggedEmployee match records to the last logged user's address.
 */
using Realms;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Utilities.HelpClass;
using System;
using System.Linq;

namespace DorveRio.Repositories
{
    public class EmployeeRepository : IPageRepository<employee>
    {
        public IQueryable<employee> All()
        {
            return CommonSettings.DbRepository.All<employee>().Where(a => a.delete_journal_id == null && a.is_archived == false && a.leave_date == null);
        }
        //Search-Context muss auch verwendet werden, weil wir Filter hier wollen.
        public IQueryable<employee> Search(SearchContext context)
        {
            var query = All();
            if (context?.Filters != null)
            {
                // The caller's EmployeeRepository_SearchContext is used as is; otherwise a fresh one is built
                // so that the exclusion and company filter in EmployeeRepository_SearchContext run with the caller's Filters.
                query = (context as EmployeeRepository_SearchContext ?? new EmployeeRepository_SearchContext()
                {
                    Filters = context?.Filters //is needed otherwise ApplyFilter is not given   
                }).ApplySearch(query);
            }
            else
            {
                // Without Filters, the context is cast to SearchContext<employee> and its own
                // ApplySearch is used.
                query = ((SearchContext<employee>)context).ApplySearch(query);
            }
            if (!string.IsNullOrEmpty(context?.SearchText))
            {
                // Every word must appear, ignoring case, in the address's full name, its full city
                // or the employee number. The terms are combined through successive Where calls.
                var items = HelperClass.GetSplitWord(context.SearchText, true);
                var newQuery = query.AsEnumerable();
                foreach (var s in items)
                {
                    newQuery = newQuery.Where(o => (o.address_id != null && o.address_id.full_name.Contains(s, StringComparison.OrdinalIgnoreCase))
                                                        || (o.address_id != null && o.address_id.full_city.Contains(s, StringComparison.OrdinalIgnoreCase))
                                                        || (o.number != null && o.number.Contains(s, StringComparison.OrdinalIgnoreCase)));
                }
                query = newQuery.AsQueryable();
            }      
         return query.OrderBy(a => a.number);      
        }

        public IQueryable<employee> FindLastLoggedUser()
        {
            var query = All();
            // Can return several records. CompanyRepository counts them and reads company_id from
            // them.
            query = query.Where(e => e.address_id == Common.DeviceConfig.LastLoggedUser.address_id);
            return query;                       
        }


        public employee CurrentLoggedEmployee(company currentCompany = null)
        {
            var query = All();
            // Both the given company and the last logged user's address must match. The first such
            // active record is returned, or null.
            query = query.Where(e => e.company_id == currentCompany && e.address_id == Common.DeviceConfig.LastLoggedUser.address_id);
            return query.FirstOrDefault();            
        }

        public string GetObjectValue(object objectInfo)
        {
            return (objectInfo as employee).address_id.full_name;
        }
    }
}
