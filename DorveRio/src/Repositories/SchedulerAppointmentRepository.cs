/*
 * Builds appointment queries for the main list, sync and per-customer or per-incident views.
 * Search starts from AllMainList, which caps how far ahead appointments reach, applies an
 * AppointmentFilterContext, then narrows by words in memory. Visibility comes from the static
 * helpers: resource ids for the user are fetched from the resource repository and matched as
 * comma-wrapped ids in resource_ids. AllowedAppointmentsForUser then drops private appointments
 * unless the user created them or owns one of their resources.
 */
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Utilities.HelpClass;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Realms;

namespace DorveRio.Repositories
{
    public class SchedulerAppointmentRepository : IPageRepository<scheduler_appointment>
    {
        public IQueryable<scheduler_appointment> All()
        {
            return CommonSettings.DbRepository.All<scheduler_appointment>().Where(a => a.delete_journal_id == null);
        }

        public IQueryable<scheduler_appointment> Search(SearchContext context)
        {
            IQueryable<scheduler_appointment> result = AllMainList();
            // Filters must be null or an AppointmentFilterContext, because any other type makes
            // the direct cast throw.
            var filterObj = (AppointmentFilterContext)(context?.Filters);
            if(filterObj != null)
            {
                result = filterObj.ApplyFilter(result);
            }
            if (!String.IsNullOrEmpty(context?.SearchText))
            {
                String[] helper = HelperClass.GetSplitWord(context.SearchText, true);
                // The word test walks navigation properties with null checks in a plain delegate,
                // so the query is enumerated here and the rest of the search runs in memory;
                // AsQueryable below only wraps that result.
                IEnumerable<scheduler_appointment> filteredResult = result.AsEnumerable();
                for (int i = 0; i < helper.Length; i++)
                {
                    // Copied so each deferred delegate keeps its own word, where capturing i would
                    // see it past the end of the array. Words combine with AND, and the fields
                    // within one word with OR.
                    String word = helper[i];
                    Func<scheduler_appointment, bool> filterExpr = (o) =>
                    {
                        if( ((o.subject!=null) && (o.subject.Contains(word, StringComparison.OrdinalIgnoreCase))) ||
                        ((o.description!=null) && (o.description.Contains(word, StringComparison.OrdinalIgnoreCase)))  ||
                        ((o.c_incident_id != null && o.c_incident_id.number != null && o.c_incident_id.number.Contains(word, StringComparison.OrdinalIgnoreCase)) ))
                        {
                            return true;
                        }
                        // Customer address fields are only checked when both customer and address
                        // are set; each field is null-checked.
                        if(( o.customer_id != null && o.customer_id.address_id != null) && ((o.customer_id.address_id.name != null && o.customer_id.address_id.name.Contains(word, StringComparison.OrdinalIgnoreCase)) || (o.customer_id.address_id.forename != null) && (o.customer_id.address_id.forename.Contains(word, StringComparison.OrdinalIgnoreCase)) ||
                        ((o.customer_id.address_id.street != null && o.customer_id.address_id.street.Contains(word, StringComparison.OrdinalIgnoreCase)) ||
                        (o.customer_id.address_id.zipcode != null && o.customer_id.address_id.zipcode.Contains(word, StringComparison.OrdinalIgnoreCase))  ||
                        (o.customer_id.address_id.city != null && o.customer_id.address_id.city.Contains(word, StringComparison.OrdinalIgnoreCase))  ||
                        (o.customer_id.number != null && o.customer_id.number.Contains(word, StringComparison.OrdinalIgnoreCase)) ))) 
                        {
                            return true;
                        }
                        return false;
                    };
                    filteredResult = filteredResult.Where(filterExpr);
                }
                result = filteredResult.AsQueryable();
            }
            return result;
        }
        /// <summary>
        /// Reads the table directly, so deleted appointments are pushed too. An appointment
        /// qualifies if it has id 0 or was changed after both Constants.MinModifyDate and the last
        /// push date for this type.
        /// </summary>
        public IQueryable<scheduler_appointment> ObjectsToPushSync()
        {
            DateTimeOffset dateLimitToPush = SyncDataRepository.GetLastPushDate(typeof(scheduler_appointment));
            return CommonSettings.DbRepository.All<scheduler_appointment>().Where(a => a.id == 0 || (a.app_modified_date > Constants.MinModifyDate && a.app_modified_date > dateLimitToPush));
        }
        /// <summary>
        /// objectInfo must be a scheduler_appointment with real_customer_id and its address set.
        /// </summary>
        public String GetObjectValue(object objectInfo)
        {
            return (objectInfo as scheduler_appointment).real_customer_id.address_id.full_name;
        }

