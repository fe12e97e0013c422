/*
 * Exposes the columns of DorveRio.Do.time_flow_charge as shared Field.FieldPropertyInfo fields,
 * one per name literal, created once at type initialization. Its column list matches TimeFlowSet
 * name for name, from id to delete_journal_id, so a change to a shared column here may need the
 * same change there.
 */
namespace DorveRio.Objects
{
    public static class TimeFlowCharge
    {
		public static Field.FieldPropertyInfo Id =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_charge), ("id"));

		public static Field.FieldPropertyInfo Uid =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_charge), ("uid"));

		public static Field.FieldPropertyInfo CompanyId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_charge), ("company_id"));

		public static Field.FieldPropertyInfo ArticleId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_charge), ("article_id"));

		public static Field.FieldPropertyInfo Quantity =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_charge), ("quantity"));

		public static Field.FieldPropertyInfo TimeFlowId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_charge), ("time_flow_id"));

		public static Field.FieldPropertyInfo CreateDate =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_charge), ("create_date"));

		public static Field.FieldPropertyInfo CreatorUserId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_charge), ("creator_user_id"));

		public static Field.FieldPropertyInfo AppModifiedDate =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_charge), ("app_modified_date"));

		/// <summary>
		/// Every field here passes typeof(DorveRio.Do.time_flow_charge). A line copied in without
		/// changing the type would bind its column to that other type.
		/// </summary>
		public static Field.FieldPropertyInfo DeleteJournalId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_charge), ("delete_journal_id"));

	}
}
