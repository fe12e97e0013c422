/*
 * Lists the columns of DorveRio.Do.time_flow_compensation as Field.FieldPropertyInfo fields, each
 * created once from that type and a name literal. Its first five columns, plus value, end_value,
 * work_date and delete_journal_id, match TimeFlowCateringCosts. In place of the catering value
 * columns it adds work_start_time, work_end_time and km_quantity.
 */
namespace DorveRio.Objects
{
    public static class TimeFlowCompensation
    {
		public static Field.FieldPropertyInfo Id =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_compensation), ("id"));

		public static Field.FieldPropertyInfo CompanyId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_compensation), ("company_id"));

		public static Field.FieldPropertyInfo CIncidentId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_compensation), ("c_incident_id"));

		public static Field.FieldPropertyInfo EmployeeId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_compensation), ("employee_id"));

		public static Field.FieldPropertyInfo Description =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_compensation), ("description"));

		public static Field.FieldPropertyInfo Value =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_compensation), ("value"));

		public static Field.FieldPropertyInfo EndValue =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_compensation), ("end_value"));

		public static Field.FieldPropertyInfo WorkDate =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_compensation), ("work_date"));

		/// <summary>
		/// WorkStartTime and WorkEndTime use the same literals as in TimeFlowPos, so both classes
		/// name those columns identically while binding them to different types.
		/// </summary>
		public static Field.FieldPropertyInfo WorkStartTime =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_compensation), ("work_start_time"));

		public static Field.FieldPropertyInfo WorkEndTime =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_compensation), ("work_end_time"));

		public static Field.FieldPropertyInfo KmQuantity =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_compensation), ("km_quantity"));

		public static Field.FieldPropertyInfo DeleteJournalId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_compensation), ("delete_journal_id"));

	}
}
