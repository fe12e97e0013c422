using DorveRio.Do;
using Calnotor.ERP.Shared;

namespace DorveRio.Ui.Pages
{
    public partial class FreeArticlePage<T>
    {
        /// <summary>
        /// Builds a new, unsaved row of the page's type from the form. A scanned article gives
        /// the row its article, text, unit, price and price unit; otherwise they come from the
        /// fields. The entered price is the sale price of a time-flow article and the buy price
        /// of an order position.
        /// </summary>
        private T GetObjectValue()
        {
            var articleObj = m_ArticleObject;
            string text = articleObj != null ? articleObj.rich_text_id1 : m_Description.GetEditorText();
            article_unit unit = articleObj != null ? articleObj.article_unit_id : m_Unit.GetSelectedObject();
            int priceUnit = articleObj != null ? articleObj.price_unit : m_PriceUnit.GetIntValue();
            double quantity = m_Quantity.GetDoubleValue();

            if (typeof(T) == typeof(s_order_pos))
            {
                return new s_order_pos
                {
                    article_id = articleObj,
                    quantity = quantity,
                    short_rich_text_id = text,
                    article_unit_id = unit,
                    price_unit = priceUnit,
                    buy_price = articleObj != null ? articleObj.buy_price : m_Price.GetDoubleValue(),
                    pos_type = articleObj != null ? BoqPosType.sorder : BoqPosType.freesorder
                } as T;
            }

            return new time_flow_article
            {
                article_id = articleObj,
                quantity = quantity,
                rich_text_id = text,
                article_unit_id = unit,
                price_unit = priceUnit,
                sale_price = articleObj != null ? articleObj.sale_price : m_Price.GetDoubleValue()
            } as T;
        }
    }
}
