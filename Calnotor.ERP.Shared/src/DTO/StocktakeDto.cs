/*
 * Stocktake of one StockDto over start_date to end_date, with closing and creating addresses.
 * closed_date is nullable, unlike the two range dates.
 */
using System;
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class StocktakeDto : CompanyDataTransferObject
    {
        public StockDto stock_id;
        public string note;
        public DateTime start_date;
        public DateTime end_date;
        public DateTime? closed_date;
        public AddressDto closed_address_id;
        public AddressDto creator_address_id;
        public CompanyDto company_id { get; set; }
    }
}
