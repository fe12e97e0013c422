/*
 * Selects time types for time entry lists by the helper string columns incidentable_helper,
 * invoicable_helper and handled_as_helper and by is_time_sheet. Search maps the context's incident
 * time type to one of the lookup sets through QueryTimeTypes, applies an optional
 * TimeTypeFilterContext, and then narrows by words in the name. The single-object getters pick the
 * first time type of a given kind and return null when none exists.
 */
using System;
using System.Linq;
using Realms;
using Calnotor.BO;
using Calnotor.TableObjects;
using DorveRio.Common;
using DorveRio.Do;
using Calnotor.ERP.Shared;
using DorveRio.Ui.Utilities.HelpClass;

namespace DorveRio.Repositories
{
    public class TimeTypeRepository : IPageRepository<time_type>
    {
        public IQueryable<time_type> All()
        {
            return CommonSettings.DbRepository.All<time_type>().Where(a=> a.delete_journal_id == null);
        }

        public IQueryable<time_type> Search(SearchContext context)
        {
            // A null context or additional object gives None, so the employee time types are used.
            IncidentTimeType timeType = (IncidentTimeType?)context?.AdditionalObj ?? IncidentTimeType.None;
            var query = this.QueryTimeTypes(timeType);

            if (context?.Filters != null)
            {
                // Filters must be a TimeTypeFilterContext; otherwise the as-cast gives null and
                // the call fails.
                query = (context.Filters as TimeTypeFilterContext).ApplyFilter(query);
            }
            if (!string.IsNullOrEmpty(context?.SearchText))
            {
                var splitText = HelperClass.GetSplitWord(context.SearchText, true);

                foreach (var word in splitText)
                {
                    // The name match stays in the query, and every word must appear in the name,
                    // ignoring case.
                    System.Linq.Expressions.Expression<Func<time_type, bool>> expr = o => o.name.Contains(word, StringComparison.OrdinalIgnoreCase);
                    query = query.Where(expr);
                }
            }

            return query;
        }

        public string GetObjectValue(object objectInfo)
        {
            return (objectInfo as time_type).name;
        }

        #region QueryObjects

        #region LookupFields

        public IQueryable<time_type> TimeTypesForEmployee()
        {
            // Employee types are not invoicable and do not require an incident, and types handled
            // as claimed holiday or corrected overtime are excluded.
            return this.All().Where(t => t.invoicable_helper == "None" 
                                         && t.incidentable_helper != "Required"
                                         && t.handled_as_helper != "ClaimedHoliday"
                                         && t.handled_as_helper != "CorrectedOvertime");
        }

        public IQueryable<time_type> TimeTypesForIncident(c_incident incidentObj)
        {
            var query = this.All().Where(t => t.incidentable_helper == "Required" || t.incidentable_helper == "Optional");

            if (incidentObj != null && incidentObj.IsManaged)
            {
                var incident_state = incidentObj.accept_state.ToString();
                // For an attached incident, the types kept are those with no required acceptance
                // or with one equal to the incident's accept state. For example, an incident in
                // state X keeps the types that require X or nothing.
                query = query.Where(t => t.required_acceptance_helper == null 
                                         || t.required_acceptance_helper == "" 
                                         || t.required_acceptance_helper == incident_state);
            }

            return query;
        }

        public IQueryable<time_type> TimeTypesForAll()
        {
            return this.All().Where(t => t.incidentable_helper == "Required" 
                                         || t.incidentable_helper == "Optional" 
                                         || (t.incidentable_helper == "None" 
                                             && t.invoicable_helper == "None" 
                                             && t.is_time_sheet == true));
        }

        public IQueryable<time_type> TimeTypesForReportFilter()
        {
            return this.All().Where(t => t.is_time_sheet == false);
        }

        public IQueryable<time_type> QueryTimeTypes(IncidentTimeType incidentable)
        {
            IQueryable<time_type> query = null;
            string type = incidentable.ToString();

            // None gives the employee types, and Required gives the incident types without an
            // incident check. Every other value gives TimeTypesForAll.
            if (incidentable == IncidentTimeType.None)
                query = this.TimeTypesForEmployee();
            else if (type == "Required")
                query = this.TimeTypesForIncident(null);
            else
                query = this.TimeTypesForAll();

            return query;
        }
        #endregion

        public time_type GetTimeTypeObject(HandledAsTimeType type)
        {
            return this.All().Where(t => t.handled_as_helper == type.ToString()).FirstOrDefault();
        }

        public time_type GetManagementTimeTypeObject()
        {
            // These conditions match the IsManagement branch of TimeTypeFilterContext and need to
            // stay in step with it.
            return this.All().Where(t => t.incidentable_helper == "Optional" 
                                         && t.invoicable_helper == "None"
                                         && t.handled_as_helper == "None").FirstOrDefault();
        }

        public time_type GetOwnUsageTimeTypeObject()
        {
            // Picks the first type that needs no incident, is not invoicable, has no special
            // handling, cannot be booked all day and is on the time sheet.
            return this.All().Where(t => t.incidentable_helper == "None" 
                                         && t.invoicable_helper == "None"
                                         && t.handled_as_helper == "None"
                                         && t.can_all_day == false
                                         && t.is_time_sheet == true).FirstOrDefault();
        }


        #endregion
    }

    public class TimeTypeFilterContext : ListFilter<time_type>
    {
        public c_incident IncidentObject;
        public bool IsManagement = false;

        public override IQueryable<time_type> ApplyFilter(IQueryable<time_type> query)
        {
            // When an incident is set and its settlement is ForeignBudget or its accept state is
            // None, OSM types are removed and IsManagement is ignored. Only otherwise does
            // IsManagement limit the list to the management types.
            if (this.IncidentObject != null && (this.IncidentObject?.settlement == CIncidentSettlementType.ForeignBudget 
                                           || this.IncidentObject?.accept_state == Calnotor.ERP.Shared.AcceptanceType.None))
            {
                query = query.Where(t=> t.handled_as_helper != "OSM");
            }
            else if (this.IsManagement)
            {
                query = query.Where(t => t.incidentable_helper == "Optional"
                                         && t.invoicable_helper == "None"
                                         && t.handled_as_helper == "None");
            }

            return query;
        }
    }
}
