/*
 * Exposes one shared FieldPropertyInfo per listed member of scheduler_task2resource, each built
 * from that type and a snake_case name string.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    /// <summary>
    /// The type's name has "task2resource" as one part, so only the first letter is capitalized and
    /// "resource" stays lower case after the digit.
    /// </summary>
    public static class SchedulerTask2resource
    {
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(scheduler_task2resource), "id" );
        public static FieldPropertyInfo SchedulerTaskId = new FieldPropertyInfo(typeof(scheduler_task2resource), "scheduler_task_id" );
        public static FieldPropertyInfo SchedulerResourceId = new FieldPropertyInfo(typeof(scheduler_task2resource), "scheduler_resource_id" );
        public static FieldPropertyInfo Kind = new FieldPropertyInfo(typeof(scheduler_task2resource), "kind" );
        public static FieldPropertyInfo KindHelper = new FieldPropertyInfo(typeof(scheduler_task2resource), "kind_helper" );
        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(scheduler_task2resource), "delete_journal_id" );
    }
}
