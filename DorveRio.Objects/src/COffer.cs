/*
 * Declares static FieldPropertyInfo descriptors for the listed members of c_offer. Each one
 * combines the c_offer type with a member name taken by nameof at compile time, so the strings
 * always match the member names, and a member missing from c_offer makes this file fail to
 * compile. They are created during class initialization, with no order to follow.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    public static class COffer
    {
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(c_offer), nameof(c_offer.id));
        public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(c_offer), nameof(c_offer.uid));
        public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(c_offer), nameof(c_offer.company_id));
        /// <summary>
        /// CIncidentId names the member c_incident_id of c_offer. It is a separate object from
        /// CIncident.Id and from CIncidentServiceObjectTask.CIncidentId, even though the latter
        /// passes the same string.
        /// </summary>
        public static FieldPropertyInfo CIncidentId = new FieldPropertyInfo(typeof(c_offer), nameof(c_offer.c_incident_id));
        public static FieldPropertyInfo AcceptState = new FieldPropertyInfo(typeof(c_offer), nameof(c_offer.accept_state));
        public static FieldPropertyInfo AcceptStateHelper = new FieldPropertyInfo(typeof(c_offer), nameof(c_offer.accept_state_helper));
        /// <summary>
        /// StateHelper wraps state_helper and sits beside AcceptStateHelper and ClosedStateHelper,
        /// but this class has no State descriptor for it to follow.
        /// </summary>
        public static FieldPropertyInfo StateHelper = new FieldPropertyInfo(typeof(c_offer), nameof(c_offer.state_helper));
        public static FieldPropertyInfo AcceptDate = new FieldPropertyInfo(typeof(c_offer), nameof(c_offer.accept_date));
        public static FieldPropertyInfo AcceptAddressId = new FieldPropertyInfo(typeof(c_offer), nameof(c_offer.accept_address_id));
        public static FieldPropertyInfo Number = new FieldPropertyInfo(typeof(c_offer), nameof(c_offer.number));
        public static FieldPropertyInfo Subject = new FieldPropertyInfo(typeof(c_offer), nameof(c_offer.subject));
        public static FieldPropertyInfo Note = new FieldPropertyInfo(typeof(c_offer), nameof(c_offer.note));
        public static FieldPropertyInfo BoqId = new FieldPropertyInfo(typeof(c_offer), nameof(c_offer.boq_id));
        public static FieldPropertyInfo ClosedState = new FieldPropertyInfo(typeof(c_offer), nameof(c_offer.closed_state));
        public static FieldPropertyInfo ClosedStateHelper = new FieldPropertyInfo(typeof(c_offer), nameof(c_offer.closed_state_helper));
        public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(c_offer), nameof(c_offer.create_date));
        public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo(typeof(c_offer), nameof(c_offer.creator_user_id));
        public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo(typeof(c_offer), nameof(c_offer.app_modified_date));
        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(c_offer), nameof(c_offer.delete_journal_id));
    }
}
