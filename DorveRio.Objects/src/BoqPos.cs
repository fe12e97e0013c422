
/*
 * Declares one public static FieldPropertyInfo per boq_pos column, each built from
 * typeof(DorveRio.Do.boq_pos) and a snake_case column string, so a caller can refer to a column
 * through a field. The initializers run once, before the first use of any field of BoqPos, and
 * every caller then shares the same instances. None of the fields is readonly, so assigning a new
 * value to one from anywhere changes what all later readers get. Adding a column means adding a
 * field with the same typeof argument and the exact column string.
 */
namespace DorveRio.Objects
{
    /// <summary>
    /// Column descriptors for the boq_pos record type, one static field per column name. Fields are
    /// initialised in declaration order, but none depends on another, so the order can change
    /// freely.
    /// </summary>
    public static class BoqPos
    {
        /// <summary>
        /// The "id" string also appears in Boq, ArticleUnit and the other classes; only
        /// typeof(DorveRio.Do.boq_pos) ties this copy to boq_pos.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo Id = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "id");
        public static DorveRio.Objects.Field.FieldPropertyInfo Uid = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "uid");
        public static DorveRio.Objects.Field.FieldPropertyInfo CompanyId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "company_id");
        /// <summary>
        /// ParentBoqPosId and BaseBoqPosId name two distinct columns of the same record type; a
        /// query that needs one cannot use the other's descriptor.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo ParentBoqPosId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "parent_boq_pos_id");
        /// <summary>
        /// This is the boq_id column of boq_pos, not the id column behind Boq.Id; the two
        /// descriptors carry different record types and different strings.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo BoqId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "boq_id");
        /// <summary>
        /// OrderNr (order_nr) and PosNumber (pos_number) are separate columns, so swapping the two
        /// descriptors points a query at the other column.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo OrderNr = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "order_nr");
        public static DorveRio.Objects.Field.FieldPropertyInfo PosNumber = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "pos_number");
        /// <summary>
        /// PosType, PosTypeName, PosTypeFontColor and PosTypeImage all begin with pos_type, but
        /// each string names a different column.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo PosType = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "pos_type");
        /// <summary>
        /// Several columns come in pairs with a "_helper" suffix (pos_type/pos_type_helper,
        /// pos_kind/pos_kind_helper, closed_state/closed_state_helper); each pair member is its own
        /// column and needs its own descriptor.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo PosTypeHelper = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "pos_type_helper");
        public static DorveRio.Objects.Field.FieldPropertyInfo PosKind = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "pos_kind");
        public static DorveRio.Objects.Field.FieldPropertyInfo PosKindHelper = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "pos_kind_helper");
        /// <summary>
        /// PosKindVisible ends in _visible rather than _helper, so it is not one of the helper
        /// pairs.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo PosKindVisible = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "pos_kind_visible");
        public static DorveRio.Objects.Field.FieldPropertyInfo PosTypeFontColor = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "pos_type_font_color");
        public static DorveRio.Objects.Field.FieldPropertyInfo PosTypeImage = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "pos_type_image");
        public static DorveRio.Objects.Field.FieldPropertyInfo PosKindImage = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "pos_kind_image");
        public static DorveRio.Objects.Field.FieldPropertyInfo PosNumberTypeImage = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "pos_number_type_image");
        public static DorveRio.Objects.Field.FieldPropertyInfo PosTypeName = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "pos_type_name");
        public static DorveRio.Objects.Field.FieldPropertyInfo ClosedState = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "closed_state");
        public static DorveRio.Objects.Field.FieldPropertyInfo ClosedStateHelper = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "closed_state_helper");
        /// <summary>
        /// IsSubPos, ParentBoqPosId and BaseBoqPosId are three separate columns; nothing in this
        /// class keeps their values consistent with one another.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo IsSubPos = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "is_sub_pos");
        public static DorveRio.Objects.Field.FieldPropertyInfo BaseBoqPosId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "base_boq_pos_id");
        /// <summary>
        /// The source and commission reference columns are split into a db part and a table part,
        /// so filtering on a reference may need both descriptors of a pair.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo SrcPosRefDb = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "src_pos_ref_db");
        public static DorveRio.Objects.Field.FieldPropertyInfo SrcPosRefTable = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "src_pos_ref_table");
        /// <summary>
        /// The commission pair uses the commission_ prefix while the source pair above uses
        /// src_pos_, so the two pairs share no column.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo CommissionRefDb = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "commission_ref_db");
        public static DorveRio.Objects.Field.FieldPropertyInfo CommissionRefTable = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "commission_ref_table");
        public static DorveRio.Objects.Field.FieldPropertyInfo ArticleId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "article_id");
        public static DorveRio.Objects.Field.FieldPropertyInfo Quantity = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "quantity");
        /// <summary>
        /// ArticleUnitId is bound to boq_pos with "article_unit_id", while ArticleUnit.Id is bound
        /// to article_unit with "id"; a join between them needs both.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo ArticleUnitId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "article_unit_id");
        /// <summary>
        /// ShortRichTextId and LongRichTextId differ only in the short_ and long_ prefix of their
        /// strings.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo ShortRichTextId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "short_rich_text_id");
        public static DorveRio.Objects.Field.FieldPropertyInfo LongRichTextId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "long_rich_text_id");
        public static DorveRio.Objects.Field.FieldPropertyInfo Note = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "note");
        public static DorveRio.Objects.Field.FieldPropertyInfo ExternalPosNumber = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "external_pos_number");
        /// <summary>
        /// PosNumber, ExternalPosNumber and JoinedPosNumber map to three different columns;
        /// choosing the wrong one changes the query's result without any error.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo JoinedPosNumber = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "joined_pos_number");
        /// <summary>
        /// Likewise, ArticleWorkTagId belongs to boq_pos, and the matching "id" descriptor is
        /// ArticleWorkTag.Id, bound to article_work_tag.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo ArticleWorkTagId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "article_work_tag_id");
        public static DorveRio.Objects.Field.FieldPropertyInfo AssignmentOk = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "assignment_ok");
        /// <summary>
        /// CreateDate through DeleteJournalId use the same four column strings, in the same order,
        /// as the last four fields of Boq, but are bound here to boq_pos.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo CreateDate = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "create_date");
        public static DorveRio.Objects.Field.FieldPropertyInfo CreatorUserId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "creator_user_id");
        public static DorveRio.Objects.Field.FieldPropertyInfo AppModifiedDate = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "app_modified_date");
        public static DorveRio.Objects.Field.FieldPropertyInfo DeleteJournalId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.boq_pos), "delete_journal_id");

    }
}
