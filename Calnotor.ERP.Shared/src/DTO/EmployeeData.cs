/*
 * Company-scoped employee data. EmployeeDto holds an address, a number and nullable join and leave
 * dates. EmployeeCostDto references one employee and stores seven daily working-time spans, a note
 * and an external-staff flag.
 */
using System;
using Calnotor.BO.Core.DTO; 
using Calnotor.ERP.Shared.DTO; 

namespace Calnotor.ERP.Shared.DTO
{
	public class EmployeeDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
		public AddressDto address_id;
		public string number;
		public DateTime? join_date;
		public DateTime? leave_date;
		public bool is_archived;
		public DateTime create_date;
		public AddressDto creator_address_id;
		public DeleteJournalDto delete_journal_id;
		public CompanyDto company_id { get; set; }

        public EmployeeDto() { }
	}

	public class EmployeeCostDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
		public EmployeeDto employee_id;
		/// <summary>
		/// Holds one TimeSpan per day, numbered 1 to 7. This class does not say which weekday each
		/// number stands for.
		/// </summary>
		public TimeSpan working_time_day1;
		public TimeSpan working_time_day2;
		public TimeSpan working_time_day3;
		public TimeSpan working_time_day4;
		public TimeSpan working_time_day5;
		public TimeSpan working_time_day6;
		public TimeSpan working_time_day7;
		public string working_time_note;
		public bool is_external_staff;
		public DateTime create_date;
		public AddressDto creator_address_id;
		public DeleteJournalDto delete_journal_id;
		public CompanyDto company_id { get; set; }

        public EmployeeCostDto() { }
	}
}
