/*
 * Reads company records from the shared repository and answers lookups by id, text search and the
 * companies of the last logged user. All hides companies with a delete journal entry. Search
 * splits the text into words and runs the word matching in memory. The parameterless
 * GetUserAllowedCompany builds a company list from the logged user's employee records. The
 * overload picks a single company from a list or from those records.
 */
using Realms;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Utilities.HelpClass;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DorveRio.Repositories
{
    //Companies Repo
    public class CompanyRepository : IPageRepository<company>
    {
        public IQueryable<company> All()
        {
            return CommonSettings.DbRepository.All<company>().Where(c=> c.delete_journal_id == null); ;
        }

        public IQueryable<company> Search(SearchContext context)
        {
            var query = All();

            if (!string.IsNullOrEmpty(context?.SearchText))
            {                               
                // The query is enumerated, and each word then adds another Where, so a company
                // must match every word in its address's full name or full city, ignoring case.
                IEnumerable<company> mainQuery = query.AsEnumerable();
                foreach (string searchWord in HelperClass.GetSplitWord(context.SearchText, true))
                {
                    Func<company, bool> predicate = o => (o.address_id != null && o.address_id.full_name.Contains(searchWord, StringComparison.OrdinalIgnoreCase)) ||
                        (o.address_id != null && o.address_id.full_city.Contains(searchWord, StringComparison.OrdinalIgnoreCase));
                    mainQuery = mainQuery.Where(predicate);
                }

                query = mainQuery.AsQueryable();
            }
            return query;
        }

        public company GetFirstOrDefaultCompany()
        {
            return All().FirstOrDefault();
        }

        public int GetCompanyCount()
        {
            return All().Count();
        }

        public company FindCompanyById(long companyId)
        {
            // Ids of zero or less throw. An id with no match returns null.
            if (companyId <= 0)
                throw new ArgumentOutOfRangeException(nameof(companyId));
            return All().SingleOrDefault(c => c.id == companyId);
        }

        public int GetCompanyWorkValueTime (long companyId)
        {
            // Falls back to 1 when the company is not found or its work_value_time is zero or
            // negative, so the result is always positive.
            var oldWorkValueTime = All().FirstOrDefault(c => c.id == companyId);
            if (oldWorkValueTime != null && oldWorkValueTime.work_value_time > 0)
            {
                return oldWorkValueTime.work_value_time;
            }            
            return 1;
        }

        public company GetUserAllowedCompany(IQueryable<company> companyList)
        {
            // A list with exactly one entry returns that company. With none or several, the
            // company of the logged user's only employee record is used, or null if there are zero
            // or several such records.
            if (companyList.Any() && companyList.Count() == 1)
            {
                return companyList.FirstOrDefault();
            }
            else
            {
                var employees = RepositoryItem.Employee.FindLastLoggedUser();
                if (employees.Any() && employees.Count() == 1)
                {
                    return employees.FirstOrDefault().company_id;
                }
            }
            return null;
        }

        public IQueryable<company> GetUserAllowedCompany()
        {            
            if (RepositoryItem.UserItem.FindUserById(DeviceConfig.LastLoggedUser.id) == null)
            {
                return new List<company>().AsQueryable();
            }
            else
            {
                var employees = RepositoryItem.Employee.FindLastLoggedUser();
                var companyList = new List<company>();
                foreach (var obj in employees)
                {                    
                    companyList.Add(obj.company_id);
                }
                return companyList.AsQueryable();
            }
        }

        public string GetObjectValue(object objectInfo)
        {
            return (objectInfo as company).address_id.name;
        }
    }
}
