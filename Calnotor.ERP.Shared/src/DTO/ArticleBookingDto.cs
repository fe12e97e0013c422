/*
 * Booking header that ArticleBookingPosDto rows point to. It names its source by database, table
 * and StockDto, and carries booking_type, creator, creation date and company.
 */
using System;
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class ArticleBookingDto : CompanyDataTransferObject
    {
        public string src_ref_db;
        public string src_ref_table;
        public StockDto src_ref_id;
        public ArticleBookingType booking_type;
        public System.DateTime create_date;
        public AddressDto creator_address_id;
        public CompanyDto company_id { get; set; }
    }
}
