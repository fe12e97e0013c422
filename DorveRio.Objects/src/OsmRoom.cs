/*
 * Lists column handles for the osm_room data type, each a FieldPropertyInfo over
 * typeof(DorveRio.Do.osm_room) and a column name string, created by the static initializer when
 * the class is first used.
 */
using DorveRio.Objects;
using DorveRio.Objects.Field;
using DorveRio.Do;

namespace DorveRio.Objects
{
		public static class OsmRoom
		{	
			public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(DorveRio.Do.osm_room), "id");	
			public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(DorveRio.Do.osm_room), "uid");	
			public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(DorveRio.Do.osm_room), "company_id");	
			/// <summary>
			/// OrderNr here and OrderNr in RichTextTemplate are distinct descriptors over different
			/// types, although both use the string order_nr.
			/// </summary>
			public static FieldPropertyInfo OrderNr = new FieldPropertyInfo(typeof(DorveRio.Do.osm_room), "order_nr");	
			public static FieldPropertyInfo CIncidentId = new FieldPropertyInfo(typeof(DorveRio.Do.osm_room), "c_incident_id");	
			public static FieldPropertyInfo Name = new FieldPropertyInfo(typeof(DorveRio.Do.osm_room), "name");	
			/// <summary>
			/// NameTextColor names a column separate from Name, and each handle refers only to its
			/// own string.
			/// </summary>
			public static FieldPropertyInfo NameTextColor = new FieldPropertyInfo(typeof(DorveRio.Do.osm_room), "name_text_color");	
			public static FieldPropertyInfo Note = new FieldPropertyInfo(typeof(DorveRio.Do.osm_room), "note");	
			public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(DorveRio.Do.osm_room), "create_date");	
			public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo(typeof(DorveRio.Do.osm_room), "creator_user_id");	
			public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo(typeof(DorveRio.Do.osm_room), "creator_address_id");	
			public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo(typeof(DorveRio.Do.osm_room), "app_modified_date");	
			public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(DorveRio.Do.osm_room), "delete_journal_id");	
		}
}
