/*
 * Reads and writes service incidents (c_incident) in the local Realm database. All hides incidents
 * that are rejected, soft-deleted or archived, and the list, search, customer and sync-push
 * queries are built on it. The status helpers work out the closed state from the incident and its
 * linked order or offer. The write methods wrap their changes in a write transaction, and
 * DeleteCIncident removes dependent records before the incident itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DorveRio.Do;
using Calnotor.ERP.Shared;
using DorveRio.Common;
using DorveRio.Repository;
using DorveRio.Ui.Utilities.HelpClass;
using Realms;

namespace DorveRio.Repositories
{
	public class CIncidentRepository : IPageRepository<c_incident>
	{
		public IQueryable<c_incident> All()
		{
			// The accept state is compared through its string field, so "Rejected" must match the
			// stored enum name exactly.
			return CommonSettings.DbRepository.All<c_incident>().Where(a => a.accept_state_helper != "Rejected" &&
			                                                                a.delete_journal_id == null &&
			                                                                a.is_archived == false);
		}

		public IQueryable<c_incident> AllOrderBy()
		{
			// Sorts newest first, then by customer name for incidents created at the same time.
			return All().OrderByDescending(o => o.create_date).ThenBy(a => a.customer_id.address_id.name);
		}

		public IQueryable<c_incident> Search(SearchContext context)
		{
			IQueryable<c_incident> incidentList = AllOrderBy();
			if (context?.Filters != null)
			{
				// The filter is applied before the text search, so words only narrow the filtered
				// set; the cast throws if Filters holds another type.
				incidentList = ((CIncidentFilterContext)context?.Filters).ApplyFilter(incidentList);
			}

			if (!string.IsNullOrEmpty(context?.SearchText))
			{
				string[] splitWords = HelperClass.GetSplitWord(context.SearchText, true);
				// Matching runs in memory. Each word must hit the number, the mobile number, the
				// subject or one customer address field, and null fields are skipped.
				IEnumerable<c_incident> result = incidentList.AsEnumerable();
				foreach (string w in splitWords)
				{
					result = result.Where(o => (o.number != null && o.number.Contains(w, StringComparison.OrdinalIgnoreCase)) ||
											   (o.sccmobil_number != null && o.sccmobil_number.Contains(w, StringComparison.OrdinalIgnoreCase)) ||
											   (o.subject != null && o.subject.Contains(w, StringComparison.OrdinalIgnoreCase)) ||
											  ((o.customer_id != null && o.customer_id.address_id != null) &&
											  ((o.customer_id.address_id.name != null && o.customer_id.address_id.name.Contains(w, StringComparison.OrdinalIgnoreCase)) ||
											   (o.customer_id.address_id.forename != null && o.customer_id.address_id.forename.Contains(w, StringComparison.OrdinalIgnoreCase)) ||
											   (o.customer_id.address_id.street != null && o.customer_id.address_id.street.Contains(w, StringComparison.OrdinalIgnoreCase)) ||
											   (o.customer_id.address_id.zipcode != null && o.customer_id.address_id.zipcode.Contains(w, StringComparison.OrdinalIgnoreCase)) ||
											   (o.customer_id.address_id.city != null && o.customer_id.address_id.city.Contains(w, StringComparison.OrdinalIgnoreCase)))));
				}
				incidentList = result.AsQueryable();
			}
			return incidentList;
		}

		public string GetObjectValue(object objectInfo)
		{
			c_incident cIncidentObj = (c_incident)objectInfo;
			return cIncidentObj.customer_id.full_name;
		}

		public IQueryable<c_incident> AllClosedByCustomer(customer customerId)
		{
			// Returns a customer's incidents that are accepted or linked to an offer or order,
			// newest first.
			return All().Where(a => a.customer_id == customerId && (a.accept_state_helper == "Accepted" || a.c_offer_id != null || a.c_order_id != null)).OrderByDescending(a => a.create_date);
		}

		public IQueryable<c_incident> ObjectsToPushSync()
		{
			DateTimeOffset date = SyncDataRepository.GetLastPushDate(typeof(c_incident));
			// Because && binds tighter than ||, the query keeps unsynced incidents (id 0) plus
			// those modified after both MinModifyDate and the last push. For example, with a last
			// push at 10:00, an incident modified at 10:05 is pushed and one modified at 09:55 is
			// not.
			return All().Where(a => a.id == 0 || a.app_modified_date > Constants.MinModifyDate && a.app_modified_date > date);
		}

		/// <summary>
		/// The order wins even when its boq_id is null, in which case null is returned without
		/// trying the offer.
		/// </summary>
		public boq GetIncidentBoq(c_incident cIncidentObj)
		{
			if (cIncidentObj.c_order_id != null)
			{
				return cIncidentObj.c_order_id.boq_id;
			}
			else if (cIncidentObj.c_offer_id != null)
			{
				return cIncidentObj.c_offer_id.boq_id;
			}
			return null;
		}

		public c_incident SaveObject(c_incident newCIncindenObj)
		{
			using (var t = CommonSettings.DbRepository.BeginWrite())
			{
				// These fields are stamped inside the same write transaction as the save:
				// acquisition time, the logged user's address, the base name as sccmobil_number,
				// and an Unknown finish state.
				newCIncindenObj.acquisition_date = DateTimeOffset.Now;
				newCIncindenObj.acquisition_address_id = DeviceConfig.LastLoggedUser.address_id;
				newCIncindenObj.sccmobil_number = CommonSettings.DorveRioBaseName;
				newCIncindenObj.finish_state = FinishStateType.Unknown;

				CommonSettings.DbRepository.SaveObj(newCIncindenObj);
				t.Commit();
			}
			return newCIncindenObj;
		}

		/// <summary>
		/// The result is Closed if the incident is accepted, or if its offer or order is closed or
		/// accepted; a null incident throws.
		/// </summary>
		public ClosedStateType GetCIncidentStatus(c_incident cIncidentObj)
		{
			if (cIncidentObj == null)
				throw new ArgumentNullException(nameof(cIncidentObj));

			if (cIncidentObj.accept_state == AcceptanceType.Accepted ||
			   (cIncidentObj.c_offer_id != null && cIncidentObj.c_offer_id.closed_state == ClosedStateType.Closed) ||
			   (cIncidentObj.c_order_id != null && cIncidentObj.c_order_id.closed_state == ClosedStateType.Closed) ||
			   (cIncidentObj.c_order_id != null && cIncidentObj.c_order_id.accept_state == AcceptanceType.Accepted) ||
			   (cIncidentObj.c_offer_id != null && cIncidentObj.c_offer_id.accept_state == AcceptanceType.Accepted))
			{
				return ClosedStateType.Closed;
			}
			return ClosedStateType.NotClosed;
		}
        
		public void SetCIncidentStatus(c_incident cIncidentObj)
		{
			using (var t = CommonSettings.DbRepository.BeginWrite())
			{
				// Setting Accepted makes GetCIncidentStatus report Closed for this incident from
				// then on.
				cIncidentObj.accept_state = AcceptanceType.Accepted;
				CommonSettings.DbRepository.SaveObj(cIncidentObj);
				t.Commit();
			}
		}

		public IQueryable<c_incident> GetAllNewCIncidentByCustomer(customer customerId)
		{
			// Id 0 marks incidents created on the device that have not yet been synced.
			return All().Where(a => a.id == 0 && a.customer_id == customerId);
		}

		/// <summary>
		/// Only incidents never synced (id 0) are deleted; others are left untouched unless
		/// onlyNew is false. Dependent time flows, service orders, stock bookings, osm items and
		/// orders are removed before the incident itself.
		/// </summary>
		public void DeleteCIncident(c_incident cIncidentObj, bool onlyNew = true)
		{
			if (cIncidentObj.id == 0 || !onlyNew)
			{
				TimeFlowRepository.DeleteTimeFlow(cIncidentObj);

				SOrderRepository.DeleteSOrderItems(cIncidentObj);

				RepositoryItem.ArticleBooking.DeleteStockBooking(cIncidentObj);

				OsmRepository.DeleteOsmItems(cIncidentObj);

				COrderRepository.DeleteCIncidentOrder(cIncidentObj);

				using (var t = CommonSettings.DbRepository.BeginWrite())
				{
					CommonSettings.DbRepository.Remove(cIncidentObj);
					t.Commit();
				}
			}
		}
	}
}
