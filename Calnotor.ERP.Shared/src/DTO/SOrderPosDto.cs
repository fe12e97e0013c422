/*
 * One line of an SOrderDto: a quantity of an ArticleDto in an ArticleUnitDto, with list_buy_price,
 * price_unit and a short rich text id.
 */
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class SOrderPosDto : PublicDataTransferObject
    {
        public SOrderDto s_order_id;
        public decimal quantity;
        public ArticleUnitDto article_unit_id;
        public string short_rich_text_id;
        public int price_unit;
        public decimal list_buy_price;
        public ArticleDto article_id;
    }
}
