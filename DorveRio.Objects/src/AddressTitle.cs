/*
 * Holds the three FieldPropertyInfo names id, title and delete_journal_id for the type
 * address_title.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects {

	public static class AddressTitle {

		public static FieldPropertyInfo Id = new FieldPropertyInfo( typeof( address_title ), "id" );
		public static FieldPropertyInfo Title = new FieldPropertyInfo( typeof( address_title ), "title" );
		public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo( typeof( address_title ), "delete_journal_id" );

	}
}
