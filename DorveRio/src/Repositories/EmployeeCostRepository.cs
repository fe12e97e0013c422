/*
 * Looks up an employee's live cost records and reads the working time for a given weekday from
 * them. FindCostbyEmployee keeps only records still valid now, and GetEmployeeDayCost takes the
 * first of those and picks one of its seven day fields by weekday.
 */
using DorveRio.Common;
using DorveRio.Do;
using System;
using System.Linq;

namespace DorveRio.Repositories
{
    public static class EmployeeCostRepository
    {
        #region Query
        /// <summary>
        /// All objects
        /// </summary>
        /// <returns>The all.</returns>
        public static IQueryable<employee_cost> All()
        {
            return
                CommonSettings.DbRepository
                .All<employee_cost>()
                .Where(a => a.delete_journal_id == null);
        }

        /// <summary>
        /// The end date is compared with the current clock, not with any day a caller later asks
        /// about.
        /// </summary>
        public static IQueryable<employee_cost> FindCostbyEmployee(employee employeeId)
        {
            // Only records with no end date, or whose end date is not yet past, are kept.
            return All().Where(e => e.employee_id == employeeId && (e.end_date == null || e.end_date >= DateTime.Now));
        }

        /// <summary>
        /// Returns 0 when the employee has no valid record. Monday maps to working_time_day1
        /// through Sunday to working_time_day7, so a Wednesday yields working_time_day3; the query
        /// has no ordering, so with several valid records the one taken is simply the store's
        /// first.
        /// </summary>
        public static int GetEmployeeDayCost(employee employeeId, DateTime day)
        {
            var result = 0;
            var employeeCostObjects = FindCostbyEmployee(employeeId);
            // Any runs the query once, and the chosen case calls First again for the value.
            if (employeeCostObjects.Any())
            {
                switch (day.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        result = employeeCostObjects.First().working_time_day1; 
                        break;
                    case DayOfWeek.Tuesday:
                        result = employeeCostObjects.First().working_time_day2; 
                        break;
                    case DayOfWeek.Wednesday:
                        result = employeeCostObjects.First().working_time_day3; 
                        break;
                    case DayOfWeek.Thursday:
                        result = employeeCostObjects.First().working_time_day4; 
                        break;
                    case DayOfWeek.Friday:
                        result = employeeCostObjects.First().working_time_day5; 
                        break;
                    case DayOfWeek.Saturday:
                        result = employeeCostObjects.First().working_time_day6; 
                        break;
                    case DayOfWeek.Sunday:
                        result = employeeCostObjects.First().working_time_day7; 
                        break;
                    // No DayOfWeek value reaches default, which would leave result at 0.
                    default:
                        break;
                }
            }

            return result;
        }

        #endregion Query
    }
}
