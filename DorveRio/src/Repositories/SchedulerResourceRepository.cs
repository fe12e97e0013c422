/*
 * Answers which scheduler resources a user may use or owns, and supplies their ids as strings for
 * the comma-wrapped matching on appointments. A resource is allowed when the user's address owns
 * it or its user_address_ids list contains the address id between commas; owned means only the
 * first case. Search starts from the allowed set for the last logged user and filters by words in
 * memory.
 */
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Utilities.HelpClass;
using System;
using System.Collections.Generic;
using System.Linq;
using Realms;

namespace DorveRio.Repositories
{
    public class SchedulerResourceRepository : IPageRepository<scheduler_resource>
    {
        public IQueryable<scheduler_resource> All()
        {
            return CommonSettings.DbRepository.All<scheduler_resource>().Where(a => a.delete_journal_id == null);
        }

        public IQueryable<scheduler_resource> Search(SearchContext context)
        {
            IQueryable<scheduler_resource> result = GetAllowedResourcesForUser(DeviceConfig.LastLoggedUser);
            if (!String.IsNullOrEmpty(context?.SearchText))
            {
                String[] helper = HelperClass.GetSplitWord(context.SearchText, true);
                // The word test follows owner_address_id with null checks in a delegate, so the
                // query is enumerated and filtered in memory; each word must match the name or the
                // owner's name.
                IEnumerable<scheduler_resource> filteredResult = result.AsEnumerable();
                for (int i = 0; i < helper.Length; i++)
                {
                    String word = helper[i];
                    Func<scheduler_resource, bool> filterExpr = o =>
                        ((o.name != null) && o.name.Contains(word, StringComparison.OrdinalIgnoreCase)) ||
                        (o.owner_address_id != null && o.owner_address_id.name != null && o.owner_address_id.name.Contains(word, StringComparison.OrdinalIgnoreCase));
                    filteredResult = filteredResult.Where(filterExpr);
                }
                result = filteredResult.AsQueryable();
            }
            return result;
        }

        public String GetObjectValue(object objectInfo)
        {
            return (objectInfo as scheduler_resource).name;
        }

        public HashSet<string> GetAllowedResourceIdsForUser(user userObj)
        {
            // Only resources with id above 0 are kept. AsEnumerable makes Convert.ToString run in
            // memory, giving a set such as "5" and "12" for AppointmentsForResourceIds.
            return new HashSet<string>(GetAllowedResourcesForUser(userObj).Where(r => r.id > 0).AsEnumerable().Select(r => Convert.ToString(r.id)));
        }
        public IQueryable<scheduler_resource> GetAllowedResourcesForUser(user userObj)
        {
            // Comma-wrapped so that address 7 matches ",3,7," but not ",17,".
            String id = "," + userObj?.address_id?.id + ",";
            return All().Where(r => r.owner_address_id == userObj.address_id || r.user_address_ids.Contains(id) );
        }
        public IQueryable<scheduler_resource> GetAllowedTaskResourcesForUser(user userObj)
        {
            // As in the allowed list, the id is comma-wrapped, so it does not match inside
            // longer ids.
            String id = "," + userObj?.address_id?.id + ",";
            return All().Where(r => r.owner_address_id == userObj.address_id || r.user_address_ids.Contains(id));
        }
 

        /// <summary>
        /// Returns the first non-deleted resource owned by the user's address, or null if there is
        /// none.
        /// </summary>
        public scheduler_resource GetResourceFromOwnerAddressIdForUser(user userObj)
        {
            return All().FirstOrDefault(r => r.owner_address_id == userObj.address_id);
        }
        public HashSet<string> GetOwnedResourceIdsForUser(user userObj)
        {
            // Same as the allowed ids but taken from owned resources only; an empty set sends
            // AppointmentsForResourceIds to its fallback match.
            return new HashSet<string>(GetOwnedResourcesForUser(userObj).Where(r => r.id > 0).AsEnumerable().Select(r => Convert.ToString(r.id)));
        }
        public IQueryable<scheduler_resource> GetOwnedResourcesForUser(user userObj)
        {
            return GetOwnedResourcesForAddress(userObj.address_id);
        }
        public IQueryable<scheduler_resource> GetOwnedResourcesForAddress(address addressObj)
        {
            return All().Where(r => r.owner_address_id == addressObj);
        }
        public scheduler_resource GetResourceFromAddress(address ownerAddressId)
        {
            return All().FirstOrDefault(r => r.owner_address_id == ownerAddressId);
        }
        /// <summary>
        /// Null when no non-deleted resource has this id.
        /// </summary>
        public scheduler_resource GetResourcesFromId(Int64 id)
        {
            return All().FirstOrDefault(r => r.id == id);
        }
    }
}
