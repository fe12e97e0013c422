/*
 * One stocktake line for an article, stock place and stock position. expected_quantity is always
 * set, while stocktake_date and stocktake_quantity are nullable and may be empty.
 */
using System;
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class StocktakePosDto : CompanyDataTransferObject
    {
        public StocktakeDto stocktake_id;
        public ArticleDto article_id;
        public StockPlaceDto stock_place_id;
        public StockPosDto stock_pos_id;
        public decimal expected_quantity;
        public DateTime? stocktake_date;
        public decimal? stocktake_quantity;
        public CompanyDto company_id { get; set; }
    }
}
