/*
 * Finds BoQ positions for a c_incident. It takes the BoQ of the incident's order, or of its offer
 * when no order is set, and lists that BoQ's non-deleted positions by order_nr. The nested filter
 * narrows positions before they are copied into an in-memory list, and search words then filter
 * that list. GetPosInfoFromParent reads the price, price unit and quantity from the order or offer
 * position linked to a BoQ position.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Calnotor.Common;
using DorveRio.Do;
using DorveRio.Common;
using DorveRio.Ui.Utilities.HelpClass;
using System.Collections.Generic;
using Realms;
using Calnotor.ERP.Shared;

namespace DorveRio.Repositories
{
    public class BoqPosArticleRepository : IPageRepository<boq_pos>
    {
        /// <summary>
        /// WithSubPos true keeps only Article and FreeArticle positions, sub positions included;
        /// false keeps every non-sub position whatever its type.
        /// </summary>
        public class BoqPosArticleFilterContext : ListFilter<boq_pos>
        {
            public bool WithSubPos;
            public override IQueryable<boq_pos> ApplyFilter(IQueryable<boq_pos> query)
            {
                if (this.WithSubPos)
                {
                    return query.Where(a => a.pos_type_helper == "Article" || a.pos_type_helper == "FreeArticle") ;
                }
                else
                {
                    return query.Where(a => a.is_sub_pos == false);
                }
            }
        }

        public IQueryable<boq_pos> All()
        {
            return CommonSettings.DbRepository.All<boq_pos>().Where(a => a.delete_journal_id == null).OrderBy(a=>a.order_nr);
        }

        public IQueryable<boq_pos> Search(SearchContext context)
        {

            // Without a c_incident in AdditionalObj, the search returns an empty query, since
            // positions are reached only through the incident's order or offer.
            c_incident cIncidentObj = context?.AdditionalObj as c_incident;
            if (cIncidentObj != null)
            {
                var query = All();

                if (context?.Filters != null)
                {
                    query = (context.Filters as BoqPosArticleFilterContext).ApplyFilter(query);
                }
                // From here the query is a List wrapped by AsQueryable, so later Where clauses run
                // in memory over the copied positions.
                query = GetIncidentArticleList(query, cIncidentObj);
                // An empty list is returned as is, and the search words are skipped.
                if (query.Any())
                {
                    if (!string.IsNullOrEmpty(context?.SearchText))
                    {
                        string[] words = HelperClass.GetSplitWord(context.SearchText, false);

                        // Each word adds a Where, so all words must match; within a word,
                        // pos_number, short text and long text combine with OR.
                        foreach (string searchValue in words)
                        {
                            var expr = (Expression<Func<boq_pos, bool>>)(o => (o.pos_number.Contains(searchValue, StringComparison.OrdinalIgnoreCase))
                                                                            || (o.short_rich_text_id != null && o.short_rich_text_id.Contains(searchValue, StringComparison.OrdinalIgnoreCase))
                                                                            || (o.long_rich_text_id != null && o.long_rich_text_id.Contains(searchValue, StringComparison.OrdinalIgnoreCase))
                                                                            );


                            query = query.Where(expr);
                        }
                    }
                }

                return query;
            }
            return Enumerable.Empty<boq_pos>().AsQueryable();
        }

        public string GetObjectValue(object objectInfo)
        {
            boq_pos obj = (boq_pos)objectInfo;
            // Positions without an article yield null.
            return obj.article_id?.number;
        }

        /// <summary>
        /// Appends the positions of the given BoQ in query order; a null BoQ adds nothing.
        /// </summary>
        private void SetBoqPosToList(IQueryable<boq_pos> query, List<boq_pos> posList, boq boqId)
        {
            if (boqId != null)
            {
                var query1 = query.Where(t => t.boq_id == boqId);
                if (query1.Any())
                {
                    foreach (var rec1 in query1)
                    {
                        posList.Add(rec1);
                    }
                }
            }
        }

        private IQueryable<boq_pos> GetIncidentArticleList(IQueryable<boq_pos> query, c_incident cIncidentObj)
        {
            List<boq_pos> boqPosList = new List<boq_pos>();

            // An order wins over an offer; with neither, the result is empty.
            if (cIncidentObj.c_order_id != null)
            {
            SetBoqPosToList(query, boqPosList, cIncidentObj.c_order_id.boq_id);
            }
            else if(cIncidentObj.c_offer_id != null)
            {
                SetBoqPosToList(query, boqPosList, cIncidentObj.c_offer_id.boq_id);
            }
            return boqPosList.AsQueryable();
        }

        /// <summary>
        /// Returns the quantity and sets salePrice and priceUnit from the linked order or offer
        /// position; with no match, the results stay 0, 0 and 1.
        /// </summary>
        public double GetPosInfoFromParent(c_incident cIncidentObject, boq_pos bq_id, out double salePrice, out int priceUnit)
        {
            double incidentQuantity = 0;
            salePrice = 0;
            priceUnit = 1;
            // The lookups run only when bq_id is set, and match positions linked to that BoQ
            // position.
            if (bq_id != null)
            {
                if (cIncidentObject.c_order_id != null)
                {
                    // SingleOrDefault throws InvalidOperationException if more than one position
                    // of the order links to this BoQ position.
                    var c_order_pos_rec = (CommonSettings.DbRepository.All<c_order_pos>().Where(t => t.c_order_id == cIncidentObject.c_order_id && t.boq_pos_id == bq_id)).SingleOrDefault();
                    if (c_order_pos_rec != null)
                    {
                        salePrice = c_order_pos_rec.final_sale_price_sum;
                        priceUnit = c_order_pos_rec.price_unit;
                        incidentQuantity = c_order_pos_rec.quantity;
                    }
                }
                else if (cIncidentObject.c_offer_id != null)
                {
                    var c_offer_pos_rec = (CommonSettings.DbRepository.All<c_offer_pos>().Where(t => t.c_offer_id == cIncidentObject.c_offer_id && t.boq_pos_id == bq_id)).SingleOrDefault();
                    if (c_offer_pos_rec != null)
                    {
                        salePrice = c_offer_pos_rec.final_sale_price_sum;
                        priceUnit = c_offer_pos_rec.price_unit;
                        incidentQuantity = c_offer_pos_rec.quantity;
                    }
                }
            }
            return incidentQuantity;
        }
    }
}
