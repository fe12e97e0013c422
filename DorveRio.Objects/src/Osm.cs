/*
 * Builds FieldPropertyInfo column handles for the osm data type from typeof(DorveRio.Do.osm) and
 * each column's name string, and the static initializer creates them all together on first use of
 * the class. Number, OsmNumber and SheetNumber are three distinct columns, as are the four
 * signature handles, so the handle a caller chooses decides exactly which column string is passed
 * on.
 */
using DorveRio.Objects;
using DorveRio.Objects.Field;
using DorveRio.Do;

namespace DorveRio.Objects
{
		public static class Osm
		{	
			public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(DorveRio.Do.osm), "id");	
			public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(DorveRio.Do.osm), "uid");	
			public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(DorveRio.Do.osm), "company_id");	
			public static FieldPropertyInfo CIncidentId = new FieldPropertyInfo(typeof(DorveRio.Do.osm), "c_incident_id");	
			public static FieldPropertyInfo TimeFlowId = new FieldPropertyInfo(typeof(DorveRio.Do.osm), "time_flow_id");	
			public static FieldPropertyInfo Number = new FieldPropertyInfo(typeof(DorveRio.Do.osm), "number");	
			public static FieldPropertyInfo OsmNumber = new FieldPropertyInfo(typeof(DorveRio.Do.osm), "osm_number");	
			public static FieldPropertyInfo SheetNumber = new FieldPropertyInfo(typeof(DorveRio.Do.osm), "sheet_number");	
			public static FieldPropertyInfo ExecutionDate = new FieldPropertyInfo(typeof(DorveRio.Do.osm), "execution_date");	
			public static FieldPropertyInfo Note = new FieldPropertyInfo(typeof(DorveRio.Do.osm), "note");	
			/// <summary>
			/// SignatureCustomer and SignatureCustomerImage are separate columns, and neither
			/// handle is derived from the other.
			/// </summary>
			public static FieldPropertyInfo SignatureCustomer = new FieldPropertyInfo(typeof(DorveRio.Do.osm), "signature_customer");	
			public static FieldPropertyInfo SignatureCustomerImage = new FieldPropertyInfo(typeof(DorveRio.Do.osm), "signature_customer_image");	
			public static FieldPropertyInfo SignatureCustomerName = new FieldPropertyInfo(typeof(DorveRio.Do.osm), "signature_customer_name");	
			public static FieldPropertyInfo SignatureFailureReasonId = new FieldPropertyInfo(typeof(DorveRio.Do.osm), "signature_failure_reason_id");	
			/// <summary>
			/// From here on, the creation, modification and delete-journal handles repeat strings
			/// that several other classes in this namespace also use, but each one here is bound to
			/// the osm type and is not shared with them.
			/// </summary>
			public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(DorveRio.Do.osm), "create_date");	
			public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo(typeof(DorveRio.Do.osm), "creator_user_id");	
			public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo(typeof(DorveRio.Do.osm), "creator_address_id");	
			public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo(typeof(DorveRio.Do.osm), "app_modified_date");	
			public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(DorveRio.Do.osm), "delete_journal_id");	
		}
}
