using Realms;
using DorveRio.BaseObjects.Base;
using Calnotor.TableObjects;
using Calnotor.ERP.Shared;

namespace DorveRio.Do
{
    [Realms.Preserve(AllMembers = true)]
    public class rich_text_template : RealmObject, ICompanyTable, ITableWithID
    {
        /// <summary>
        /// Runtime-only; Realm does not store this property.
        /// </summary>
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        public company company_id { get; set; }
        [Indexed]
        public long id { get; set; }
        public rich_text_template parent_template_id { get; set; }
        /// <summary>
        /// Not persisted; template_type_helper stores the enum's name instead. Assigning null
        /// stores an empty string, because ToString on an empty nullable returns one; it reads back
        /// as null.
        /// </summary>
        [Ignored]
        public TextTemplateType? template_type { get { return string.IsNullOrEmpty(template_type_helper) ? (TextTemplateType?)null : Calnotor.Common.Types.EnumParseName<TextTemplateType>(template_type_helper, false); } set { template_type_helper = value.ToString(); } }
        public string template_type_helper { get; set; }
        public bool is_group { get; set; }
        public short order_nr { get; set; }
        [Indexed]
        public string name { get; set; }
        [Indexed]
        public string rich_text_id { get; set; }
        public delete_journal delete_journal_id { get; set; }
    }
}
