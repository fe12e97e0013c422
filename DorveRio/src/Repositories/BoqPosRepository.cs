/*
 * Serves bill-of-quantities positions (boq_pos) to list pages and to quantity and number lookups.
 * All yields the positions that are not soft-deleted, ordered by order_nr. Search narrows them to
 * the non-root positions of the BOQ attached to an incident's order, or to its offer when the
 * order has none, and then applies word filters. Other helpers find the root position and the
 * children of a parent. Quantity and number lookups check the order that holds a position before
 * they try its offer.
 */
using DorveRio.Do;
using DorveRio.Ui.Utilities.HelpClass;
using System;
using System.Linq;
using DorveRio.Common;
using System.Collections.Generic;
using Realms;

namespace DorveRio.Repositories
{
	public class BoqPosRepository : IPageRepository<boq_pos>
	{
		public IQueryable<boq_pos> All()
		{
			// Soft-deleted rows (delete_journal_id set) are excluded here, so every query built on
			// All keeps both this filter and the order_nr ordering.
			return CommonSettings.DbRepository.All<boq_pos>().Where(a => a.delete_journal_id == null).OrderBy(o => o.order_nr);
		}
		public IQueryable<boq_pos> Search(SearchContext context)
		{
			// The incident comes in through AdditionalObj, and a missing context or incident gives
			// an empty result instead of every position; the cast throws if AdditionalObj holds
			// some other type.
			c_incident cIncidentObj = (c_incident)context?.AdditionalObj;
			if (cIncidentObj is null)
				return Enumerable.Empty<boq_pos>().AsQueryable();

			IQueryable<boq_pos> allBoqPos = GetBoqPosList(cIncidentObj);
			if (allBoqPos.Any())
			{
				if (!string.IsNullOrEmpty(context?.SearchText))
				{
					// A Where is chained for each word, so a position must match every word, but
					// each word may hit any field; with the search "12 wall", a position needs
					// both "12" and "wall" somewhere in its number or text ids.
					string[] splitWords = HelperClass.GetSplitWord(context.SearchText);
					var filter = (OsmPosFilterContext)context?.Filters;
					// When no filter or field choice is given, the search covers all fields, just
					// as the final else branch does for any choice other than Number.
					if (filter?.SearchFields is null)
					{
						foreach (string w in splitWords)
							allBoqPos = allBoqPos.Where(o => o.pos_number.Contains(w, StringComparison.OrdinalIgnoreCase) ||
												   (o.short_rich_text_id != null && o.short_rich_text_id.Contains(w, StringComparison.OrdinalIgnoreCase)) ||
												   (o.long_rich_text_id != null && o.long_rich_text_id.Contains(w, StringComparison.OrdinalIgnoreCase)));
					}
					else if (filter?.SearchFields == ArticleSearchFields.Number)
					{
						// The number-only search is evaluated in memory, and a null pos_number
						// counts as no match; the result is wrapped back into a queryable for the
						// caller.
						IEnumerable<boq_pos> result = allBoqPos.AsEnumerable();
						foreach (string w in splitWords)
							result = result.Where(o => o.pos_number?.Contains(w, StringComparison.OrdinalIgnoreCase) ?? false);
						allBoqPos = result.AsQueryable();
					}
					else
					{
						foreach (string w in splitWords)
							allBoqPos = allBoqPos.Where(o => o.pos_number.Contains(w, StringComparison.OrdinalIgnoreCase) ||
												   (o.short_rich_text_id != null && o.short_rich_text_id.Contains(w, StringComparison.OrdinalIgnoreCase)) ||
												   (o.long_rich_text_id != null && o.long_rich_text_id.Contains(w, StringComparison.OrdinalIgnoreCase)));
					}
				}
			}
			return allBoqPos;
		}

		/// <summary>
		/// The root is the position with no parent in the incident's BOQ; the method returns null
		/// when GetIncidentBoq finds no BOQ.
		/// </summary>
		public boq_pos GetBoqRootPos(c_incident cIncidentObj)
		{
			boq boq_obj = RepositoryItem.CIncident.GetIncidentBoq(cIncidentObj);
			if (boq_obj != null)
			{
				return All().FirstOrDefault(o => o.parent_boq_pos_id == null && o.boq_id == boq_obj);
			}
			return null;
		}

		/// <summary>
		/// An order whose boq_id is null falls through to the offer's BOQ. The root row is left out
		/// by requiring a parent.
		/// </summary>
		public IQueryable<boq_pos> GetBoqPosList(c_incident cIncidentObj)
		{
			boq boq_obj = null;
			if (cIncidentObj.c_order_id != null && cIncidentObj.c_order_id.boq_id != null)
			{
				boq_obj = cIncidentObj.c_order_id.boq_id;
			}
			else if (cIncidentObj.c_offer_id != null && cIncidentObj.c_offer_id.boq_id != null)
			{
				boq_obj = cIncidentObj.c_offer_id.boq_id;
			}
			if (boq_obj != null)
			{
				return All().Where(a => a.boq_id == boq_obj && a.parent_boq_pos_id != null);
			}
			return Enumerable.Empty<boq_pos>().AsQueryable();
		}

