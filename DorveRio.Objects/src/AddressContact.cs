using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects {

	public static class AddressContact {

		/// <summary>
		/// Holds one FieldPropertyInfo per name for the type address_contact, using the same
		/// construction and naming rule as Address. Several names, such as id, uid, note and
		/// create_date, repeat Address's strings, but each is paired with typeof(address_contact).
		/// </summary>
		public static FieldPropertyInfo Id = new FieldPropertyInfo( typeof( address_contact ), "id" );
		public static FieldPropertyInfo Uid = new FieldPropertyInfo( typeof( address_contact ), "uid" );
		/// <summary>
		/// address_id is only a name string here; nothing in this class links it to the Address
		/// fields.
		/// </summary>
		public static FieldPropertyInfo AddressId = new FieldPropertyInfo( typeof( address_contact ), "address_id" );
		public static FieldPropertyInfo Data = new FieldPropertyInfo( typeof( address_contact ), "data" );
		public static FieldPropertyInfo Type = new FieldPropertyInfo( typeof( address_contact ), "type" );
		public static FieldPropertyInfo TypeHelper = new FieldPropertyInfo( typeof( address_contact ), "type_helper" );
		public static FieldPropertyInfo Note = new FieldPropertyInfo( typeof( address_contact ), "note" );
		public static FieldPropertyInfo CreateDate = new FieldPropertyInfo( typeof( address_contact ), "create_date" );
		public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo( typeof( address_contact ), "creator_user_id" );
		public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo( typeof( address_contact ), "app_modified_date" );
		public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo( typeof( address_contact ), "delete_journal_id" );

	}
}
