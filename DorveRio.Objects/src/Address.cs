/*
 * Holds one shared FieldPropertyInfo per name for the type address, each built from
 * typeof(address) and a lowercase, underscore-separated string, so callers can pass Address.City
 * or Address.Zipcode wherever a FieldPropertyInfo for that name is wanted. The class has no
 * methods, and no field reads or combines another. Since there is no static constructor, the
 * runtime may run these initializers at any point before the first field access, always in
 * declaration order. From then on, each field holds that one instance for every caller.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects {

	/// <summary>
	/// Declared static, so it can never be instantiated; every member is a public static field
	/// reached through the class name.
	/// </summary>
	public static class Address {

		/// <summary>
		/// Each field name is the string with its underscore-separated parts capitalised and
		/// joined: id gives Id, full_name gives FullName, and single words such as searchkey or
		/// pobox stay one word, Searchkey and Pobox.
		/// </summary>
		public static FieldPropertyInfo Id = new FieldPropertyInfo( typeof( address ), "id" );
		public static FieldPropertyInfo Uid = new FieldPropertyInfo( typeof( address ), "uid" );
		public static FieldPropertyInfo Searchkey = new FieldPropertyInfo( typeof( address ), "searchkey" );
		public static FieldPropertyInfo Title = new FieldPropertyInfo( typeof( address ), "title" );
		public static FieldPropertyInfo Forename = new FieldPropertyInfo( typeof( address ), "forename" );
		public static FieldPropertyInfo Name = new FieldPropertyInfo( typeof( address ), "name" );
		/// <summary>
		/// A trailing digit stays joined to its word with no underscore, so name2 maps to Name2,
		/// and name3 below maps the same way.
		/// </summary>
		public static FieldPropertyInfo Name2 = new FieldPropertyInfo( typeof( address ), "name2" );
		public static FieldPropertyInfo Name3 = new FieldPropertyInfo( typeof( address ), "name3" );
		public static FieldPropertyInfo FullName = new FieldPropertyInfo( typeof( address ), "full_name" );
		public static FieldPropertyInfo PlaneName = new FieldPropertyInfo( typeof( address ), "plane_name" );
		public static FieldPropertyInfo Street = new FieldPropertyInfo( typeof( address ), "street" );
		public static FieldPropertyInfo Zipcode = new FieldPropertyInfo( typeof( address ), "zipcode" );
		public static FieldPropertyInfo City = new FieldPropertyInfo( typeof( address ), "city" );
		public static FieldPropertyInfo Country = new FieldPropertyInfo( typeof( address ), "country" );
		/// <summary>
		/// country_helper gets its own instance, separate from Country; the two share only the type
		/// argument.
		/// </summary>
		public static FieldPropertyInfo CountryHelper = new FieldPropertyInfo( typeof( address ), "country_helper" );
		public static FieldPropertyInfo Type = new FieldPropertyInfo( typeof( address ), "type" );
		public static FieldPropertyInfo TypeHelper = new FieldPropertyInfo( typeof( address ), "type_helper" );
		public static FieldPropertyInfo FullCity = new FieldPropertyInfo( typeof( address ), "full_city" );
		public static FieldPropertyInfo Pobox = new FieldPropertyInfo( typeof( address ), "pobox" );
		public static FieldPropertyInfo PoboxZipcode = new FieldPropertyInfo( typeof( address ), "pobox_zipcode" );
		public static FieldPropertyInfo LetterSalutation = new FieldPropertyInfo( typeof( address ), "letter_salutation" );
		public static FieldPropertyInfo Note = new FieldPropertyInfo( typeof( address ), "note" );
		public static FieldPropertyInfo Vatid = new FieldPropertyInfo( typeof( address ), "vatid" );
		public static FieldPropertyInfo Branche = new FieldPropertyInfo( typeof( address ), "branche" );
		/// <summary>
		/// With four parts, phone_address_contact_id maps to PhoneAddressContactId, and the mobile
		/// and email fields below follow the same pattern.
		/// </summary>
		public static FieldPropertyInfo PhoneAddressContactId = new FieldPropertyInfo( typeof( address ), "phone_address_contact_id" );
		public static FieldPropertyInfo MobileAddressContactId = new FieldPropertyInfo( typeof( address ), "mobile_address_contact_id" );
		public static FieldPropertyInfo EmailAddressContactId = new FieldPropertyInfo( typeof( address ), "email_address_contact_id" );
		public static FieldPropertyInfo CreateDate = new FieldPropertyInfo( typeof( address ), "create_date" );
		public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo( typeof( address ), "creator_user_id" );
		public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo( typeof( address ), "creator_address_id" );
		public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo( typeof( address ), "app_modified_date" );
		public static FieldPropertyInfo AddressContactList = new FieldPropertyInfo( typeof( address ), "address_contact_list" );
		/// <summary>
		/// delete_journal_id also appears in every other class here, each time paired with that
		/// class's own type. Address.DeleteJournalId and AddressContact.DeleteJournalId are
		/// therefore distinct instances.
		/// </summary>
		public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo( typeof( address ), "delete_journal_id" );

	}
}
