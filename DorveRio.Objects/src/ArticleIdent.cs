/*
 * Holds one FieldPropertyInfo per name for the type article_ident, using the same construction and
 * naming rule as Article.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects {

	public static class ArticleIdent {

		public static FieldPropertyInfo Id = new FieldPropertyInfo( typeof( article_ident ), "id" );
		public static FieldPropertyInfo ArticleId = new FieldPropertyInfo( typeof( article_ident ), "article_id" );
		/// <summary>
		/// ident_number maps to IdentNumber; Article has a related name, ident_number_required,
		/// which is its own string and instance.
		/// </summary>
		public static FieldPropertyInfo IdentNumber = new FieldPropertyInfo( typeof( article_ident ), "ident_number" );
		public static FieldPropertyInfo Note = new FieldPropertyInfo( typeof( article_ident ), "note" );
		public static FieldPropertyInfo CreateDate = new FieldPropertyInfo( typeof( article_ident ), "create_date" );
		public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo( typeof( article_ident ), "creator_address_id" );
		public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo( typeof( article_ident ), "delete_journal_id" );

	}
}
