/*
 * Defines column handles for the file_ref data type, each a FieldPropertyInfo of
 * typeof(DorveRio.Do.file_ref) and a column name string, all created together by the static
 * initializer. FileId, RefDb, RefTable and RefId are four independent handles, and any combining
 * of them is left to calling code.
 */
using DorveRio.Objects;
using DorveRio.Objects.Field;
using DorveRio.Do;

namespace DorveRio.Objects
{
		public static class FileRef
		{	
			public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(DorveRio.Do.file_ref), "id");	
			public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(DorveRio.Do.file_ref), "uid");	
			public static FieldPropertyInfo FileId = new FieldPropertyInfo(typeof(DorveRio.Do.file_ref), "file_id");	
			public static FieldPropertyInfo RefDb = new FieldPropertyInfo(typeof(DorveRio.Do.file_ref), "ref_db");	
			public static FieldPropertyInfo RefTable = new FieldPropertyInfo(typeof(DorveRio.Do.file_ref), "ref_table");	
			public static FieldPropertyInfo RefId = new FieldPropertyInfo(typeof(DorveRio.Do.file_ref), "ref_id");	
			/// <summary>
			/// ExportType and ExportTypeHelper, like the other ...Helper pairs in these classes,
			/// are two distinct column strings with separate descriptors.
			/// </summary>
			public static FieldPropertyInfo ExportType = new FieldPropertyInfo(typeof(DorveRio.Do.file_ref), "export_type");	
			public static FieldPropertyInfo ExportTypeHelper = new FieldPropertyInfo(typeof(DorveRio.Do.file_ref), "export_type_helper");	
			public static FieldPropertyInfo LastChangeDatetime = new FieldPropertyInfo(typeof(DorveRio.Do.file_ref), "last_change_datetime");	
			/// <summary>
			/// The C# name FileIdFilename is shorter than its string, file_id_full_filename. The
			/// descriptor receives only the string, so a search for this column must use
			/// file_id_full_filename.
			/// </summary>
			public static FieldPropertyInfo FileIdFilename = new FieldPropertyInfo(typeof(DorveRio.Do.file_ref), "file_id_full_filename");	
			public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(DorveRio.Do.file_ref), "create_date");	
			public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo(typeof(DorveRio.Do.file_ref), "creator_user_id");	
			public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo(typeof(DorveRio.Do.file_ref), "creator_address_id");	
			public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo(typeof(DorveRio.Do.file_ref), "app_modified_date");	
			public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(DorveRio.Do.file_ref), "delete_journal_id");	
		}
}