        /// <summary>
        /// Only id 0 appointments, the ones ObjectsToPushSync always takes, that are linked to this
        /// customer.
        /// </summary>
        public IQueryable<scheduler_appointment> GetAllNewAppointmentByCustomer(customer customerObj)
        {
            return All().Where(a => a.id == 0 && a.customer_id == customerObj);
        }
        public IQueryable<scheduler_appointment> GetAllNewAppointmentByCIncident(c_incident incidentObj)
        {
            return All().Where(a => a.id == 0 && a.c_incident_id == incidentObj);
        }
        public IQueryable<scheduler_appointment> AllMainList()
        {
            IQueryable<scheduler_appointment> result = All();
            // OneWeek and TwoWeek cap start_date at now plus 7 or 14 days. Past appointments stay
            // in, and any other setting applies no cap. For example, with OneWeek an appointment
            // starting in ten days is left out.
            switch (DeviceConfig.FutureAppointment)
            {
                case FutureAppointmentConfigurationType.OneWeek:
                    DateTimeOffset limit_date = DateTimeOffset.Now.AddDays(7);
                    result = result.Where(a => a.start_date <= limit_date);
                    break;
                case FutureAppointmentConfigurationType.TwoWeek:
                    limit_date = DateTimeOffset.Now.AddDays(14);
                    result = result.Where(a => a.start_date <= limit_date);
                    break;
                default:
                    break;
            }
            return result;
        }

        public IQueryable<scheduler_appointment> AllForCustomer(customer customerId)
        {

            // Unlike the main list, no look-ahead cap applies; only visibility and deletion limit
            // the result, which is ordered newest start first.
            var query = All().Where(a => a.customer_id == customerId);
            query = AllowedAppointmentsForUser(query, DeviceConfig.LastLoggedUser);
            return query.OrderByDescending(a => a.start_date);
        }
        public IQueryable<scheduler_appointment> AllForCIncident(c_incident cincidentId)
        {
            var query = All().Where(a => a.c_incident_id == cincidentId);
            query = AllowedAppointmentsForUser(query, DeviceConfig.LastLoggedUser);
            return query.OrderByDescending(a => a.start_date);
            
        }
        /// <summary>
        /// Keeps appointments on resources the user may see, then hides private ones unless the
        /// user created them or they sit on a resource the user owns.
        /// </summary>
        public static IQueryable<scheduler_appointment> AllowedAppointmentsForUser(IQueryable<scheduler_appointment> query, user currentUserObj)
        {
            HashSet<string> resources = RepositoryItem.SchedulerResource.GetAllowedResourceIdsForUser(currentUserObj);
            query = AppointmentsForResourceIds(query, resources);
            query = HandlePrivateAppointments(query, currentUserObj);
            return query;
        }
        /// <summary>
        /// Only resource ownership counts here, so private appointments on owned resources are kept
        /// without the private check.
        /// </summary>
        public static IQueryable<scheduler_appointment> OwnedAppointmentsForUser(IQueryable<scheduler_appointment> query, user currentUserObj)
        {
            HashSet<string> resources = RepositoryItem.SchedulerResource.GetOwnedResourceIdsForUser(currentUserObj);
            query = AppointmentsForResourceIds(query, resources);
            return query;
        }
        private static IQueryable<scheduler_appointment> HandlePrivateAppointments(IQueryable<scheduler_appointment> query, user currentUserObj)
        {
            // The three tests come from separate lambdas, each with its own parameter, so after
            // OrElse joins their bodies, ReplaceParamenter is used to bind them into one lambda.
            Expression<Func<scheduler_appointment, bool>> ownedResourcesexpr = FilterExpressionHelper.CreateOrExpression<scheduler_appointment, string>(RepositoryItem.SchedulerResource.GetOwnedResourceIdsForUser(currentUserObj), AppointmentHasResourceIdExpression);
            if (ownedResourcesexpr != null)
            {
                Expression<Func<scheduler_appointment, bool>> isPublicExpr = a => a.is_private == false;
                Expression<Func<scheduler_appointment, bool>> creatorIdExpr = a => a.creator_address_id == currentUserObj.address_id;
                ownedResourcesexpr = FilterExpressionHelper.ReplaceParamenter<scheduler_appointment>(Expression.OrElse(isPublicExpr.Body, Expression.OrElse(creatorIdExpr.Body, ownedResourcesexpr.Body)));
                query = query.Where(ownedResourcesexpr);
            }
            else
            {
                // With no expression for owned resources, only public appointments and those the
                // user created pass.
                query = query.Where(a => a.is_private == false || a.creator_address_id == currentUserObj.address_id);
            }
            return query;
        }
        private static IQueryable<scheduler_appointment> AppointmentsForResourceIds(IQueryable<scheduler_appointment> query, HashSet<string> resources)
        {
            // Appointments without resource_ids are dropped before any id match.
            query = query.Where(a => a.resource_ids != null);
            if (resources.Count > 0)
            {
                query = FilterExpressionHelper.CreateOrFilter(query, resources, AppointmentHasResourceIdExpression);
            }
            else
            {
                // With an empty id set, only appointments whose resource_ids contain two adjacent
                // commas are kept.
                query = query.Where(a => a.resource_ids.Contains(",,"));
            }
            return query;
        }
        private static Expression<Func<scheduler_appointment, bool>> AppointmentHasResourceIdExpression(string resourceId)
        {
            // Wrapping the id in commas stops partial matches: id 12 becomes ",12,", which is
            // found in ",5,12," but not in ",112,". This relies on resource_ids having a comma
            // before and after every id.
            string r_id = "," + Convert.ToString(resourceId) + ",";
            return o => o.resource_ids.Contains(r_id);
        }
    }
}
