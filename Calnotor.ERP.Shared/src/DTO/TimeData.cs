/*
 * Public lookup types referenced from the time-recording DTOs. TimeTypeDto classifies time entries
 * through enum and flag settings, and OvertimeTypeDto holds separate employee and customer
 * surcharge percentages. SignatureFailureReasonDto is a bare description, referenced from
 * TimeFlowDto and OsmDto.
 */
using Calnotor.ERP.Shared.DTO;

namespace Calnotor.ERP.Shared.DTO
{
    public class TimeTypeDto : PublicDataTransferObject
    {
        public string name;
        public IncidentTimeType incidentable;
        public InvoicableTimeType invoicable;
        public CustomerSignatureTimeType customer_signature;
        public bool settlement_by_expense;
        public AcceptanceType? required_acceptance;
        public HandledAsTimeType handled_as;
        public bool is_for_wage;
        public bool is_time_sheet;
        public bool can_all_day;
        public bool overtime_available;
        public TimeTypeBuiltinType? builtin_type;
        public int color;
        public DeleteJournalDto delete_journal_id;

        public TimeTypeDto() { }
    }

    public class OvertimeTypeDto : PublicDataTransferObject
    {
        public string name;
        public OvertimeCompensationType compensation;
        public OvertimeApplicableType applicable;
        /// <summary>
        /// The employee and customer surcharges are stored separately, so one overtime type can
        /// apply different percentages to each side.
        /// </summary>
        public decimal employee_surcharge_percent;
        public decimal customer_surcharge_percent;
        public OvertimeTypeBuiltinType? builtin_type;
        public DeleteJournalDto delete_journal_id;

        public OvertimeTypeDto() { }
    }

    public class SignatureFailureReasonDto : PublicDataTransferObject
    {
        public string description;

        public SignatureFailureReasonDto() { }
    }
}
