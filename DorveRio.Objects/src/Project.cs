/*
 * Exposes seven column handles for the project data type, each a FieldPropertyInfo pairing
 * typeof(DorveRio.Do.project) with a column name, all created together by the static initializer.
 */
using DorveRio.Objects;
using DorveRio.Objects.Field;
using DorveRio.Do;

namespace DorveRio.Objects
{
		public static class Project
		{	
			public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(DorveRio.Do.project), "id");	
			public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(DorveRio.Do.project), "company_id");	
			/// <summary>
			/// CustomerId and CompanyId are separate columns on project, named by distinct strings.
			/// </summary>
			public static FieldPropertyInfo CustomerId = new FieldPropertyInfo(typeof(DorveRio.Do.project), "customer_id");	
			public static FieldPropertyInfo Subject = new FieldPropertyInfo(typeof(DorveRio.Do.project), "subject");	
			public static FieldPropertyInfo Number = new FieldPropertyInfo(typeof(DorveRio.Do.project), "number");	
			public static FieldPropertyInfo Note = new FieldPropertyInfo(typeof(DorveRio.Do.project), "note");	
			public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(DorveRio.Do.project), "delete_journal_id");	
		}
}
