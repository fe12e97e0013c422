/*
 * Holds one FieldPropertyInfo per name for the type address_rel, each built from
 * typeof(address_rel) and its string and created once when the class is first used. The names come
 * in groups: a parent reference made of three parts, a sub address id, and a rel type with two
 * helper names.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects {

	public static class AddressRel {

		public static FieldPropertyInfo Id = new FieldPropertyInfo( typeof( address_rel ), "id" );
		public static FieldPropertyInfo Uid = new FieldPropertyInfo( typeof( address_rel ), "uid" );
		/// <summary>
		/// parent_ref_db, parent_ref_table and parent_ref_id form a set of three separate
		/// instances. A caller wanting all three must use each field by itself.
		/// </summary>
		public static FieldPropertyInfo ParentRefDb = new FieldPropertyInfo( typeof( address_rel ), "parent_ref_db" );
		public static FieldPropertyInfo ParentRefTable = new FieldPropertyInfo( typeof( address_rel ), "parent_ref_table" );
		public static FieldPropertyInfo ParentRefId = new FieldPropertyInfo( typeof( address_rel ), "parent_ref_id" );
		public static FieldPropertyInfo SubAddressId = new FieldPropertyInfo( typeof( address_rel ), "sub_address_id" );
		public static FieldPropertyInfo RelType = new FieldPropertyInfo( typeof( address_rel ), "rel_type" );
		public static FieldPropertyInfo RelTypeHelper = new FieldPropertyInfo( typeof( address_rel ), "rel_type_helper" );
		/// <summary>
		/// rel_type_helper_name has four parts and gives RelTypeHelperName; it is its own instance,
		/// separate from RelTypeHelper above.
		/// </summary>
		public static FieldPropertyInfo RelTypeHelperName = new FieldPropertyInfo( typeof( address_rel ), "rel_type_helper_name" );
		public static FieldPropertyInfo IsPrimary = new FieldPropertyInfo( typeof( address_rel ), "is_primary" );
		public static FieldPropertyInfo CreateDate = new FieldPropertyInfo( typeof( address_rel ), "create_date" );
		public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo( typeof( address_rel ), "creator_user_id" );
		public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo( typeof( address_rel ), "app_modified_date" );
		public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo( typeof( address_rel ), "delete_journal_id" );

	}
}