		public IQueryable<boq_pos> GetBoqLotGroupPosList(boq_pos parentPosObj, bool isRoot = false)
		{
			if (parentPosObj != null)
			{
				// Only direct children of the given parent are returned, not deeper descendants.
				return All().Where(o => o.parent_boq_pos_id == parentPosObj);
			}
			return Enumerable.Empty<boq_pos>().AsQueryable();
		}

		/// <summary>
		/// Returns "" for a null position, the formatted quantity when a matching order or offer
		/// line has a non-zero quantity, and "0,00" otherwise.
		/// </summary>
		public string GetPosQuantityFromParent(c_incident cIncidentObj, boq_pos boqPosId)
		{
			if (boqPosId is null)
				return string.Empty;
			
			c_order cOrderObj = COrderPosRepository.GetCOrderFromPos(boqPosId);
			if (cOrderObj != null)
			{
				return GetPosQuantityFromCOrder(cIncidentObj, cOrderObj, boqPosId);
			}
			c_offer cOfferObj = COfferPosRepository.GetCOfferFromPos(boqPosId);
			if (cOfferObj != null)
			{
				return GetPosQuantityFromCOffer(cOfferObj, boqPosId);
			}
			return "0,00";
		}

		private string GetPosQuantityFromCOrder(c_incident cIncidentObject, c_order cOrderObj, boq_pos boqPosId)
		{
			// SingleOrDefault throws if one order holds more than one line for the same position.
			c_order_pos cOrderPosObj = CommonSettings.DbRepository.All<c_order_pos>().Where(t => t.c_order_id == cOrderObj && t.boq_pos_id == boqPosId).SingleOrDefault();
			if (cOrderPosObj != null && cOrderPosObj.quantity != 0.0)
			{
				return Ui.Pages.BoqPosUnitText.GetStringPosQuantity(boqPosId);
			}
			long orderId = cOrderObj.id;
			// Scans the incident's other orders, excluding the one already checked, and returns
			// the formatted quantity for the first one whose line for this position is non-zero.
			foreach (c_order item in CommonSettings.DbRepository.All<c_order>().Where(t => t.id != orderId && t.c_incident_id == cIncidentObject))
			{
				cOrderPosObj = CommonSettings.DbRepository.All<c_order_pos>().Where(t => t.c_order_id == item && t.boq_pos_id == boqPosId).SingleOrDefault();
				if (cOrderPosObj != null && cOrderPosObj.quantity != 0.0)
				{
					return Ui.Pages.BoqPosUnitText.GetStringPosQuantity(boqPosId);
				}
			}
			return "0,00";
		}

		private string GetPosQuantityFromCOffer(c_offer cOfferObj, boq_pos boqPosId)
		{
			c_offer_pos cOfferPosObj = CommonSettings.DbRepository.All<c_offer_pos>().Where(t => t.c_offer_id == cOfferObj && t.boq_pos_id == boqPosId).SingleOrDefault();
			if (cOfferPosObj != null && cOfferPosObj.quantity != 0.0)
			{
				return Ui.Pages.BoqPosUnitText.GetStringPosQuantity(boqPosId);
			}
			return "0,00";
		}

		/// <summary>
		/// acceptedState is cleared first, so every return path leaves it set. Only an offer in the
		/// Proposed state sets the warning text. An order returns its number and leaves the state
		/// empty.
		/// </summary>
		public string GetPosParentNumberAndState(c_incident cIncidentObj, boq_pos boqPosId, out string acceptedState)
		{
			acceptedState = "";
			if (boqPosId is null)
				return string.Empty;
			
			c_order cOrderObj = COrderPosRepository.GetCOrderFromPos(boqPosId);
			if (cOrderObj != null)
			{
				return cOrderObj.number;
			}
			c_offer cOfferObj = COfferPosRepository.GetCOfferFromPos(boqPosId);
			if (cOfferObj != null)
			{
				acceptedState = cOfferObj.accept_state == Calnotor.ERP.Shared.AcceptanceType.Proposed ? "Diese Position ist unbestätigt!" : "";
				return cOfferObj.number;
			}
			return "";
		}

        public string GetObjectValue(object objectInfo)
        {
			// The cast throws if the object is not a boq_pos.
			boq_pos boqPosObj = (boq_pos)objectInfo;
			return boqPosObj.pos_number;
		}
    }
}
