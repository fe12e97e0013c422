/*
 * Supplies static FieldPropertyInfo descriptors for the listed members of the customer type. Each
 * descriptor binds typeof(customer) to a member name obtained with nameof, which checks at compile
 * time that the member exists, so removing or renaming one breaks this file instead of failing
 * later. C# names are case-sensitive, so Customer and customer are different identifiers, and the
 * typeof and nameof arguments use the lowercase one.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    public static class Customer
    {
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(customer), nameof(customer.id));
        public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(customer), nameof(customer.uid));
        public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(customer), nameof(customer.company_id));
        public static FieldPropertyInfo AddressId = new FieldPropertyInfo(typeof(customer), nameof(customer.address_id));
        public static FieldPropertyInfo Number = new FieldPropertyInfo(typeof(customer), nameof(customer.number));
        public static FieldPropertyInfo NumberName = new FieldPropertyInfo(typeof(customer), nameof(customer.number_name));
        /// <summary>
        /// Number, NumberName, SccmobilNumber and ShowNumber share their names with four
        /// descriptors in CIncident. Those are bound to typeof(c_incident) and these to
        /// typeof(customer), so they are not interchangeable.
        /// </summary>
        public static FieldPropertyInfo SccmobilNumber = new FieldPropertyInfo(typeof(customer), nameof(customer.sccmobil_number));
        public static FieldPropertyInfo ShowNumber = new FieldPropertyInfo(typeof(customer), nameof(customer.show_number));
        public static FieldPropertyInfo IsBlocked = new FieldPropertyInfo(typeof(customer), nameof(customer.is_blocked));
        public static FieldPropertyInfo FullName = new FieldPropertyInfo(typeof(customer), nameof(customer.full_name));
        public static FieldPropertyInfo FullCity = new FieldPropertyInfo(typeof(customer), nameof(customer.full_city));
        public static FieldPropertyInfo InterestedFormat = new FieldPropertyInfo(typeof(customer), nameof(customer.interested_format));
        /// <summary>
        /// InterestedFormatColor follows InterestedFormat the way ClosedStateColor follows
        /// ClosedState in CIncident, and each wraps its own member.
        /// </summary>
        public static FieldPropertyInfo InterestedFormatColor = new FieldPropertyInfo(typeof(customer), nameof(customer.interested_format_color));
        public static FieldPropertyInfo CounterpartAddressRelId = new FieldPropertyInfo(typeof(customer), nameof(customer.counterpart_address_rel_id));
        public static FieldPropertyInfo ManagerAddressId = new FieldPropertyInfo(typeof(customer), nameof(customer.manager_address_id));
        public static FieldPropertyInfo IsPrivate = new FieldPropertyInfo(typeof(customer), nameof(customer.is_private));
        public static FieldPropertyInfo TimeFlowSignatureRequired = new FieldPropertyInfo(typeof(customer), nameof(customer.time_flow_signature_required));
        public static FieldPropertyInfo IsInterested = new FieldPropertyInfo(typeof(customer), nameof(customer.is_interested));
        public static FieldPropertyInfo CustomerState = new FieldPropertyInfo(typeof(customer), nameof(customer.customer_state));
        /// <summary>
        /// CustomerStateHelper wraps customer_state_helper, separate from CustomerState. Each
        /// pairing here must keep typeof(customer) together with a member of customer.
        /// </summary>
        public static FieldPropertyInfo CustomerStateHelper = new FieldPropertyInfo(typeof(customer), nameof(customer.customer_state_helper));
        public static FieldPropertyInfo Note = new FieldPropertyInfo(typeof(customer), nameof(customer.note));
        public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(customer), nameof(customer.create_date));
        public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo(typeof(customer), nameof(customer.creator_user_id));
        public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo(typeof(customer), nameof(customer.creator_address_id));
        public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo(typeof(customer), nameof(customer.app_modified_date));
        /// <summary>
        /// As in CIncident, COffer, COfferPos and both service-object classes, the list ends with
        /// DeleteJournalId, here passing "delete_journal_id" bound to typeof(customer).
        /// </summary>
        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(customer), nameof(customer.delete_journal_id));
    }
}
