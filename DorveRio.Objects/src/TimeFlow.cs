/*
 * Holds the column metadata for time_flow: one static FieldPropertyInfo per column, each pairing
 * typeof(time_flow) with the exact column name. It is the longest list in this set. Callers use
 * the fields, for example TimeFlow.StartDate, in place of the raw strings. All fields are created
 * by static initializers when the class is initialized, so adding a column means adding one more
 * line in the same form with the snake_case name.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    /// <summary>
    /// field metadata about time_flow
    /// </summary>
    public static class TimeFlow
    {
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(time_flow), "id");

        public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(time_flow), "uid");

        public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(time_flow), "company_id");

        public static FieldPropertyInfo EmployeeId = new FieldPropertyInfo(typeof(time_flow), "employee_id");

        public static FieldPropertyInfo CIncidentId = new FieldPropertyInfo(typeof(time_flow), "c_incident_id");

        public static FieldPropertyInfo TimeTypeId = new FieldPropertyInfo(typeof(time_flow), "time_type_id");

        public static FieldPropertyInfo WorkDescriptionRichTextId = new FieldPropertyInfo(typeof(time_flow), "work_description_rich_text_id");

        /// <summary>
        /// Number and NumberIndex are two distinct columns, number and number_index.
        /// </summary>
        public static FieldPropertyInfo Number = new FieldPropertyInfo(typeof(time_flow), "number");

        public static FieldPropertyInfo NumberIndex = new FieldPropertyInfo(typeof(time_flow), "number_index");

        public static FieldPropertyInfo StartDate = new FieldPropertyInfo(typeof(time_flow), "start_date");

        public static FieldPropertyInfo EndDate = new FieldPropertyInfo(typeof(time_flow), "end_date");

        /// <summary>
        /// Each satisfaction value comes as a pair of columns, a base column and one with a _helper
        /// suffix. The same pattern repeats for ClosedState and ExternalSource further down.
        /// </summary>
        public static FieldPropertyInfo CustomerSatisfaction = new FieldPropertyInfo(typeof(time_flow), "customer_satisfaction");

        public static FieldPropertyInfo CustomerSatisfactionHelper = new FieldPropertyInfo(typeof(time_flow), "customer_satisfaction_helper");

        public static FieldPropertyInfo EmployeeSatisfaction = new FieldPropertyInfo(typeof(time_flow), "employee_satisfaction");

        public static FieldPropertyInfo EmployeeSatisfactionHelper = new FieldPropertyInfo(typeof(time_flow), "employee_satisfaction_helper");

        public static FieldPropertyInfo SignatureFailureReasonId = new FieldPropertyInfo(typeof(time_flow), "signature_failure_reason_id");

        /// <summary>
        /// Customer and employee signatures each use three columns: the plain signature, an _image
        /// column and a _name column. The field names keep that order.
        /// </summary>
        public static FieldPropertyInfo SignatureCustomer = new FieldPropertyInfo(typeof(time_flow), "signature_customer");

        public static FieldPropertyInfo SignatureCustomerImage = new FieldPropertyInfo(typeof(time_flow), "signature_customer_image");

        public static FieldPropertyInfo SignatureCustomerName = new FieldPropertyInfo(typeof(time_flow), "signature_customer_name");

        public static FieldPropertyInfo SignatureEmployee = new FieldPropertyInfo(typeof(time_flow), "signature_employee");

        public static FieldPropertyInfo SignatureEmployeeImage = new FieldPropertyInfo(typeof(time_flow), "signature_employee_image");

        public static FieldPropertyInfo SignatureEmployeeName = new FieldPropertyInfo(typeof(time_flow), "signature_employee_name");

        /// <summary>
        /// OsmSubmitted writes the leading word as Osm, following the same word-by-word PascalCase
        /// rule applied to osm_submitted.
        /// </summary>
        public static FieldPropertyInfo OsmSubmitted = new FieldPropertyInfo(typeof(time_flow), "osm_submitted");

        public static FieldPropertyInfo WorkDone = new FieldPropertyInfo(typeof(time_flow), "work_done");

        /// <summary>
        /// Closed, ClosedState, ClosedStateHelper and ClosedText are four separate columns, and
        /// nothing in this class ties closed to closed_state.
        /// </summary>
        public static FieldPropertyInfo Closed = new FieldPropertyInfo(typeof(time_flow), "closed");

        public static FieldPropertyInfo ClosedState = new FieldPropertyInfo(typeof(time_flow), "closed_state");

        public static FieldPropertyInfo ClosedStateHelper = new FieldPropertyInfo(typeof(time_flow), "closed_state_helper");

        public static FieldPropertyInfo ClosedText = new FieldPropertyInfo(typeof(time_flow), "closed_text");

        public static FieldPropertyInfo ExternalSource = new FieldPropertyInfo(typeof(time_flow), "external_source");

        public static FieldPropertyInfo ExternalSourceHelper = new FieldPropertyInfo(typeof(time_flow), "external_source_helper");

        public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(time_flow), "create_date");

        public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo(typeof(time_flow), "creator_user_id");

        public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo(typeof(time_flow), "creator_address_id");

        public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo(typeof(time_flow), "app_modified_date");

        /// <summary>
        /// DeleteJournalId ends the list, as in the other classes except SyncData. Its string,
        /// delete_journal_id, is the same on each type.
        /// </summary>
        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(time_flow), "delete_journal_id");
    }
}
