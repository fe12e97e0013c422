/*
 * Holds one Field.FieldPropertyInfo per column named here for
 * DorveRio.Do.time_flow_catering_costs, each built from that type and a name literal when the
 * class is first initialized. Unlike TimeFlowArticle, it has no uid, create_date, creator_user_id
 * or app_modified_date, so code that reads those columns for every record kind cannot take them
 * from this class.
 */
namespace DorveRio.Objects
{
    public static class TimeFlowCateringCosts
    {
		/// <summary>
		/// If the constructor throws for any field here, the first use of the class raises
		/// TypeInitializationException, and the class stays unusable for the rest of the process.
		/// </summary>
		public static Field.FieldPropertyInfo Id =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_catering_costs), ("id"));

		public static Field.FieldPropertyInfo CompanyId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_catering_costs), ("company_id"));

		public static Field.FieldPropertyInfo CIncidentId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_catering_costs), ("c_incident_id"));

		public static Field.FieldPropertyInfo EmployeeId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_catering_costs), ("employee_id"));

		public static Field.FieldPropertyInfo Description =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_catering_costs), ("description"));

		public static Field.FieldPropertyInfo WithOvernight =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_catering_costs), ("with_overnight"));

		public static Field.FieldPropertyInfo WithBreakfast =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_catering_costs), ("with_breakfast"));

		/// <summary>
		/// The digits in the literal carry over to the field name, so value_24h becomes Value24h
		/// and value_08h keeps its leading zero as Value08h. A lookup by C# name must match that
		/// spelling.
		/// </summary>
		public static Field.FieldPropertyInfo Value24h =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_catering_costs), ("value_24h"));

		public static Field.FieldPropertyInfo Value14h =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_catering_costs), ("value_14h"));

		public static Field.FieldPropertyInfo Value08h =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_catering_costs), ("value_08h"));

		public static Field.FieldPropertyInfo ValueOvernight =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_catering_costs), ("value_overnight"));

		public static Field.FieldPropertyInfo ValueBreakfast =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_catering_costs), ("value_breakfast"));

		public static Field.FieldPropertyInfo Value =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_catering_costs), ("value"));

		public static Field.FieldPropertyInfo EndValue =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_catering_costs), ("end_value"));

		public static Field.FieldPropertyInfo WorkDate =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_catering_costs), ("work_date"));

		public static Field.FieldPropertyInfo DeleteJournalId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_catering_costs), ("delete_journal_id"));

	}
}
