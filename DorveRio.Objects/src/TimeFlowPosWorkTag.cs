/*
 * Holds Field.FieldPropertyInfo descriptors for the columns of DorveRio.Do.time_flow_pos_work_tag,
 * created once from that type and a name literal. Its columns pair time_flow_pos_id with
 * article_work_tag_id and add duration and custom_work_description_text. It also has the uid,
 * create and modify columns shared by the other time flow classes that have a uid.
 */
namespace DorveRio.Objects
{
    public static class TimeFlowPosWorkTag
    {
		public static Field.FieldPropertyInfo Id =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos_work_tag), ("id"));

		public static Field.FieldPropertyInfo Uid =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos_work_tag), ("uid"));

		public static Field.FieldPropertyInfo CompanyId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos_work_tag), ("company_id"));

		public static Field.FieldPropertyInfo TimeFlowPosId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos_work_tag), ("time_flow_pos_id"));

		public static Field.FieldPropertyInfo ArticleWorkTagId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos_work_tag), ("article_work_tag_id"));

		public static Field.FieldPropertyInfo Duration =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos_work_tag), ("duration"));

		/// <summary>
		/// The literal carries the custom_ prefix, so this column's name differs from
		/// work_description_text in TimeFlowPos, even though the C# names look alike.
		/// </summary>
		public static Field.FieldPropertyInfo CustomWorkDescriptionText =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos_work_tag), ("custom_work_description_text"));

		public static Field.FieldPropertyInfo CreateDate =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos_work_tag), ("create_date"));

		public static Field.FieldPropertyInfo CreatorUserId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos_work_tag), ("creator_user_id"));

		public static Field.FieldPropertyInfo AppModifiedDate =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos_work_tag), ("app_modified_date"));

		public static Field.FieldPropertyInfo DeleteJournalId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_pos_work_tag), ("delete_journal_id"));

	}
}
