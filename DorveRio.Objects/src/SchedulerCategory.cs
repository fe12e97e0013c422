/*
 * Exposes one shared FieldPropertyInfo per listed member of scheduler_category, each built from
 * that type and a snake_case name. Callers can then write SchedulerCategory.Color instead of
 * repeating the type and the string.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    public static class SchedulerCategory
    {
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(scheduler_category), "id" );
        public static FieldPropertyInfo Name = new FieldPropertyInfo(typeof(scheduler_category), "name" );
        public static FieldPropertyInfo Color = new FieldPropertyInfo(typeof(scheduler_category), "color" );
        public static FieldPropertyInfo BackgroundColor = new FieldPropertyInfo(typeof(scheduler_category), "background_color" );
        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(scheduler_category), "delete_journal_id" );
    }
}
