
/*
 * Names the columns of DorveRio.Do.company through static FieldPropertyInfo instances, each made
 * once from that type and a column string. The field name follows the string, so "work_value_time"
 * becomes WorkValueTime.
 */
namespace DorveRio.Objects
{
    public static class Company
    {
        public static DorveRio.Objects.Field.FieldPropertyInfo Id = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.company), "id");
        public static DorveRio.Objects.Field.FieldPropertyInfo AddressId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.company), "address_id");
        public static DorveRio.Objects.Field.FieldPropertyInfo WorkValueTime = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.company), "work_value_time");
        public static DorveRio.Objects.Field.FieldPropertyInfo TimeFlowSignatureCustomerValidation = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.company), "time_flow_signature_customer_validation");
        public static DorveRio.Objects.Field.FieldPropertyInfo TimeFlowCustomerSatisfactionValidation = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.company), "time_flow_customer_satisfaction_validation");
        /// <summary>
        /// CompanyName comes from "company_name" and sits between the validation columns and their
        /// helpers.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo CompanyName = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.company), "company_name");
        /// <summary>
        /// The helper string here is "time_flow_signature_customer_required_helper", with
        /// "required", while the column above is "time_flow_signature_customer_validation", so the
        /// two names differ by more than the helper suffix.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo TimeFlowSignatureCustomerRequiredHelper = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.company), "time_flow_signature_customer_required_helper");
        /// <summary>
        /// This helper's string, by contrast, is exactly the validation column's string plus
        /// "_helper".
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo TimeFlowCustomerSatisfactionValidationHelper = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.company), "time_flow_customer_satisfaction_validation_helper");
        public static DorveRio.Objects.Field.FieldPropertyInfo DeleteJournalId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.company), "delete_journal_id");

    }
}
