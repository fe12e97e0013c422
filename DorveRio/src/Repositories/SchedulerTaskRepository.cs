/*
 * Serves scheduler_task records from the shared store, always through All, which hides rows with a
 * delete_journal_id. Search starts from the tasks the logged user owns or has been delegated,
 * applies an optional SchedulerTaskContext filter, and then narrows by each typed word in memory.
 * ObjectsToPushSync compares modification dates with the last push date kept by SyncDataRepository
 * to pick tasks for upload. The remaining lookups give per-incident, per-customer and per-user
 * task lists used by detail views.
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
    public class SchedulerTaskRepository : IPageRepository<scheduler_task>
    {
        public IQueryable<scheduler_task> All()
        {
            return CommonSettings.DbRepository.All<scheduler_task>().Where(a => a.delete_journal_id == null);
        }

        /// <summary>
        /// Get all new or updated objects to push
        /// </summary>
        /// <returns></returns>
        public IQueryable<scheduler_task> ObjectsToPushSync()
        {
            // The last push date recorded for the scheduler_task type decides which modified tasks
            // still need sending.
            var date = SyncDataRepository.GetLastPushDate(typeof(scheduler_task));
            // A task with id 0 is always included whatever its dates; any other task only when
            // app_modified_date is later than both Constants.MinModifyDate and the last push date.
            return All().Where(a => a.id == 0 || ((a.app_modified_date > Constants.MinModifyDate) && (a.app_modified_date > date)));
        }

        public IQueryable<scheduler_task> Search(SearchContext context)
        {
            // Searching is limited to the logged user's own or delegated tasks, so it returns
            // nothing when that user has no resource.
            var query = GetAllOwnerOrDelegateTask(DeviceConfig.LastLoggedUser);
            // Filters of any other type are ignored because the cast yields null.
            var filter = context?.Filters as SchedulerTaskContext;

            if (filter != null)
            {
                // The status and mode filter runs before the text filter, so words only ever match
                // within tasks that already passed it.
                query = filter.ApplyFilter(query);
            }
            if (!string.IsNullOrEmpty(context?.SearchText))
            {
                // Each word must match at least one field and all words must match, since the
                // Where calls are chained per word.
                var array = HelperClass.GetSplitWord(context.SearchText, true);
                // The word filters walk related objects and computed properties, and run in memory
                // on this enumerable rather than in the store.
                IEnumerable<scheduler_task> data = query.AsEnumerable();
                foreach (var item in array)
                {
                    // A word matches through the incident link text, the incident customer's name
                    // or city, the task customer's number-name, name or city, the subject, the
                    // description or the start date text; each path checks its parent objects for
                    // null first.
                    data = data.Where(o =>
                                        (o.c_incident_id != null && o.linkup.Contains(item, StringComparison.OrdinalIgnoreCase))
                                        || (o.c_incident_id != null && o.c_incident_id.customer_id != null && o.c_incident_id.customer_id.address_id != null && o.c_incident_id.customer_id.address_id.full_name != null && o.c_incident_id.customer_id.address_id.full_name.Contains(item, StringComparison.OrdinalIgnoreCase))
                                        || (o.c_incident_id != null && o.c_incident_id.customer_id != null && o.c_incident_id.customer_id.address_id != null && o.c_incident_id.customer_id.address_id.full_city != null && o.c_incident_id.customer_id.address_id.full_city.Contains(item, StringComparison.OrdinalIgnoreCase))
                                        || (o.customer_id != null && o.customer_number_name != null && o.customer_number_name.Contains(item, StringComparison.OrdinalIgnoreCase))
                                        || (o.customer_id != null && o.customer_id.address_id != null && o.customer_id.address_id.full_name != null && o.customer_id.address_id.full_name.Contains(item, StringComparison.OrdinalIgnoreCase))
                                        || (o.customer_id != null && o.customer_id.address_id != null && o.customer_id.address_id.full_city != null && o.customer_id.address_id.full_city.Contains(item, StringComparison.OrdinalIgnoreCase))
                                        || (o.subject != null && o.subject.Contains(item, StringComparison.OrdinalIgnoreCase))
                                        || (o.description != null && o.description.Contains(item, StringComparison.OrdinalIgnoreCase))
                                        || (o.start_date_string.Contains(item, StringComparison.OrdinalIgnoreCase))
                                    );

                }
                // The result is an in-memory sequence wrapped as a queryable, no longer tied to
                // the store.
                query = data.AsQueryable();
            }
            return query;
        }

        public string GetObjectValue(object objectInfo)
        {
            var task = objectInfo as scheduler_task;
            return task.subject;
        }

        /// <summary>
        /// Get all tasks of detail view incident
        /// </summary>
        /// <param name="incidentObj"></param>
        /// <returns></returns>
        public IQueryable<scheduler_task> GetAllIncidentTask(c_incident incidentObj)
        {
            // Tasks of the incident come newest first by create_date.
            return All().Where(a => a.c_incident_id == incidentObj).OrderByDescending(a => a.create_date);
        }

        /// <summary>
        /// Get all tasks of detail view customer
        /// </summary>
        /// <param name="customerObj"></param>
        /// <returns></returns>
        public IQueryable<scheduler_task> GetAllCustomerTask(customer customerObj)
        {
            // Only tasks bound to the customer directly are kept; tasks that also belong to an
            // incident are left out.
            return All().Where(a => a.c_incident_id == null && a.customer_id == customerObj).OrderByDescending(a => a.create_date);
        }

        public IQueryable<scheduler_task> GetAllNewTaskByCustomer(customer customerObj)
        {
            // Id 0 selects the same tasks that ObjectsToPushSync always includes, here limited to
            // one customer and no incident.
            return All().Where(a => a.id == 0 && a.c_incident_id == null && a.customer_id == customerObj);
        }

        /// <summary>
        /// Get all scheduler tasks for an user
        /// </summary>
        /// <param name="userObj"></param>
        /// <returns></returns>
        public IQueryable<scheduler_task> GetAllOwnerOrDelegateTask(user userObj)
        {
            // The user's resource is found from its owner address; without one, an empty set is
            // returned.
            var r_obj = RepositoryItem.SchedulerResource.GetResourceFromOwnerAddressIdForUser(userObj);
            if (r_obj == null)
            {
                return Enumerable.Empty<scheduler_task>().AsQueryable();
            }
            // A task counts when the resource is its owner or its delegate, and the list is
            // ordered by start_date, latest first.
            return All().Where(a => a.owner_scheduler_resource_id == r_obj || a.delegated_to_scheduler_resource_id == r_obj).OrderByDescending(a => a.start_date);
        }

    }

    /// <summary>
    /// Task list filter applied by Search; with the defaults only the undone filter is active.
    /// </summary>
    public class SchedulerTaskContext : ListFilter<scheduler_task>
    {
        //Show undone tasks (completion_status_helper != Done)
        public bool IsUndone = true;
        // Show task in incident mode
        public bool IsCIncident = false;
        // Show task for customer, exclude incident mode and get safety tasklist
        public bool IsCustomer = false;

        public override IQueryable<scheduler_task> ApplyFilter(IQueryable<scheduler_task> query)
        {
            // IsCIncident wins over IsCustomer: with both true only the incident filter is
            // applied, because of the else branch.
            if(IsCIncident)
            {
                query = query.Where(a => a.c_incident_id != null);
            } 
            else if(IsCustomer)
            {
                query = query.Where(a => a.c_incident_id == null && a.customer_id != null);
            }
            if(IsUndone)
            {
                // A null completion_status_helper also counts as undone, so tasks without a status
                // stay visible.
                query = query.Where(a => a.completion_status_helper == "Undone" || a.completion_status_helper == null);
            }
            return query;
        }
    }
}
