/*
 * Company-scoped customer record. It links the customer's own address, a counterpart address
 * relation and a manager address, along with a state and flags such as is_blocked, is_private and
 * time_flow_signature_required.
 */
using System;
using Calnotor.BO.Core.DTO; 
using Calnotor.ERP.Shared.DTO; 

namespace Calnotor.ERP.Shared.DTO
{
	public class CustomerDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
		public AddressDto address_id;
		public string number;
		public bool is_blocked;
		public string note;
		public bool is_private;
		public bool time_flow_signature_required;
		public CustomerStateType customer_state;
		public AddressRelDto counterpart_address_rel_id;
		public AddressDto manager_address_id;
		public DeleteJournalDto delete_journal_id;
		public DateTime create_date;
		public AddressDto creator_address_id;
		public CompanyDto company_id { get; set; }

        public CustomerDto() { }
	}
}
