/*
 * Defines column handles for the rich_text_template data type from
 * typeof(DorveRio.Do.rich_text_template) and column name strings. CompanyId is declared before Id
 * here, which only changes the order in which the static initializer creates them.
 */
using DorveRio.Objects;
using DorveRio.Objects.Field;
using DorveRio.Do;

namespace DorveRio.Objects
{
		public static class RichTextTemplate
		{	
			public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(DorveRio.Do.rich_text_template), "company_id");	
			public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(DorveRio.Do.rich_text_template), "id");	
			public static FieldPropertyInfo ParentTemplateId = new FieldPropertyInfo(typeof(DorveRio.Do.rich_text_template), "parent_template_id");	
			public static FieldPropertyInfo TemplateType = new FieldPropertyInfo(typeof(DorveRio.Do.rich_text_template), "template_type");	
			public static FieldPropertyInfo TemplateTypeHelper = new FieldPropertyInfo(typeof(DorveRio.Do.rich_text_template), "template_type_helper");	
			/// <summary>
			/// IsGroup and TemplateType are separate columns, and nothing here checks one against
			/// the other.
			/// </summary>
			public static FieldPropertyInfo IsGroup = new FieldPropertyInfo(typeof(DorveRio.Do.rich_text_template), "is_group");	
			public static FieldPropertyInfo OrderNr = new FieldPropertyInfo(typeof(DorveRio.Do.rich_text_template), "order_nr");	
			public static FieldPropertyInfo Name = new FieldPropertyInfo(typeof(DorveRio.Do.rich_text_template), "name");	
			/// <summary>
			/// RichTextId is bound to rich_text_template, so it is a different descriptor from the
			/// RichText class's Id, which is bound to rich_text.
			/// </summary>
			public static FieldPropertyInfo RichTextId = new FieldPropertyInfo(typeof(DorveRio.Do.rich_text_template), "rich_text_id");	
			public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(DorveRio.Do.rich_text_template), "delete_journal_id");	
		}
}
