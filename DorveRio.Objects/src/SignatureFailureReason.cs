/*
 * Exposes one shared FieldPropertyInfo for each listed member of signature_failure_reason, each
 * built from that type and a snake_case name string.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    public static class SignatureFailureReason
    {
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(signature_failure_reason), "id" );
        public static FieldPropertyInfo Description = new FieldPropertyInfo(typeof(signature_failure_reason), "description" );
        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(signature_failure_reason), "delete_journal_id" );
    }
}
