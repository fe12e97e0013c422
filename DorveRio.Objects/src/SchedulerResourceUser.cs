using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    /// <summary>
    /// Exposes one shared FieldPropertyInfo per listed member of scheduler_resource_user, each
    /// built from that type and the member's snake_case name.
    /// </summary>
    public static class SchedulerResourceUser
    {
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(scheduler_resource_user), "id" );
        public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(scheduler_resource_user), "company_id" );
        public static FieldPropertyInfo SchedulerResourceId = new FieldPropertyInfo(typeof(scheduler_resource_user), "scheduler_resource_id" );
        public static FieldPropertyInfo UserAddressId = new FieldPropertyInfo(typeof(scheduler_resource_user), "user_address_id" );
        /// <summary>
        /// "can_edit" gives CanEdit under the capitalize-each-part rule used for every field in
        /// these classes.
        /// </summary>
        public static FieldPropertyInfo CanEdit = new FieldPropertyInfo(typeof(scheduler_resource_user), "can_edit" );
        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(scheduler_resource_user), "delete_journal_id" );
    }
}
