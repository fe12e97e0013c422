/*
 * A company record as a public DTO: its address, two validation-impact settings and a
 * work_value_time span.
 */
namespace Calnotor.ERP.Shared.DTO
{
	public class CompanyDto : PublicDataTransferObject
	{
		public AddressDto address_id;
		public ValidationImpactType time_flow_signature_customer_validation;
		public ValidationImpactType time_flow_customer_satisfaction_validation;
		public System.TimeSpan work_value_time;
		public DeleteJournalDto delete_journal_id;

        public CompanyDto() { }
	}

}
