/*
 * Holds one shared FieldPropertyInfo for each listed member of scheduler_task, each made from that
 * type and a snake_case name string. The class has no methods, so callers only read its fields,
 * such as SchedulerTask.DueDate. Each field is created by its initializer in declaration order,
 * and all callers share the same instances.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    public static class SchedulerTask
    {
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(scheduler_task), "id" );
        public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(scheduler_task), "uid" );
        public static FieldPropertyInfo CustomerId = new FieldPropertyInfo(typeof(scheduler_task), "customer_id" );
        public static FieldPropertyInfo CustomerNumberName = new FieldPropertyInfo(typeof(scheduler_task), "customer_number_name" );
        public static FieldPropertyInfo CIncidentId = new FieldPropertyInfo(typeof(scheduler_task), "c_incident_id" );
        /// <summary>
        /// "linkup" is a single part, so the field is Linkup with no inner capital letter.
        /// </summary>
        public static FieldPropertyInfo Linkup = new FieldPropertyInfo(typeof(scheduler_task), "linkup" );
        public static FieldPropertyInfo RefId = new FieldPropertyInfo(typeof(scheduler_task), "ref_id" );
        public static FieldPropertyInfo RefDb = new FieldPropertyInfo(typeof(scheduler_task), "ref_db" );
        public static FieldPropertyInfo RefTable = new FieldPropertyInfo(typeof(scheduler_task), "ref_table" );
        public static FieldPropertyInfo TaskAddress = new FieldPropertyInfo(typeof(scheduler_task), "task_address" );
        public static FieldPropertyInfo CompletionStatus = new FieldPropertyInfo(typeof(scheduler_task), "completion_status" );
        public static FieldPropertyInfo CompletionStatusHelper = new FieldPropertyInfo(typeof(scheduler_task), "completion_status_helper" );
        public static FieldPropertyInfo TaskStatus = new FieldPropertyInfo(typeof(scheduler_task), "task_status" );
        public static FieldPropertyInfo TaskStatusColor = new FieldPropertyInfo(typeof(scheduler_task), "task_status_color" );
        public static FieldPropertyInfo StartDate = new FieldPropertyInfo(typeof(scheduler_task), "start_date" );
        /// <summary>
        /// StartDate and StartDateString are separate handles on separate names, and nothing in
        /// this class keeps them in step. The same holds for DueDate and DueDateString.
        /// </summary>
        public static FieldPropertyInfo StartDateString = new FieldPropertyInfo(typeof(scheduler_task), "start_date_string" );
        public static FieldPropertyInfo DueDate = new FieldPropertyInfo(typeof(scheduler_task), "due_date" );
        public static FieldPropertyInfo DueDateString = new FieldPropertyInfo(typeof(scheduler_task), "due_date_string" );
        public static FieldPropertyInfo Importance = new FieldPropertyInfo(typeof(scheduler_task), "importance" );
        public static FieldPropertyInfo ImportanceHelper = new FieldPropertyInfo(typeof(scheduler_task), "importance_helper" );
        public static FieldPropertyInfo Subject = new FieldPropertyInfo(typeof(scheduler_task), "subject" );
        public static FieldPropertyInfo Description = new FieldPropertyInfo(typeof(scheduler_task), "description" );
        public static FieldPropertyInfo OwnerSchedulerResourceId = new FieldPropertyInfo(typeof(scheduler_task), "owner_scheduler_resource_id" );
        /// <summary>
        /// This is the longest name here: each of its six parts is capitalized and joined, giving
        /// DelegatedToSchedulerResourceId, while the handle stays bound to scheduler_task.
        /// </summary>
        public static FieldPropertyInfo DelegatedToSchedulerResourceId = new FieldPropertyInfo(typeof(scheduler_task), "delegated_to_scheduler_resource_id" );
        public static FieldPropertyInfo FolderFileId = new FieldPropertyInfo(typeof(scheduler_task), "folder_file_id" );
        public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(scheduler_task), "create_date" );
        public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo(typeof(scheduler_task), "creator_user_id" );
        public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo(typeof(scheduler_task), "creator_address_id" );
        public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo(typeof(scheduler_task), "app_modified_date" );
        /// <summary>
        /// A new line must keep typeof(scheduler_task) and the exact member name in its string. A
        /// mismatch still compiles, because only the string literal changes.
        /// </summary>
        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(scheduler_task), "delete_journal_id" );
    }
}
