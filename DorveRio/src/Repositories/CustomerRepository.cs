/*
 * Manages customer records. All returns undeleted customers ordered by address name. Search
 * applies an optional CustomerFilterContext and then a word search. SaveObject and DeleteCustomer
 * write through the shared repository inside a committed transaction. Records with id 0 are what
 * ObjectsToPushSync lists and the only ones DeleteCustomer removes.
 */
using Realms;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Utilities.HelpClass;
using System;
using System.Linq;

namespace DorveRio.Repositories
{
    public class CustomerRepository : IPageRepository<customer>
    {
        public IQueryable<customer> All()
        {
            return CommonSettings.DbRepository.All<customer>().Where(a => a.delete_journal_id == null).OrderBy(a => a.address_id.name);
        }

        public IQueryable<customer> ObjectsToPushSync()
        {
            return All().Where(t => t.id == 0);
        }

        public IQueryable<customer> Search(SearchContext context)
        {
            var query = All();                     
            if (context?.Filters != null)
            {
                // context.Filters must be a CustomerFilterContext here, and it runs on the query
                // before the query is enumerated for the word search.
                query = (context.Filters as CustomerFilterContext).ApplyFilter(query);
            }
            if (!string.IsNullOrEmpty(context?.SearchText))
            {
                var items = HelperClass.GetSplitWord(context.SearchText, true);
                // Each word adds a Where on the enumerated list, so a customer matches only if
                // every word appears, ignoring case, in one of these fields: number,
                // sccmobil_number, or the address's name, forename, street, zipcode or city.
                var newQuery = query.AsEnumerable();
                foreach (var s in items)
                {                    
                    newQuery = newQuery.Where(o => (o.number != null && o.number.Contains(s, StringComparison.OrdinalIgnoreCase)) || (o.sccmobil_number != null && o.sccmobil_number.Contains(s, StringComparison.OrdinalIgnoreCase)) ||
                    (o.address_id != null && ((o.address_id.name != null && o.address_id.name.Contains(s, StringComparison.OrdinalIgnoreCase)) ||
                    (o.address_id.forename != null && o.address_id.forename.Contains(s, StringComparison.OrdinalIgnoreCase)) || (o.address_id.street != null && o.address_id.street.Contains(s, StringComparison.OrdinalIgnoreCase)) ||
                    (o.address_id.zipcode != null && o.address_id.zipcode.Contains(s, StringComparison.OrdinalIgnoreCase)) || (o.address_id.city != null && o.address_id.city.Contains(s, StringComparison.OrdinalIgnoreCase)))));
                }
                query = newQuery.AsQueryable();
            }               
            return query;
        }
        
        public string GetObjectValue(object objectInfo)
{
    return (objectInfo as customer).address_id.full_name;
}
        public customer FindByAddressId(address addressId)
        {
            return All().Where(a => a.address_id == addressId).FirstOrDefault();
        }

        public customer SaveObject(customer newCustomer, address addrObj = null)
        {
            // An already managed customer is returned unchanged. A new one is stored with
            // sccmobil_number set to CommonSettings.DorveRioBaseName, and the given address is
            // attached only when that address is itself managed.
            if(newCustomer.IsManaged == false)
            {
                var repo = CommonSettings.DbRepository;
                using (var tr = repo.BeginWrite())
                {
                    if (addrObj != null && addrObj.IsManaged == true)
                    {
                        newCustomer.address_id = addrObj;
                    }
                    newCustomer.sccmobil_number = CommonSettings.DorveRioBaseName;
                    repo.SaveObj(newCustomer);
                    tr.Commit();
                }
            }
            return newCustomer;
        }

        public void DeleteCustomer(customer customerObj)
        {
            // Only a customer with id 0 is deleted. Its contacts, address relations and address
            // are removed only where their own id is also 0, so linked records with an id stay.
            if(customerObj.id == 0)
            {
                var repo = CommonSettings.DbRepository;
                using (var tr = repo.BeginWrite())
                {                  
                    foreach (var s in customerObj.address_id.address_contact_list)
                    {
                        if(s.id == 0)
                        {
                            repo.Remove(s);
                        }
                    }
                    foreach(var o in RepositoryItem.AddressRel.GetAddressRels(customerObj.address_id))
                    {
                        if(o.id == 0)
                        {
                            repo.Remove(o);
                        }
                    }
                    if (customerObj.address_id.id == 0)
                    {
                        repo.Remove(customerObj.address_id);
                    }
                    repo.Remove(customerObj);
                    tr.Commit();
                }
            }
        }
    }
}
