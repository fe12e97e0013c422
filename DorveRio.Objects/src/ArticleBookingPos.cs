/*
 * Holds one FieldPropertyInfo per name for the type article_booking_pos, each built from
 * typeof(article_booking_pos) and its string. The names include article_booking_id, which matches
 * the type of the ArticleBooking class, plus a source position reference and a destination
 * reference of three parts each.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects {

	public static class ArticleBookingPos {

		public static FieldPropertyInfo Id = new FieldPropertyInfo( typeof( article_booking_pos ), "id" );
		public static FieldPropertyInfo Uid = new FieldPropertyInfo( typeof( article_booking_pos ), "uid" );
		public static FieldPropertyInfo CompanyId = new FieldPropertyInfo( typeof( article_booking_pos ), "company_id" );
		public static FieldPropertyInfo ArticleBookingId = new FieldPropertyInfo( typeof( article_booking_pos ), "article_booking_id" );
		/// <summary>
		/// src_pos_ref_db, src_pos_ref_table and src_pos_ref_id carry an extra pos part, so they
		/// differ from ArticleBooking's src_ref names.
		/// </summary>
		public static FieldPropertyInfo SrcPosRefDb = new FieldPropertyInfo( typeof( article_booking_pos ), "src_pos_ref_db" );
		public static FieldPropertyInfo SrcPosRefTable = new FieldPropertyInfo( typeof( article_booking_pos ), "src_pos_ref_table" );
		public static FieldPropertyInfo SrcPosRefId = new FieldPropertyInfo( typeof( article_booking_pos ), "src_pos_ref_id" );
		/// <summary>
		/// The dest_ref set has the same three parts, db, table and id, as the src_pos_ref set
		/// above. Each part is a separate instance.
		/// </summary>
		public static FieldPropertyInfo DestRefDb = new FieldPropertyInfo( typeof( article_booking_pos ), "dest_ref_db" );
		public static FieldPropertyInfo DestRefTable = new FieldPropertyInfo( typeof( article_booking_pos ), "dest_ref_table" );
		public static FieldPropertyInfo DestRefId = new FieldPropertyInfo( typeof( article_booking_pos ), "dest_ref_id" );
		public static FieldPropertyInfo ArticleId = new FieldPropertyInfo( typeof( article_booking_pos ), "article_id" );
		public static FieldPropertyInfo Quantity = new FieldPropertyInfo( typeof( article_booking_pos ), "quantity" );
		public static FieldPropertyInfo ImageData = new FieldPropertyInfo( typeof( article_booking_pos ), "image_data" );
		public static FieldPropertyInfo IsScanned = new FieldPropertyInfo( typeof( article_booking_pos ), "is_scanned" );
		/// <summary>
		/// remaining_quantity is a separate name from quantity, and no code here derives one from
		/// the other.
		/// </summary>
		public static FieldPropertyInfo RemainingQuantity = new FieldPropertyInfo( typeof( article_booking_pos ), "remaining_quantity" );
		public static FieldPropertyInfo ArticleIdentNumbers = new FieldPropertyInfo( typeof( article_booking_pos ), "article_ident_numbers" );
		public static FieldPropertyInfo CreateDate = new FieldPropertyInfo( typeof( article_booking_pos ), "create_date" );
		public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo( typeof( article_booking_pos ), "creator_user_id" );
		public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo( typeof( article_booking_pos ), "app_modified_date" );
		public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo( typeof( article_booking_pos ), "delete_journal_id" );

	}
}
