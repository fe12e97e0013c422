/*
 * Maps the members of DorveRio.Do.time_flow_article to Field.FieldPropertyInfo descriptors, each
 * built from that type and a snake_case name literal. The fields are created once, in declaration
 * order, when the class is first initialized. Every reader of a field such as
 * TimeFlowArticle.Quantity gets the same shared instance. The fields are not readonly, so an
 * assignment anywhere would replace that instance for all readers. No initializer reads another,
 * so reordering the fields changes nothing.
 */
namespace DorveRio.Objects
{
    public static class TimeFlowArticle
    {
		/// <summary>
		/// The name literal is passed as written, so renaming the C# field Id leaves "id"
		/// untouched, and editing the literal does not rename the field. The extra parentheses
		/// around each literal have no effect.
		/// </summary>
		public static Field.FieldPropertyInfo Id =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_article), ("id"));

		public static Field.FieldPropertyInfo Uid =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_article), ("uid"));

		public static Field.FieldPropertyInfo CompanyId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_article), ("company_id"));

		public static Field.FieldPropertyInfo StockId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_article), ("stock_id"));

		public static Field.FieldPropertyInfo ArticleId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_article), ("article_id"));

		public static Field.FieldPropertyInfo Quantity =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_article), ("quantity"));

		public static Field.FieldPropertyInfo IsStockTaking =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_article), ("is_stock_taking"));

		public static Field.FieldPropertyInfo RichTextId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_article), ("rich_text_id"));

		public static Field.FieldPropertyInfo ArticleUnitId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_article), ("article_unit_id"));

		public static Field.FieldPropertyInfo BuyPrice =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_article), ("buy_price"));

		public static Field.FieldPropertyInfo SalePrice =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_article), ("sale_price"));

		public static Field.FieldPropertyInfo PriceUnit =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_article), ("price_unit"));

		/// <summary>
		/// Each C# name is the PascalCase spelling of its literal, as article_ident_numbers becomes
		/// ArticleIdentNumbers; keep that pairing when adding a field.
		/// </summary>
		public static Field.FieldPropertyInfo ArticleIdentNumbers =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_article), ("article_ident_numbers"));

		public static Field.FieldPropertyInfo TimeFlowId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_article), ("time_flow_id"));

		public static Field.FieldPropertyInfo SrcPosRefId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_article), ("src_pos_ref_id"));

		public static Field.FieldPropertyInfo CreateDate =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_article), ("create_date"));

		public static Field.FieldPropertyInfo CreatorUserId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_article), ("creator_user_id"));

		public static Field.FieldPropertyInfo AppModifiedDate =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_article), ("app_modified_date"));

		public static Field.FieldPropertyInfo DeleteJournalId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_flow_article), ("delete_journal_id"));

	}
}
