/*
 * Gives each column named here for DorveRio.Do.time_flow_pos a shared Field.FieldPropertyInfo,
 * built from that type and the column's name literal when the class is first initialized. The
 * columns cover employee_id, time_type_id, time_article_id, c_incident_id and time_flow_id,
 * several date and time columns, and durations. It also has the create and modify columns found in
 * TimeFlowArticle, TimeFlowCharge, TimeFlowSet and TimeFlowPosWorkTag.
 */
namespace DorveRio.Objects
{
    public static class TimeFlowPos
    {
		public static Field.FieldPropertyInfo Id =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("id"));

		public static Field.FieldPropertyInfo Uid =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("uid"));

		public static Field.FieldPropertyInfo CompanyId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("company_id"));

		public static Field.FieldPropertyInfo EmployeeId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("employee_id"));

		public static Field.FieldPropertyInfo TimeTypeId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("time_type_id"));

		/// <summary>
		/// The two overtime kinds each come as a pair of an id column and a with_ flag column:
		/// EmployeeOvertimeTypeId with WithEmployeeOvertimeType, and CustomerOvertimeTypeId with
		/// WithCustomerOvertimeType.
		/// </summary>
		public static Field.FieldPropertyInfo EmployeeOvertimeTypeId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("employee_overtime_type_id"));

		public static Field.FieldPropertyInfo WithEmployeeOvertimeType =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("with_employee_overtime_type"));

		public static Field.FieldPropertyInfo CustomerOvertimeTypeId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("customer_overtime_type_id"));

		public static Field.FieldPropertyInfo WithCustomerOvertimeType =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("with_customer_overtime_type"));

		public static Field.FieldPropertyInfo TimeArticleId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("time_article_id"));

		public static Field.FieldPropertyInfo CIncidentId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("c_incident_id"));

		public static Field.FieldPropertyInfo TimeFlowId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("time_flow_id"));

		public static Field.FieldPropertyInfo EndDate =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("end_date"));

		public static Field.FieldPropertyInfo WorkDate =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("work_date"));

		public static Field.FieldPropertyInfo WorkStartTime =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("work_start_time"));

		public static Field.FieldPropertyInfo WorkEndTime =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("work_end_time"));

		/// <summary>
		/// FullStartFormat and FullEndFormat are columns separate from WorkStartTime and
		/// WorkEndTime, each with its own descriptor. A field here only names a column and holds no
		/// value of its own.
		/// </summary>
		public static Field.FieldPropertyInfo FullStartFormat =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("full_start_format"));

		public static Field.FieldPropertyInfo FullEndFormat =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("full_end_format"));

		public static Field.FieldPropertyInfo SumTime =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("sum_time"));

		public static Field.FieldPropertyInfo IsAllDay =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("is_all_day"));

		/// <summary>
		/// Duration uses the same literal as TimeFlowPosWorkTag.Duration, but each descriptor is
		/// bound to its own type, and each is a separate object created by its own new.
		/// </summary>
		public static Field.FieldPropertyInfo Duration =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("duration"));

		public static Field.FieldPropertyInfo WithArticleWorkTag =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("with_article_work_tag"));

		public static Field.FieldPropertyInfo UseWorkValue =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("use_work_value"));

		public static Field.FieldPropertyInfo WorkDescriptionText =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("work_description_text"));

		public static Field.FieldPropertyInfo DayWorkedTime =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("day_worked_time"));

		public static Field.FieldPropertyInfo CreateDate =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("create_date"));

		public static Field.FieldPropertyInfo CreatorUserId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("creator_user_id"));

		public static Field.FieldPropertyInfo AppModifiedDate =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("app_modified_date"));

		/// <summary>
		/// DeleteJournalId closes the list here, as in every other time flow class. Field order
		/// carries no meaning for initialization, since no initializer reads another.
		/// </summary>
		public static Field.FieldPropertyInfo DeleteJournalId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos), ("delete_journal_id"));

	}
}
