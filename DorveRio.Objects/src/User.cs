/*
 * Holds Field.FieldPropertyInfo descriptors for six columns of DorveRio.Do.user, each created once
 * from that type and a name literal. The literal savepin is one word, so its field is Savepin
 * rather than SavePin, and a lookup by C# name must use that spelling.
 */
namespace DorveRio.Objects
{
    public static class User
    {
		public static Field.FieldPropertyInfo Id =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.user), ("id"));

		public static Field.FieldPropertyInfo AddressId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.user), ("address_id"));

		public static Field.FieldPropertyInfo Username =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.user), ("username"));

		public static Field.FieldPropertyInfo Pin =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.user), ("pin"));

		public static Field.FieldPropertyInfo Savepin =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.user), ("savepin"));

		public static Field.FieldPropertyInfo DeleteJournalId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.user), ("delete_journal_id"));

	}
}
