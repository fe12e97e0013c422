/*
 * Serves scheduler_resource_user records from the shared CommonSettings.DbRepository store, and
 * every query here starts from All, which hides rows carrying a delete_journal_id. Search begins
 * with the records tied to the resource of DeviceConfig.LastLoggedUser and, when text is given,
 * narrows them in memory by the linked user's full name. The other lookups pair All with a
 * resource fetched through RepositoryItem.SchedulerResource. RealmClassIdComparer lets set and
 * distinct operations treat two records with the same id as one.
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
    public class SchedulerResourceUserRepository : IPageRepository<scheduler_resource_user>
    {
     
        public IQueryable<scheduler_resource_user> All()
        {
            // A set delete_journal_id marks a row as removed; every other query in this class
            // builds on this filter, so removed rows never reach callers.
            return CommonSettings.DbRepository.All<scheduler_resource_user>().Where(a => a.delete_journal_id == null);
        }

        public IQueryable<scheduler_resource_user> Search(SearchContext context)
        {
            // Only the logged user's resource rows are searched, so a user with no resource gets
            // an empty result whatever the text.
            var query = GetAllResourceUserAddress();
            if (!string.IsNullOrEmpty(context?.SearchText))
            {
                // Each word must match on its own because the Where calls are chained: "ann mil"
                // keeps only names containing both "ann" and "mil", ignoring case.
                var array = HelperClass.GetSplitWord(context.SearchText, true);
                // Switching to IEnumerable makes the word filters run in memory instead of in the
                // store's query provider, and the AsQueryable below only wraps that in-memory
                // sequence.
                IEnumerable<scheduler_resource_user> data = query.AsEnumerable();
                foreach (var item in array)
                {
                    data = data.Where(o =>
                                        (o.user_address_id != null && o.user_address_id.full_name.Contains(item, StringComparison.OrdinalIgnoreCase))                                        
                                    );
                }
                query = data.AsQueryable();
            }
            return query;
        }

        public string GetObjectValue(object objectInfo)
        {
            var reourceUser = objectInfo as scheduler_resource_user;
            return reourceUser.user_address_id.full_name;
        }

        /// <summary>
        /// Get all scheduler resource user for an user
        /// </summary>
        /// <param name="userObj"></param>
        /// <returns>Return all scheduler resource user for users</returns>
        public IQueryable<scheduler_resource_user> GetResourcesForUser(user userObj)
        {
            // With no live rows at all, an empty queryable comes back without running the address
            // filter.
            if(!All().Any())
            {
                return Enumerable.Empty<scheduler_resource_user>().AsQueryable();
            }
            // Compares each row's user_address_id with the user's address_id object, so only rows
            // linked to that exact address are kept.
            return All().Where(r => r.user_address_id == userObj.address_id);            
        }

        /// <summary>
        /// Get all scheduler ressource user for logged user
        /// </summary>
        /// <returns></returns>
        public IQueryable<scheduler_resource_user> GetAllResourceUserAddress()
        {
            // The resource is found from the address of DeviceConfig.LastLoggedUser; when none
            // exists the method returns an empty set rather than null.
            var resource_obj = RepositoryItem.SchedulerResource.GetResourceFromAddress(DeviceConfig.LastLoggedUser.address_id);
            if (resource_obj == null)
            {
                return Enumerable.Empty<scheduler_resource_user>().AsQueryable();
            }
            return All().Where(a => a.scheduler_resource_id == resource_obj);
        }

        public scheduler_resource_user GetResourcesFromId(long id)
        {
            var resource = RepositoryItem.SchedulerResource.GetResourcesFromId(id);
            // Keeps only the row linking the resource to its own owner address; FirstOrDefault
            // yields null when no such row exists.
            return All().FirstOrDefault(r => r.scheduler_resource_id == resource && r.user_address_id == resource.owner_address_id);
        }        
    }

    public class RealmClassIdComparer : IEqualityComparer<scheduler_resource_user>
    {
        /// <summary>
        /// Equality rests solely on id, so two distinct objects with the same id count as equal.
        /// </summary>
        public bool Equals(scheduler_resource_user x, scheduler_resource_user y)
        {
            return x.id == y.id;
        }

        public int GetHashCode(scheduler_resource_user obj)
        {
            // A null record hashes to 0, so nulls group together in hashed collections.
            if (Object.ReferenceEquals(obj, null))
                return 0;
            return obj.id.GetHashCode();
        }
    }
}
