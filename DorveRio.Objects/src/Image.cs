/*
 * Lists six column handles for the image data type, each pairing typeof(DorveRio.Do.image) with a
 * column name. This class declares no handle for an id column.
 */
using DorveRio.Objects;
using DorveRio.Objects.Field;
using DorveRio.Do;

namespace DorveRio.Objects
{
		public static class Image
		{	
			public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(DorveRio.Do.image), "company_id");	
			public static FieldPropertyInfo CIncidentId = new FieldPropertyInfo(typeof(DorveRio.Do.image), "c_incident_id");	
			public static FieldPropertyInfo Name = new FieldPropertyInfo(typeof(DorveRio.Do.image), "name");	
			/// <summary>
			/// Imagedata keeps the single-word spelling of its string, with a lowercase d.
			/// </summary>
			public static FieldPropertyInfo Imagedata = new FieldPropertyInfo(typeof(DorveRio.Do.image), "imagedata");	
			public static FieldPropertyInfo Description = new FieldPropertyInfo(typeof(DorveRio.Do.image), "description");	
			public static FieldPropertyInfo Datetime = new FieldPropertyInfo(typeof(DorveRio.Do.image), "datetime");	
		}
}
