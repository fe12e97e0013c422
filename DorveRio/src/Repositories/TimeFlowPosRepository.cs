/*
 * Reads and writes time_flow_pos entries through the shared CommonSettings.DbRepository, filtering
 * by employee, work date, time type and parent time_flow. The employee date helpers turn the given
 * offset into a local calendar day before comparing it with work_date. UpdateTimeFlowPos attaches
 * entries with no time_flow: first those of one incident to the given time_flow, then every other
 * such entry, grouped by incident, to a time_flow from TimeFlowRepository.FindOrCreateObject. Each
 * write runs in a BeginWrite transaction that is committed at the end. Deletion removes each
 * entry's work tags before removing the entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repository;
using Calnotor.TableObjects;

namespace DorveRio.Repositories
{
    public static class TimeFlowPosRepository
    {
        public static IQueryable<time_flow_pos> All()
        {
            return CommonSettings.DbRepository.All<time_flow_pos>();
        }

        /// <summary>
        /// Covers every employee, with the newest work date first.
        /// </summary>
        public static IQueryable<time_flow_pos> AllDescByWorkDate()
        {
            return All().OrderByDescending(t => t.work_date);
        }

        /// <summary>
        /// Compares against the exact instant given, without truncating to a local day as the
        /// employee helpers do.
        /// </summary>
        public static IQueryable<time_flow_pos> AllDescByWorkDate(DateTimeOffset date)
        {
            return All().Where(t => t.work_date >= date).OrderByDescending(t => t.work_date);
        }

        public static IQueryable<time_flow_pos> AllOrderDescByWorkDate(employee employeeId, DateTimeOffset date, DateTimeOffset endDate, time_type timetypeId = null)
        {
            // From local midnight of the start date to the end of the end date's local day, so
            // every entry of those days matches regardless of time of day.
            var d_start = date.ToLocalTime().Date;
            var d_end = endDate.ToLocalTime().Date.AddDays(1);

            // A null time type adds no filter, so entries of every time type match.
            if (timetypeId != null)
            {
                return All().Where(t => t.employee_id == employeeId && t.work_date >= d_start && t.work_date < d_end && t.time_type_id == timetypeId)
                    .OrderByDescending(t => t.work_date);
            }

            return All().Where(t => t.employee_id == employeeId && t.work_date >= d_start && t.work_date < d_end)
                .OrderByDescending(t => t.work_date);
        }

        public static IQueryable<time_flow_pos> AllOrderByWorkDate(employee employeeId, DateTimeOffset date,
            time_type timetypeId = null)
        {
            // Has no upper bound: every entry from local midnight of date onward, oldest first.
            var d_start = date.ToLocalTime().Date;
            if (timetypeId != null)
            {
                return All().Where(
                    t => t.employee_id == employeeId && t.work_date >= d_start && t.time_type_id == timetypeId).OrderBy(t => t.work_date);
            }
            return All().Where(t => t.employee_id == employeeId && t.work_date >= d_start).OrderBy(t => t.work_date);
        }

        public static time_flow_pos GetFirstTimeFlowPos(time_flow timeFlowObject)
        {
            // Sorted oldest first, so the result is the earliest entry of the time_flow, or null
            // when it has none.
            var lst = GetTimeFlowPos(timeFlowObject).OrderBy(t => t.work_date);

            if (lst.Any())
            {
                return lst.FirstOrDefault();
            }

            return null;
        }

        public static IQueryable<time_flow_pos> ObjectsToPushSync(time_flow parent)
        {
            // Selects only the parent's entries whose id is still 0.
            return All().Where(p => p.id == 0 && p.time_flow_id == parent);
        }

        public static IQueryable<time_flow_pos> GetTimeFlowPos(time_flow timeFlowObject)
        {
            return All().Where(t => t.time_flow_id == timeFlowObject);
        }

        public static IQueryable<time_flow_pos> UpdateTimeFlowPos(time_flow timeFlowObject,
            c_incident cIncidentObj, article_work_tag articleWorkTagObj = null)
        {
            // First pass: entries of the given incident that have no time_flow yet go to
            // timeFlowObject.
            var posList = All().Where(t => t.time_flow_id == null && t.c_incident_id == cIncidentObj);
            UpdateTimeFlowPos(posList, timeFlowObject, articleWorkTagObj);
            // Second pass: all remaining unassigned entries from any incident, sorted so that
            // entries of one incident sit next to each other.
            posList = All().Where(t => t.time_flow_id == null).OrderBy(t => t.c_incident_id);
            if (posList.Any())
            {
                var lstPos = posList.ToList().GroupBy(t => t.c_incident_id).AsQueryable();
                c_incident last_incident = null;
                time_flow last_time_flow = null;
                foreach (var pos in posList)
                {
                    // Because of the sort, this is true only on the first entry of each incident.
                    // That incident's unassigned entries are then re-queried and assigned in one
                    // call, so later entries of the same incident are skipped.
                    if (pos.c_incident_id != last_incident)
                    {
                        last_incident = pos.c_incident_id;
                        last_time_flow = TimeFlowRepository.FindOrCreateObject(pos.c_incident_id);
                        UpdateTimeFlowPos(All().Where(t => t.time_flow_id == null && t.c_incident_id == last_incident), last_time_flow, articleWorkTagObj);
                    }
                }
            }
                        
            // Returns only the entries of timeFlowObject, not those attached to other time_flows
            // in the second pass.
            return All().Where(t => t.time_flow_id == timeFlowObject);
        }

        /// <summary>
        /// All changes share one transaction, committed after the loop. An entry with work_end_time
        /// 0 or below is removed rather than attached.
        /// </summary>
        static void UpdateTimeFlowPos(IQueryable<time_flow_pos> posList,
            time_flow timeFlowObject, article_work_tag articleWorkTagObj)
        {
            using (var trans = CommonSettings.DbRepository.BeginWrite())
            {
                foreach (var pos in posList)
                {
                    // The comparison is lifted over a nullable value, so a null end time gives
                    // false and that entry is kept and attached.
                    if (pos.work_end_time <= 0)
                    {
                        CommonSettings.DbRepository.Remove(pos);
                    }
                    else
                    {
                        pos.time_flow_id = timeFlowObject;
                        if (articleWorkTagObj != null)
                        {
                            // The tag record takes its company from the time_flow, not from the
                            // entry.
                            var wt = new time_flow_pos_work_tag
                            {
                                time_flow_pos_id = pos,
                                article_work_tag_id = articleWorkTagObj,
                                company_id = timeFlowObject.company_id
                            };

                            CommonSettings.DbRepository.SaveObj(wt);

                            pos.with_article_work_tag = true;
                        }

                        CommonSettings.DbRepository.SaveObj(pos);
                    }
                }

                trans.Commit();
            }

            
        }

        /// <summary>
        /// Saves a single entry in its own transaction.
        /// </summary>
        public static void SaveTimeFlowPos(time_flow_pos timeFlowPosObject)
        {
            using (var trans = CommonSettings.DbRepository.BeginWrite())
            {
                CommonSettings.DbRepository.SaveObj(timeFlowPosObject);

                trans.Commit();
            }
        }

        public static IQueryable<time_flow_pos> GetEmployeeDayTimeFlowPos(employee employeeObject,
            DateTimeOffset workDay, time_type timetypeId = null)
        {
            var d_start = workDay.ToLocalTime().Date;
            // The upper bound is inclusive and lies one second before the next local midnight.
            var d_end = d_start.AddDays(1).AddSeconds(-1);

            if (timetypeId != null)
            {
                // Same day window, narrowed to the given time type.
                return All().Where(t => t.employee_id == employeeObject && t.work_date >= d_start &&
                                        t.work_date <= d_end && t.time_type_id == timetypeId);
            }

            return All()
                .Where(t => t.employee_id == employeeObject && t.work_date >= d_start && t.work_date <= d_end);
        }

        /// <summary>
        /// Uses entries of every time type, because no time type is passed on.
        /// </summary>
        public static int GetEmployeeWorkDayTime(employee employeeObject, DateTimeOffset workDay)
        {
            var lst = GetEmployeeDayTimeFlowPos(employeeObject, workDay);

            var sum = 0;

            foreach (var pos in lst)
            {
                // A missing start or end counts as 0. For example, start 480 and end 720 add 240,
                // while a missing start adds the whole end value.
                sum += pos.work_end_time.GetValueOrDefault() - pos.work_start_time.GetValueOrDefault();
            }

            return sum;
        }

        public static void DeleteTimeFlowItems(time_flow timeFlowObj = null)
        {
            // With the default null, this deletes the entries that have no time_flow.
            var lst = All().Where(p => p.time_flow_id == timeFlowObj);
            if (lst.Any())
            {
                foreach (var timeFlowPos in lst)
                {
                    // Work tags are removed entry by entry before the write transaction below is
                    // opened, so they are not part of it.
                    TimeFlowPosWorkTagRepository.DeleteTimeFlowPosItems(timeFlowPos);
                }
                // The query is enumerated again here and each matching entry is removed. The
                // removals are committed together.
                using (var trans = CommonSettings.DbRepository.BeginWrite())
                {
                    foreach (var po in lst)
                    {
                        CommonSettings.DbRepository.Remove(po);
                    }

                    trans.Commit();
                }
            }
        }
    }
}
