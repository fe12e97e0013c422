/*
 * Company-scoped supplier record: the supplier's address and number, plus a creation date, a
 * creator address and a delete-journal reference.
 */
using System;
using Calnotor.BO.Core.DTO; 
using Calnotor.ERP.Shared.DTO; 

namespace Calnotor.ERP.Shared.DTO
{
	public class SupplierDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
		public AddressDto address_id;
		public string number;
		public DateTime create_date;
		public AddressDto creator_address_id;
		public DeleteJournalDto delete_journal_id;
		public CompanyDto company_id { get; set; }

        public SupplierDto() { }
	}
}
