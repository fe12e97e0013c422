/*
 * Holds one FieldPropertyInfo per name for the type article_booking, each built from
 * typeof(article_booking) and its string. The names form groups: a closed state with its helper,
 * date and address id; a booking type with its helper; a source reference of three parts; and
 * numbering and audit names. No field reads another.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects {

	public static class ArticleBooking {

		public static FieldPropertyInfo Id = new FieldPropertyInfo( typeof( article_booking ), "id" );
		public static FieldPropertyInfo Uid = new FieldPropertyInfo( typeof( article_booking ), "uid" );
		public static FieldPropertyInfo CompanyId = new FieldPropertyInfo( typeof( article_booking ), "company_id" );
		public static FieldPropertyInfo ClosedState = new FieldPropertyInfo( typeof( article_booking ), "closed_state" );
		public static FieldPropertyInfo ClosedStateHelper = new FieldPropertyInfo( typeof( article_booking ), "closed_state_helper" );
		public static FieldPropertyInfo ClosedDate = new FieldPropertyInfo( typeof( article_booking ), "closed_date" );
		public static FieldPropertyInfo ClosedAddressId = new FieldPropertyInfo( typeof( article_booking ), "closed_address_id" );
		public static FieldPropertyInfo BookingType = new FieldPropertyInfo( typeof( article_booking ), "booking_type" );
		public static FieldPropertyInfo BookingTypeHelper = new FieldPropertyInfo( typeof( article_booking ), "booking_type_helper" );
		/// <summary>
		/// src_ref_db, src_ref_table and src_ref_id are three separate instances with the same
		/// prefix. AddressRel uses the parent_ref form of this set.
		/// </summary>
		public static FieldPropertyInfo SrcRefDb = new FieldPropertyInfo( typeof( article_booking ), "src_ref_db" );
		public static FieldPropertyInfo SrcRefTable = new FieldPropertyInfo( typeof( article_booking ), "src_ref_table" );
		public static FieldPropertyInfo SrcRefId = new FieldPropertyInfo( typeof( article_booking ), "src_ref_id" );
		public static FieldPropertyInfo ParentId = new FieldPropertyInfo( typeof( article_booking ), "parent_id" );
		/// <summary>
		/// number_date and number are separate instances, and nothing here ties one to the other.
		/// </summary>
		public static FieldPropertyInfo NumberDate = new FieldPropertyInfo( typeof( article_booking ), "number_date" );
		public static FieldPropertyInfo Number = new FieldPropertyInfo( typeof( article_booking ), "number" );
		public static FieldPropertyInfo CreateDate = new FieldPropertyInfo( typeof( article_booking ), "create_date" );
		public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo( typeof( article_booking ), "creator_user_id" );
		public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo( typeof( article_booking ), "creator_address_id" );
		public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo( typeof( article_booking ), "app_modified_date" );
		/// <summary>
		/// Like every class here, this one ends with delete_journal_id, paired with
		/// typeof(article_booking).
		/// </summary>
		public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo( typeof( article_booking ), "delete_journal_id" );

	}
}
