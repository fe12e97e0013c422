/*
 * Gives named handles for the columns of the employee_cost data type. Each public static field is
 * a FieldPropertyInfo built from typeof(DorveRio.Do.employee_cost) and that column's snake_case
 * name as a string, so callers can use a field instead of repeating the type and the spelling. The
 * class's static initializer creates every descriptor in declaration order the first time any
 * member of EmployeeCost is used, and the class holds no other state.
 */
using DorveRio.Objects;
using DorveRio.Objects.Field;
using DorveRio.Do;

namespace DorveRio.Objects
{
		public static class EmployeeCost
		{	
			/// <summary>
			/// The constructor receives only the type and this string, so renaming the C# field
			/// leaves the descriptor unchanged, while editing the string changes which column it
			/// names.
			/// </summary>
			public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "id");	
			public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "company_id");	
			public static FieldPropertyInfo EmployeeId = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "employee_id");	
			public static FieldPropertyInfo StartDate = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "start_date");	
			public static FieldPropertyInfo EndDate = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "end_date");	
			/// <summary>
			/// Seven descriptors, suffixed 1 through 7, follow the same pattern: each is bound to
			/// its own column string, and none is derived from another.
			/// </summary>
			public static FieldPropertyInfo WorkingTimeDay1 = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "working_time_day1");	
			public static FieldPropertyInfo WorkingTimeDay2 = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "working_time_day2");	
			public static FieldPropertyInfo WorkingTimeDay3 = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "working_time_day3");	
			public static FieldPropertyInfo WorkingTimeDay4 = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "working_time_day4");	
			public static FieldPropertyInfo WorkingTimeDay5 = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "working_time_day5");	
			public static FieldPropertyInfo WorkingTimeDay6 = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "working_time_day6");	
			public static FieldPropertyInfo WorkingTimeDay7 = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "working_time_day7");	
			public static FieldPropertyInfo WorkingTimeNote = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "working_time_note");	
			/// <summary>
			/// The external-staff handles (the flag, the working days and the two hourly prices)
			/// are plain column handles; no price or day count is computed here.
			/// </summary>
			public static FieldPropertyInfo IsExternalStaff = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "is_external_staff");	
			public static FieldPropertyInfo ExternalStaffWorkingDays = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "external_staff_working_days");	
			public static FieldPropertyInfo ExternalStaffBuyPricePerHour = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "external_staff_buy_price_per_hour");	
			public static FieldPropertyInfo ExternalStaffSalePricePerHour = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "external_staff_sale_price_per_hour");	
			/// <summary>
			/// The weekly and annual handles below also only name stored columns; this class does
			/// not enforce any relation between them, such as billable plus unbillable time.
			/// </summary>
			public static FieldPropertyInfo WeeklyWorkingTime = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "weekly_working_time");	
			public static FieldPropertyInfo WorkDaysPerWeek = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "work_days_per_week");	
			public static FieldPropertyInfo WeeklyUnbillableTime = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "weekly_unbillable_time");	
			public static FieldPropertyInfo WeeklyBillableTime = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "weekly_billable_time");	
			public static FieldPropertyInfo WeeklyOvertime = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "weekly_overtime");	
			public static FieldPropertyInfo WeeklyOvertimePremium = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "weekly_overtime_premium");	
			public static FieldPropertyInfo AnnualBusinessDays = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "annual_business_days");	
			public static FieldPropertyInfo AnnualMonths = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "annual_months");	
			public static FieldPropertyInfo ChangedFields = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "changed_fields");	
			public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "create_date");	
			public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "creator_address_id");	
			/// <summary>
			/// These fields are public static but not readonly, so assigning one anywhere replaces
			/// that handle for every later caller.
			/// </summary>
			public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(DorveRio.Do.employee_cost), "delete_journal_id");	
		}
}
