/*
 * Builds display strings for boq_pos and osm_pos rows. The unit text comes from the linked
 * article's unit, or else from the position's own unit. The quantity is shown as formatted seconds
 * for time-based position types and as a plain number for all others.
 */
using Acr.UserDialogs;
using DorveRio.BaseObjects;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using Calnotor.ERP.Shared;

namespace DorveRio.Ui.Pages
{
    public static class BoqPosUnitText
    {
        /// <summary>
        /// The article's unit takes precedence over the position's own unit, and with neither set
        /// the result is an empty string. For example, an article without a unit on a position
        /// whose unit text is 'h' yields 'h'.
        /// </summary>
        public static string GetBoqPosArticleUnit(boq_pos boqPosObj)
        {
            string unitText = "";
            if (boqPosObj.article_id != null)
            {
                if (boqPosObj.article_id.article_unit_id != null)
                {
                    unitText = boqPosObj.article_id.article_unit_id.unit_text;
                }
                else if(boqPosObj.article_unit_id !=null)
                {
                    unitText = boqPosObj.article_unit_id.unit_text;
                }
            }
            else if (boqPosObj.article_unit_id != null)
            {
                unitText = boqPosObj.article_unit_id.unit_text;
            }
            return unitText;
        }

        public static string GetStringPosQuantity(osm_pos omsPosObj)
        {
            // The type is read from the linked boq_pos while the quantity is the osm_pos's own, so
            // boq_pos_id must be set.
            if (omsPosObj.boq_pos_id.pos_type == BoqPosType.ArticleTime || omsPosObj.boq_pos_id.pos_type == BoqPosType.TimeFlowActivity)
            {
                // The int cast truncates toward zero, so a quantity of 90.7 is formatted as 90
                // seconds.
                return Utils.FormatSeconds((int)omsPosObj.quantity);
            }
            else
            {
                return omsPosObj.quantity.ToString();
            }
        }

        public static string GetStringPosQuantity(boq_pos boqPosObj)
        {
            if (boqPosObj.pos_type == BoqPosType.ArticleTime || boqPosObj.pos_type == BoqPosType.TimeFlowActivity)
            {
                return Utils.FormatSeconds((int)boqPosObj.quantity);
            }
            else
            {
                return boqPosObj.quantity.ToString();
            }
        }
    }
}
