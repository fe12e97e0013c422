namespace DorveRio.Objects
{
    /// <summary>
    /// Binds the columns of DorveRio.Do.time_flow_set to shared Field.FieldPropertyInfo fields, one
    /// per name literal, built once when the class is initialized. The ten column names are the
    /// same as in TimeFlowCharge, and only the type passed to each constructor differs. Copying a
    /// line between the two files must also change that type.
    /// </summary>
    public static class TimeFlowSet
    {
		public static Field.FieldPropertyInfo Id =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_set), ("id"));

		public static Field.FieldPropertyInfo Uid =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_set), ("uid"));

		public static Field.FieldPropertyInfo CompanyId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_set), ("company_id"));

		public static Field.FieldPropertyInfo ArticleId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_set), ("article_id"));

		public static Field.FieldPropertyInfo Quantity =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_set), ("quantity"));

		public static Field.FieldPropertyInfo TimeFlowId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_set), ("time_flow_id"));

		public static Field.FieldPropertyInfo CreateDate =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_set), ("create_date"));

		public static Field.FieldPropertyInfo CreatorUserId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_set), ("creator_user_id"));

		public static Field.FieldPropertyInfo AppModifiedDate =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_set), ("app_modified_date"));

		public static Field.FieldPropertyInfo DeleteJournalId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_set), ("delete_journal_id"));

	}
}
