/*
 * Narrows a c_incident query with independent switches. IsActiv keeps undone work whose finish
 * state is PARTIAL or NONE. WithLoggedUser keeps incidents managed by the last logged user's
 * address. Then either IsConfirm or IsForNew adds its filter, and a company filter applies when
 * one is set.
 */
using Calnotor.ERP.Shared;
using System.Linq;
using DorveRio.Do;

namespace DorveRio.Repositories
{
    public class CIncidentFilterContext : ListFilter<c_incident>
    {
        public bool IsActiv = true;
        public bool IsConfirm = false;
        public bool WithLoggedUser = true;
        public bool IsForNew = false;
        public override IQueryable<c_incident> ApplyFilter(IQueryable<c_incident> query)
        {
            if (IsActiv)
            {
                // The enum names are turned into strings before the lambda, since
                // finish_state_helper is compared as text.
                string partial = FinishStateType.PARTIAL.ToString();
                string none = FinishStateType.NONE.ToString();
                query = query.Where(o => o.work_done == false && (o.finish_state_helper == partial || o.finish_state_helper == none));          
            }
            if (WithLoggedUser)
            {
                query = query.Where(o => o.manager_address_id == Common.DeviceConfig.LastLoggedUser.address_id);
            }
            if (IsConfirm)
            {
                AcceptanceType aText = AcceptanceType.WAITING_FOR_ACCEPTENCE;
                string search = aText.ToString();
                query = query.Where(a => a.accept_state_helper == search);
            }
            else if (IsForNew)
            {                
                // Reached only when IsConfirm is false, so with both flags set the acceptance
                // filter runs and this id-0 filter is skipped.
                query = query.Where(a => a.id == 0);
            }
            if (FilterCompanyObj != null)
            {
                query = query.Where(a => a.company_id == FilterCompanyObj);
            }
            return query;
        }
    }
}
