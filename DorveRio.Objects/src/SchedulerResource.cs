/*
 * Exposes one shared FieldPropertyInfo per listed member of scheduler_resource, each pairing that
 * type with a snake_case name string. The fields are set once by their initializers and shared by
 * every caller of SchedulerResource.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    public static class SchedulerResource
    {
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(scheduler_resource), "id" );
        public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(scheduler_resource), "company_id" );
        /// <summary>
        /// "parent_scheduler_resource_id" maps to ParentSchedulerResourceId by capitalizing each
        /// part between underscores. The handle is still built on scheduler_resource, the same type
        /// as the other fields in this class.
        /// </summary>
        public static FieldPropertyInfo ParentSchedulerResourceId = new FieldPropertyInfo(typeof(scheduler_resource), "parent_scheduler_resource_id" );
        public static FieldPropertyInfo Name = new FieldPropertyInfo(typeof(scheduler_resource), "name" );
        public static FieldPropertyInfo OwnerAddressId = new FieldPropertyInfo(typeof(scheduler_resource), "owner_address_id" );
        public static FieldPropertyInfo UserAddressIds = new FieldPropertyInfo(typeof(scheduler_resource), "user_address_ids" );
        public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(scheduler_resource), "create_date" );
        public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo(typeof(scheduler_resource), "creator_address_id" );
        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(scheduler_resource), "delete_journal_id" );
    }
}
