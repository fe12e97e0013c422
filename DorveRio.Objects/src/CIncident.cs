/*
 * Exposes one public static FieldPropertyInfo for each listed member of the c_incident type
 * imported from DorveRio.Do, so other code can point at a member through a named field instead of
 * a bare string. Each descriptor is built from the type object and the member's simple name, which
 * nameof turns into a string at compile time. Renaming or removing a member of c_incident
 * therefore breaks the build here rather than failing at run time. The fields share no state and
 * need no call order; the runtime creates all of them when the class is initialized, before any is
 * read.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    /// <summary>
    /// The PascalCase field names mirror the snake_case member names. For example,
    /// CounterpartAddressRelId wraps nameof(c_incident.counterpart_address_rel_id), which yields
    /// the string "counterpart_address_rel_id"; keep that pairing when adding a field.
    /// </summary>
    public static class CIncident
    {
        /// <summary>
        /// nameof yields only the last identifier, so this passes the string "id" together with
        /// typeof(c_incident). The compiler checks that c_incident has a member called id, but it
        /// does not check that the typeof argument names the same type, so both arguments must be
        /// edited together whenever a line is copied.
        /// </summary>
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.id));
        public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.uid));
        public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.company_id));
        public static FieldPropertyInfo CustomerId = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.customer_id));
        public static FieldPropertyInfo CounterpartAddressRelId = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.counterpart_address_rel_id));
        public static FieldPropertyInfo ManagerAddressId = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.manager_address_id));
        public static FieldPropertyInfo ProjectId = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.project_id));
        /// <summary>
        /// CRequestId, COfferId and COrderId each wrap a member of c_incident only; nothing here
        /// links them to the COffer descriptors or to any other class.
        /// </summary>
        public static FieldPropertyInfo CRequestId = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.c_request_id));
        public static FieldPropertyInfo COfferId = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.c_offer_id));
        public static FieldPropertyInfo COrderId = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.c_order_id));
        public static FieldPropertyInfo Number = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.number));
        /// <summary>
        /// The field name keeps the member's own spelling, so SccmobilNumber maps to
        /// sccmobil_number.
        /// </summary>
        public static FieldPropertyInfo SccmobilNumber = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.sccmobil_number));
        public static FieldPropertyInfo ShowNumber = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.show_number));
        public static FieldPropertyInfo ProjectNumber = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.project_number));
        public static FieldPropertyInfo ServiceObjectMaintenanceId = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.service_object_maintenance_id));
        public static FieldPropertyInfo ServiceObjectId = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.service_object_id));
        public static FieldPropertyInfo ServiceObjectInfo = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.service_object_info));
        public static FieldPropertyInfo ServiceObjectInfoVisible = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.service_object_info_visible));
        /// <summary>
        /// Name and NumberName wrap two distinct members, name and number_name; each descriptor
        /// name is derived from its member name, not from what the member holds.
        /// </summary>
        public static FieldPropertyInfo Name = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.name));
        public static FieldPropertyInfo NumberName = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.number_name));
        public static FieldPropertyInfo RealNumber = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.real_number));
        public static FieldPropertyInfo CustomerRefNumber = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.customer_ref_number));
        public static FieldPropertyInfo CustomerCommission = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.customer_commission));
        public static FieldPropertyInfo Subject = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.subject));
        public static FieldPropertyInfo SubjectInfo = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.subject_info));
        public static FieldPropertyInfo Note = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.note));
        public static FieldPropertyInfo ReachablePhone = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.reachable_phone));
        public static FieldPropertyInfo ReachableWhen = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.reachable_when));
        public static FieldPropertyInfo AcquisitionDate = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.acquisition_date));
        public static FieldPropertyInfo AcquisitionAddressId = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.acquisition_address_id));
        public static FieldPropertyInfo DeliveryAddressRelId = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.delivery_address_rel_id));
        public static FieldPropertyInfo WorkAddressId = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.work_address_id));
        public static FieldPropertyInfo InvoiceAddressRelId = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.invoice_address_rel_id));
        /// <summary>
        /// The state members come in groups where a helper or color member follows its base member,
        /// as AcceptState is followed by AcceptStateHelper. Each gets its own descriptor, and the
        /// code treats them as separate members.
        /// </summary>
        public static FieldPropertyInfo ClosedState = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.closed_state));
        public static FieldPropertyInfo ClosedStateColor = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.closed_state_color));
        public static FieldPropertyInfo AcceptState = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.accept_state));
        public static FieldPropertyInfo AcceptStateHelper = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.accept_state_helper));
        public static FieldPropertyInfo AcceptDate = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.accept_date));
        public static FieldPropertyInfo AcceptAddressId = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.accept_address_id));
        public static FieldPropertyInfo FinishState = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.finish_state));
        public static FieldPropertyInfo FinishStateHelper = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.finish_state_helper));
        public static FieldPropertyInfo IsFinished = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.is_finished));
        public static FieldPropertyInfo WorkDone = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.work_done));
        public static FieldPropertyInfo Settlement = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.settlement));
        public static FieldPropertyInfo SettlementHelper = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.settlement_helper));
        public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.create_date));
        public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.creator_user_id));
        public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.creator_address_id));
        public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.app_modified_date));
        public static FieldPropertyInfo IsArchived = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.is_archived));
        public static FieldPropertyInfo ArticleIdentNumbers = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.article_ident_numbers));
        /// <summary>
        /// Adding a member to c_incident does not create a descriptor automatically, so a new field
        /// has to be written here by hand with the same typeof and nameof pattern.
        /// </summary>
        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(c_incident), nameof(c_incident.delete_journal_id));
    }
}
