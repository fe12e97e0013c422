/*
 * Holds FieldPropertyInfo column handles for the @file data type, each built by the static
 * initializer from the type and the column's name string. The @ prefix lets the lowercase file
 * type be written as an identifier, because file is a contextual keyword in recent C#. Inside the
 * DorveRio.Objects namespace the name File binds to this class, so code there that needs
 * System.IO.File must qualify it.
 */
using System;
using DorveRio.Objects;
using DorveRio.Objects.Field;
using DorveRio.Do;

namespace DorveRio.Objects
{
		public static class File
		{	
			public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(DorveRio.Do.@file), "id");	
			public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(DorveRio.Do.@file), "uid");	
			public static FieldPropertyInfo Type = new FieldPropertyInfo(typeof(DorveRio.Do.@file), "type");	
			public static FieldPropertyInfo TypeHelper = new FieldPropertyInfo(typeof(DorveRio.Do.@file), "type_helper");	
			public static FieldPropertyInfo Name = new FieldPropertyInfo(typeof(DorveRio.Do.@file), "name");	
			public static FieldPropertyInfo Size = new FieldPropertyInfo(typeof(DorveRio.Do.@file), "size");	
			public static FieldPropertyInfo Filename = new FieldPropertyInfo(typeof(DorveRio.Do.@file), "filename");	
			/// <summary>
			/// LastWriteTime, CreateDate and AppModifiedDate name three separate columns, and
			/// nothing here ties one to another.
			/// </summary>
			public static FieldPropertyInfo LastWriteTime = new FieldPropertyInfo(typeof(DorveRio.Do.@file), "last_write_time");	
			public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(DorveRio.Do.@file), "create_date");	
			public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo(typeof(DorveRio.Do.@file), "creator_user_id");	
			public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo(typeof(DorveRio.Do.@file), "creator_address_id");	
			public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo(typeof(DorveRio.Do.@file), "app_modified_date");	
			public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(DorveRio.Do.@file), "delete_journal_id");	
		}
}
