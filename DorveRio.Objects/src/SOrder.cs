/*
 * Describes the columns of the s_order entity as static FieldPropertyInfo values, one per column,
 * each built from typeof(s_order) and that column's snake_case name. Code elsewhere can refer to a
 * column through a field such as SOrder.Note instead of repeating the string. The static
 * initializers run when the class is initialized, so every field is set before any of them is
 * read.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    /// <summary>
    /// field metadata about s_order
    /// </summary>
    public static class SOrder
    {
        /// <summary>
        /// The string must match the column name exactly: the compiler checks the type argument but
        /// not this literal, so a misspelling is not caught at compile time.
        /// </summary>
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(s_order), "id");

        public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(s_order), "uid");

        public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(s_order), "company_id");

        public static FieldPropertyInfo Note = new FieldPropertyInfo(typeof(s_order), "note");

        public static FieldPropertyInfo BoqId = new FieldPropertyInfo(typeof(s_order), "boq_id");

        public static FieldPropertyInfo SupplierId = new FieldPropertyInfo(typeof(s_order), "supplier_id");

        /// <summary>
        /// Field names are the PascalCase form of the column string, taken word by word:
        /// commission_c_incident_id splits into commission, c, incident and id, giving
        /// CommissionCIncidentId.
        /// </summary>
        public static FieldPropertyInfo CommissionCIncidentId = new FieldPropertyInfo(typeof(s_order), "commission_c_incident_id");

        public static FieldPropertyInfo DeliveryAddressId = new FieldPropertyInfo(typeof(s_order), "delivery_address_id");

        public static FieldPropertyInfo ModeOfShipment = new FieldPropertyInfo(typeof(s_order), "mode_of_shipment");

        /// <summary>
        /// ModeOfShipment and ModeOfShipmentHelper are two separate columns, each with its own
        /// entry. The same pairing appears for ClosedState and ClosedStateHelper.
        /// </summary>
        public static FieldPropertyInfo ModeOfShipmentHelper = new FieldPropertyInfo(typeof(s_order), "mode_of_shipment_helper");

        public static FieldPropertyInfo ClosedState = new FieldPropertyInfo(typeof(s_order), "closed_state");

        public static FieldPropertyInfo ClosedStateHelper = new FieldPropertyInfo(typeof(s_order), "closed_state_helper");

        public static FieldPropertyInfo IsCallOrder = new FieldPropertyInfo(typeof(s_order), "is_call_order");

        public static FieldPropertyInfo AdvisorRefId = new FieldPropertyInfo(typeof(s_order), "advisor_ref_id");

        public static FieldPropertyInfo AdvisorRefDb = new FieldPropertyInfo(typeof(s_order), "advisor_ref_db");

        public static FieldPropertyInfo AdvisorRefTable = new FieldPropertyInfo(typeof(s_order), "advisor_ref_table");

        public static FieldPropertyInfo IsCancelled = new FieldPropertyInfo(typeof(s_order), "is_cancelled");

        public static FieldPropertyInfo SOrderNumber = new FieldPropertyInfo(typeof(s_order), "s_order_number");

        public static FieldPropertyInfo DesiredDeliveryDate = new FieldPropertyInfo(typeof(s_order), "desired_delivery_date");

        public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(s_order), "create_date");

        public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo(typeof(s_order), "creator_user_id");

        public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo(typeof(s_order), "creator_address_id");

        public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo(typeof(s_order), "app_modified_date");

        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(s_order), "delete_journal_id");
    }
}
