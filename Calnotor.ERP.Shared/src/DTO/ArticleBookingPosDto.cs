/*
 * One line of an ArticleBookingDto: a quantity of an ArticleDto. It links a source StockPosDto and
 * a destination CIncidentDto, each also named by database and table strings, plus image bytes and
 * ident numbers as text.
 */
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class ArticleBookingPosDto : CompanyDataTransferObject
    {
        public ArticleBookingDto article_booking_id;
        public string src_pos_ref_db;
        public string src_pos_ref_table;
        public StockPosDto src_pos_ref_id;
        public string dest_ref_db;
        public string dest_ref_table;
        public CIncidentDto dest_ref_id;
        public ArticleDto article_id;
        public decimal quantity;
        public byte[] image_data;
        public string article_ident_numbers;
        public CompanyDto company_id { get; set; }
    }
}
