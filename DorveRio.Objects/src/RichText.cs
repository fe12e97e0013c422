/*
 * Holds three column handles for the rich_text data type, each pairing
 * typeof(DorveRio.Do.rich_text) with a column name. plain_content is the only content column named
 * here.
 */
using DorveRio.Objects;
using DorveRio.Objects.Field;
using DorveRio.Do;

namespace DorveRio.Objects
{
		public static class RichText
		{	
			public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(DorveRio.Do.rich_text), "id");	
			public static FieldPropertyInfo PlainContent = new FieldPropertyInfo(typeof(DorveRio.Do.rich_text), "plain_content");	
			public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(DorveRio.Do.rich_text), "delete_journal_id");	
		}
}
