/*
 * Limits a customer query by state and company. IsInteressent keeps only "Interested" entries;
 * otherwise IsCustomerOnly keeps all other states. With neither flag, every state passes, and
 * IsInteressent wins when both are true.
 */
using DorveRio.Do;
using System.Linq;

namespace DorveRio.Repositories
{
    public class CustomerFilterContext : ListFilter<customer>
    {
        public bool IsInteressent = false;
        public bool IsCustomerOnly = false;
        public override IQueryable<customer> ApplyFilter(IQueryable<customer> query)
        {
            if (IsInteressent)
            {
                query = query.Where(a => a.customer_state_helper == "Interested");
            }
            else if (IsCustomerOnly)
            {
                query = query.Where(a => a.customer_state_helper != "Interested");
            }
            if (FilterCompanyObj != null)
            {
                query = query.Where(a => a.company_id == FilterCompanyObj);
            }
            return query;
        }
    }
}
