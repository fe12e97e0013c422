/*
 * Company text template entry with a template_type, a group flag, order_nr and a name; it points
 * to its rich text by the string rich_text_id.
 */
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class RichTextTemplateDto : CompanyDataTransferObject
    {
        public TextTemplateType template_type;
        public bool is_group;
        public short order_nr;
        public string name;
        public string rich_text_id;
        public DeleteJournalDto delete_journal_id;
        public CompanyDto company_id { get; set; }
    }
}
