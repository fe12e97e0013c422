/*
 * Lists the article rows of an incident's bill of quantities for a search page. The BOQ comes from
 * the incident's order, or from its offer when there is no order. Its positions are copied into an
 * in-memory list when pos_type_helper is "Article" or "FreeArticle", and then filtered by search
 * words over number and text ids. GetObjectValue shows the article number.
 */
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Utilities.HelpClass;
using System;
using System.Collections.Generic;
using System.Linq;
using Realms;

namespace DorveRio.Repositories
{
	public class CIncidentBoqArticleRepository : IPageRepository<boq_pos>
	{
		public IQueryable<boq_pos> All()
		{
			// Unlike BoqPosRepository.All, no ordering is applied, so the list keeps database
			// order.
			return CommonSettings.DbRepository.All<boq_pos>().Where(a => a.delete_journal_id == null);
		}
		public IQueryable<boq_pos> Search(SearchContext context)
		{
			c_incident cIncidentObj = (c_incident)context?.AdditionalObj;
			if (cIncidentObj != null)
			{
				// The list is in memory, so the word filters below run as LINQ to objects, and
				// each word must match the number or one of the text ids.
				IQueryable<boq_pos> allBoqPos = GetIncidentArticleList(cIncidentObj);
				if (!string.IsNullOrEmpty(context?.SearchText))
				{
					string[] splitWords = HelperClass.GetSplitWord(context.SearchText, true);

					foreach (string w in splitWords)
						allBoqPos = allBoqPos.Where(o => o.pos_number.Contains(w, StringComparison.OrdinalIgnoreCase) ||
											   (o.short_rich_text_id != null && o.short_rich_text_id.Contains(w, StringComparison.OrdinalIgnoreCase)) ||
											   (o.long_rich_text_id != null && o.long_rich_text_id.Contains(w, StringComparison.OrdinalIgnoreCase)));
				}
				return allBoqPos;
			}
			return Enumerable.Empty<boq_pos>().AsQueryable();
		}

		public string GetObjectValue(object objectInfo)
		{
			boq_pos boqPosObj = (boq_pos)objectInfo;
			// Article positions have an article; FreeArticle rows are also listed and may have none,
			// in which case an empty value is returned.
			return boqPosObj.article_id?.number ?? string.Empty;
		}

		private IQueryable<boq_pos> GetIncidentArticleList(c_incident cIncidentObj)
		{
			var articleList = new List<boq_pos>();
			// If the order exists but has no BOQ, the offer is not consulted and the list stays
			// empty.
			if (cIncidentObj.c_order_id != null)
			{
				SetBoqArticlePosToList(articleList, cIncidentObj.c_order_id.boq_id);
			}
			else if (cIncidentObj.c_offer_id != null)
			{
				SetBoqArticlePosToList(articleList, cIncidentObj.c_offer_id.boq_id);
			}
			return articleList.AsQueryable();
		}

		private void SetBoqArticlePosToList(List<boq_pos> posList, boq boqId)
		{
			if (boqId != null)
			{
				IQueryable<boq_pos> articleList = (from _boq_pos in All()
												   where _boq_pos.boq_id == boqId
												   select _boq_pos);

				if (articleList.Any())
				{
					foreach (boq_pos articleItem in articleList)
					{
						// Only these two pos_type_helper values are kept, so group, lot and other
						// rows are dropped.
						if ((String)articleItem.pos_type_helper == "Article" || (String)articleItem.pos_type_helper == "FreeArticle")
						{
							posList.Add(articleItem);
						}
					}
				}
			}
		}
	}
}
