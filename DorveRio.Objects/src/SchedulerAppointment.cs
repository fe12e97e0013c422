/*
 * Holds one shared FieldPropertyInfo for each listed member of the scheduler_appointment type,
 * each built from that type and the member's snake_case name string. The class is static and has
 * no methods, so all it does is expose these handles: callers read a field such as
 * SchedulerAppointment.Subject instead of repeating the type and the string. Each field is created
 * by its initializer, in declaration order, and every caller then shares the same instance.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    /// <summary>
    /// The class name and the type passed to typeof differ in casing and underscores. The class
    /// holds the handles, and the type named in typeof comes from one of the imported namespaces.
    /// </summary>
    public static class SchedulerAppointment
    {
        /// <summary>
        /// Each field name is its string split at underscores, with each part capitalized and the
        /// parts joined. For example, "id" gives Id and "appointment_type_helper" gives
        /// AppointmentTypeHelper, so a field can be found from a name and a name from a field.
        /// </summary>
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(scheduler_appointment), "id" );
        public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(scheduler_appointment), "uid" );
        /// <summary>
        /// AppointmentType and AppointmentTypeHelper are two separate handles built from two
        /// separate strings. The constructor receives nothing that links them, so changing one line
        /// leaves the other untouched.
        /// </summary>
        public static FieldPropertyInfo AppointmentType = new FieldPropertyInfo(typeof(scheduler_appointment), "appointment_type" );
        public static FieldPropertyInfo AppointmentTypeHelper = new FieldPropertyInfo(typeof(scheduler_appointment), "appointment_type_helper" );
        public static FieldPropertyInfo CustomerId = new FieldPropertyInfo(typeof(scheduler_appointment), "customer_id" );
        /// <summary>
        /// The single-letter part "c" in "c_incident_id" becomes one capital letter under the same
        /// rule, giving CIncidentId.
        /// </summary>
        public static FieldPropertyInfo CIncidentId = new FieldPropertyInfo(typeof(scheduler_appointment), "c_incident_id" );
        public static FieldPropertyInfo RealCustomerId = new FieldPropertyInfo(typeof(scheduler_appointment), "real_customer_id" );
        public static FieldPropertyInfo RealNumber = new FieldPropertyInfo(typeof(scheduler_appointment), "real_number" );
        public static FieldPropertyInfo ProjectNumber = new FieldPropertyInfo(typeof(scheduler_appointment), "project_number" );
        /// <summary>
        /// A digit stays attached to its part, so "real_number2" gives RealNumber2.
        /// </summary>
        public static FieldPropertyInfo RealNumber2 = new FieldPropertyInfo(typeof(scheduler_appointment), "real_number2" );
        public static FieldPropertyInfo ServiceObjectInfo = new FieldPropertyInfo(typeof(scheduler_appointment), "service_object_info" );
        public static FieldPropertyInfo ServiceObjectInfoVisible = new FieldPropertyInfo(typeof(scheduler_appointment), "service_object_info_visible" );
        public static FieldPropertyInfo WorkAddressId = new FieldPropertyInfo(typeof(scheduler_appointment), "work_address_id" );
        public static FieldPropertyInfo RefDb = new FieldPropertyInfo(typeof(scheduler_appointment), "ref_db" );
        public static FieldPropertyInfo RefTable = new FieldPropertyInfo(typeof(scheduler_appointment), "ref_table" );
        public static FieldPropertyInfo CompletionStatus = new FieldPropertyInfo(typeof(scheduler_appointment), "completion_status" );
        public static FieldPropertyInfo CompletionStatusHelper = new FieldPropertyInfo(typeof(scheduler_appointment), "completion_status_helper" );
        public static FieldPropertyInfo AppointmentStatus = new FieldPropertyInfo(typeof(scheduler_appointment), "appointment_status" );
        public static FieldPropertyInfo AppointmentStatusColor = new FieldPropertyInfo(typeof(scheduler_appointment), "appointment_status_color" );
        public static FieldPropertyInfo StartDate = new FieldPropertyInfo(typeof(scheduler_appointment), "start_date" );
        /// <summary>
        /// StartDate, LocalStartDate and StartTime are distinct handles on distinct names, and none
        /// of them is derived from another here.
        /// </summary>
        public static FieldPropertyInfo LocalStartDate = new FieldPropertyInfo(typeof(scheduler_appointment), "local_start_date" );
        public static FieldPropertyInfo StartTime = new FieldPropertyInfo(typeof(scheduler_appointment), "start_time" );
        public static FieldPropertyInfo EndDate = new FieldPropertyInfo(typeof(scheduler_appointment), "end_date" );
        public static FieldPropertyInfo LocalEndDate = new FieldPropertyInfo(typeof(scheduler_appointment), "local_end_date" );
        public static FieldPropertyInfo EndTime = new FieldPropertyInfo(typeof(scheduler_appointment), "end_time" );
        public static FieldPropertyInfo SumTime = new FieldPropertyInfo(typeof(scheduler_appointment), "sum_time" );
        /// <summary>
        /// Words joined without an underscore in the string stay one word. So "show_datetime" gives
        /// ShowDatetime and "show_enddate" gives ShowEnddate, not ShowDateTime or ShowEndDate.
        /// </summary>
        public static FieldPropertyInfo ShowDatetime = new FieldPropertyInfo(typeof(scheduler_appointment), "show_datetime" );
        public static FieldPropertyInfo ShowEnddate = new FieldPropertyInfo(typeof(scheduler_appointment), "show_enddate" );
        public static FieldPropertyInfo IsAllDay = new FieldPropertyInfo(typeof(scheduler_appointment), "is_all_day" );
        public static FieldPropertyInfo Subject = new FieldPropertyInfo(typeof(scheduler_appointment), "subject" );
        public static FieldPropertyInfo Location = new FieldPropertyInfo(typeof(scheduler_appointment), "location" );
        public static FieldPropertyInfo Description = new FieldPropertyInfo(typeof(scheduler_appointment), "description" );
        public static FieldPropertyInfo AvailabilityStatus = new FieldPropertyInfo(typeof(scheduler_appointment), "availability_status" );
        public static FieldPropertyInfo AvailabilityStatusHelper = new FieldPropertyInfo(typeof(scheduler_appointment), "availability_status_helper" );
        public static FieldPropertyInfo SchedulerCategoryId = new FieldPropertyInfo(typeof(scheduler_appointment), "scheduler_category_id" );
        public static FieldPropertyInfo BackgroundColor = new FieldPropertyInfo(typeof(scheduler_appointment), "background_color" );
        /// <summary>
        /// If a member of the type is renamed, its string literal here must be changed by hand,
        /// because the compiler does not check the text inside the quotes.
        /// </summary>
        public static FieldPropertyInfo ResourceIdsXml = new FieldPropertyInfo(typeof(scheduler_appointment), "resource_ids_xml" );
        public static FieldPropertyInfo ResourceIds = new FieldPropertyInfo(typeof(scheduler_appointment), "resource_ids" );
        public static FieldPropertyInfo ResourceName = new FieldPropertyInfo(typeof(scheduler_appointment), "resource_name" );
        public static FieldPropertyInfo ResourceFullName = new FieldPropertyInfo(typeof(scheduler_appointment), "resource_full_name" );
        public static FieldPropertyInfo OriginalStartDate = new FieldPropertyInfo(typeof(scheduler_appointment), "original_start_date" );
        public static FieldPropertyInfo OriginalEndDate = new FieldPropertyInfo(typeof(scheduler_appointment), "original_end_date" );
        public static FieldPropertyInfo RecurrenceInfo = new FieldPropertyInfo(typeof(scheduler_appointment), "recurrence_info" );
        public static FieldPropertyInfo ReminderInfo = new FieldPropertyInfo(typeof(scheduler_appointment), "reminder_info" );
        public static FieldPropertyInfo IsPrivate = new FieldPropertyInfo(typeof(scheduler_appointment), "is_private" );
        /// <summary>
        /// "ical_uid" gives IcalUid, with only the first letter of each part capitalized.
        /// </summary>
        public static FieldPropertyInfo IcalUid = new FieldPropertyInfo(typeof(scheduler_appointment), "ical_uid" );
        public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(scheduler_appointment), "create_date" );
        public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo(typeof(scheduler_appointment), "creator_user_id" );
        public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo(typeof(scheduler_appointment), "creator_address_id" );
        public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo(typeof(scheduler_appointment), "app_modified_date" );
        /// <summary>
        /// To add a handle, copy a line, keep typeof(scheduler_appointment) and set the string to
        /// the member's exact name. A wrong type or a misspelled string still compiles.
        /// </summary>
        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(scheduler_appointment), "delete_journal_id" );
    }
}
