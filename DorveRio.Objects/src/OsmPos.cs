/*
 * Defines column handles for the osm_pos data type, each a FieldPropertyInfo built from
 * typeof(DorveRio.Do.osm_pos) and a column name string. OsmId, OsmRoomId and BoqPosId have names
 * that echo other handle classes, but they are bound to osm_pos, so Osm.Id and OsmPos.OsmId are
 * different descriptors over different types.
 */
using DorveRio.Objects;
using DorveRio.Objects.Field;
using DorveRio.Do;

namespace DorveRio.Objects
{
		public static class OsmPos
		{	
			public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(DorveRio.Do.osm_pos), "id");	
			public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(DorveRio.Do.osm_pos), "uid");	
			public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(DorveRio.Do.osm_pos), "company_id");	
			public static FieldPropertyInfo OsmId = new FieldPropertyInfo(typeof(DorveRio.Do.osm_pos), "osm_id");	
			public static FieldPropertyInfo TimeFlowId = new FieldPropertyInfo(typeof(DorveRio.Do.osm_pos), "time_flow_id");	
			public static FieldPropertyInfo OsmRoomId = new FieldPropertyInfo(typeof(DorveRio.Do.osm_pos), "osm_room_id");	
			public static FieldPropertyInfo BoqPosId = new FieldPropertyInfo(typeof(DorveRio.Do.osm_pos), "boq_pos_id");	
			/// <summary>
			/// Quantity and CalculationFormula are separate columns, and this class computes no
			/// quantity from the formula.
			/// </summary>
			public static FieldPropertyInfo Quantity = new FieldPropertyInfo(typeof(DorveRio.Do.osm_pos), "quantity");	
			public static FieldPropertyInfo CalculationFormula = new FieldPropertyInfo(typeof(DorveRio.Do.osm_pos), "calculation_formula");	
			public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(DorveRio.Do.osm_pos), "create_date");	
			public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo(typeof(DorveRio.Do.osm_pos), "creator_user_id");	
			public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo(typeof(DorveRio.Do.osm_pos), "creator_address_id");	
			public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo(typeof(DorveRio.Do.osm_pos), "app_modified_date");	
			/// <summary>
			/// Like every field in these classes, this one is mutable static state: reassigning it
			/// affects all code that reads OsmPos.DeleteJournalId afterwards.
			/// </summary>
			public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(DorveRio.Do.osm_pos), "delete_journal_id");	
		}
}
