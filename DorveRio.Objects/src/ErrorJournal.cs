/*
 * Exposes three column handles for the error_journal type, each a FieldPropertyInfo that pairs
 * typeof(DorveRio.Do.error_journal) with a column name string.
 */
using DorveRio.Objects;
using DorveRio.Objects.Field;
using DorveRio.Do;

namespace DorveRio.Objects
{
		public static class ErrorJournal
		{	
			public static FieldPropertyInfo CurrentUser = new FieldPropertyInfo(typeof(DorveRio.Do.error_journal), "current_user");	
			public static FieldPropertyInfo CurrentDatetime = new FieldPropertyInfo(typeof(DorveRio.Do.error_journal), "current_datetime");	
			public static FieldPropertyInfo Description = new FieldPropertyInfo(typeof(DorveRio.Do.error_journal), "description");	
		}
}
