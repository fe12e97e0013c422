/*
 * Defines two Realm-persisted record types: an employee cost record and an error journal entry.
 * The cost record stores seven per-weekday working-time values plus external-staff pricing, and
 * its getter-only properties derive weekly and annual figures from those stored fields each time
 * they are read. The error journal entry stores the current user, a timestamp and a description.
 */
using System;
using Realms;

using Calnotor.TableObjects;

using DorveRio.BaseObjects.Base;

namespace DorveRio.Do
{
    public class employee_cost : RealmObject, ICompanyTable, ITableWithID
    {
        /// <summary>
        /// Marked Ignored, so Realm does not store it; only code in this assembly can set it.
        /// </summary>
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        #region Persisted properties
        [Indexed]
        public System.Int64 id {get; set;}
        public company company_id {get; set;}
        public employee employee_id {get; set;}
        public System.DateTimeOffset start_date {get; set;}
        public System.DateTimeOffset? end_date {get; set;}
        public System.Int32 working_time_day1 {get; set;}
        public System.Int32 working_time_day2 {get; set;}
        public System.Int32 working_time_day3 {get; set;}
        public System.Int32 working_time_day4 {get; set;}
        public System.Int32 working_time_day5 {get; set;}
        public System.Int32 working_time_day6 {get; set;}
        public System.Int32 working_time_day7 {get; set;}
        public System.String working_time_note {get; set;}
        public System.Boolean is_external_staff {get; set;}
        public System.Int16 external_staff_working_days {get; set;}
        public System.Double external_staff_buy_price_per_hour {get; set;}
        public System.Double external_staff_sale_price_per_hour {get; set;}
        
        /// <summary>
        /// Sums the seven day values, so 8,8,8,8,8,0,0 gives 40.
        /// </summary>
        public int weekly_working_time {
            get { return this.working_time_day1 + this.working_time_day2 + this.working_time_day3 + this.working_time_day4 + this.working_time_day5 + this.working_time_day6 + this.working_time_day7; }
        }
        /// <summary>
        /// Counts only days with a value above zero; with 8,8,8,8,8,0,0 the result is 5.
        /// </summary>
        public short work_days_per_week {
            get {
                short result = 0;
                if (this.working_time_day1 > 0) { result++; }
                if (this.working_time_day2 > 0) { result++; }
                if (this.working_time_day3 > 0) { result++; }
                if (this.working_time_day4 > 0) { result++; }
                if (this.working_time_day5 > 0) { result++; }
                if (this.working_time_day6 > 0) { result++; }
                if (this.working_time_day7 > 0) { result++; }
                return result;
            }
        }
        /// <summary>
        /// Relies on the stored weekly_billable_time, so the result goes negative when billable
        /// time exceeds the summed working time.
        /// </summary>
        public int weekly_unbillable_time {
            get { return this.weekly_working_time - this.weekly_billable_time; }
        }

        public System.Int32 weekly_billable_time {get; set;}
        public System.Double weekly_overtime {get; set;}
        public System.Double weekly_overtime_premium {get; set;}
        
        /// <summary>
        /// External staff return their stored day count unchanged; everyone else starts from 365
        /// and loses 52 days for each weekday whose value is exactly zero.
        /// </summary>
        public short annual_business_days {
            get {
                if (this.is_external_staff) {
                    return this.external_staff_working_days;
                }
                // With two zero days, 365 - 104 gives 261; with all seven zero, 365 - 364 gives 1.
                short days = 365;
                if (this.working_time_day1 == 0) { days = (short)(days - 52); }
                if (this.working_time_day2 == 0) { days = (short)(days - 52); }
                if (this.working_time_day3 == 0) { days = (short)(days - 52); }
                if (this.working_time_day4 == 0) { days = (short)(days - 52); }
                if (this.working_time_day5 == 0) { days = (short)(days - 52); }
                if (this.working_time_day6 == 0) { days = (short)(days - 52); }
                if (this.working_time_day7 == 0) { days = (short)(days - 52); }
                // Maps the all-days-zero result of 1 to 0.
                return days != 1 ? days : (short)0;
            }
        }
        /// <summary>
        /// A fixed value, not derived from any stored field.
        /// </summary>
        public double annual_months {
            get { return 12.0; }
        }

        public System.String changed_fields {get; set;}
        public System.DateTimeOffset create_date {get; set;}
        public address creator_address_id {get; set;}
        public delete_journal delete_journal_id {get; set;}
        #endregion
    }

    /// <summary>
    /// Keeps a user, a timestamp and a text description; as in employee_cost, Repository is Ignored
    /// and not stored.
    /// </summary>
    public class error_journal : RealmObject, ILocalAppTable
    {
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        #region Persisted properties
        public user current_user {get; set;}
        public System.DateTimeOffset current_datetime {get; set;}
        public System.String description {get; set;}
        #endregion
    }
}
