/*
 * Queries, numbers, creates and deletes time_flow records in CommonSettings.DbRepository, each
 * tied either to a c_incident or, with no incident, to an employee. Push sync picks records by the
 * last push date from SyncDataRepository, and the type checks walk a flow's positions from
 * TimeFlowPosRepository. FindOrCreateObject reuses the newest open, unsigned flow of an incident
 * or else calls CreateTimeFlow, which works out the next number index before its write
 * transaction. DeleteTimeFlow clears child records through the other repositories before removing
 * the flows.
 */
using System;
using System.Linq;
using DorveRio.Do;
using Calnotor.ERP.Shared;
using DorveRio.Common;
using Calnotor.TableObjects;

namespace DorveRio.Repositories
{
    public static class TimeFlowRepository
    {
		public static IQueryable<time_flow> All()
		{
			var repository = CommonSettings.DbRepository;
			var list = repository.All<time_flow>();
			return list;
		}
		public static IQueryable<time_flow> GetObjects(c_incident c_incidentObject)
		{
			return All().Where(t => t.c_incident_id == c_incidentObject).OrderByDescending(t => t.create_date);
		}
		public static IQueryable<time_flow> ObjectsToPushSync()
		{
			// Passes true, so only rows whose closed_state_helper is true are offered for push.
			return NewOrModified(true);
		}
		public static IQueryable<time_flow> NewOrModified(bool onlyClosed = false)
		{
			var lastPushDate = SyncDataRepository.GetLastPushDate(typeof(time_flow));
			// After a first push, a row qualifies if its id is 0 or it was modified after both the
			// minimum date and the last push. Before any push, only id 0 rows qualify. Both
			// branches also require closed_state_helper to equal onlyClosed.
			if (lastPushDate > Constants.MinModifyDate)
				return All().Where(a => (a.id == 0 || (a.app_modified_date > Constants.MinModifyDate && a.app_modified_date > lastPushDate)) && (a.closed_state_helper == onlyClosed));
			else
				return All().Where(a => a.id == 0 && a.closed_state_helper == onlyClosed);
		}

		public static IQueryable<time_flow> GetEmployeeTimeFlow(employee employeeObj)
		{
			return All().Where(t => t.employee_id == employeeObj && t.c_incident_id == null).OrderByDescending(t => t.start_date);
		}

		public static bool IsBuiltinTypeInTimeFlow(time_flow timeFlowObj, TimeTypeBuiltinType type)
		{
			var items = TimeFlowPosRepository.GetTimeFlowPos(timeFlowObj);
			if (items.Any())
			{
				// The result is true only for a non-empty list whose every position has the given
				// builtin_type. Types [A, A] checked for A leave countInvalid at 0 and return
				// true, [A, B] count 1 and return false, and an empty list falls through to false.
				if (items.Count() == 1 && items.First().time_type_id.builtin_type == type)
					return true;
				var countInvalid = 0;
				foreach (var item in items)
				{
					if (item.time_type_id.builtin_type != type)
						countInvalid++;
				}
				if (countInvalid == 0)
					return true;
			}
			return false;
		}
		public static bool HasOnlyNoneCustomerSignatureTimeType(time_flow timeFlowObj)
		{
			var items = TimeFlowPosRepository.GetTimeFlowPos(timeFlowObj);
			if (items.Any())
			{
				var none = "None";
				// Same rule as the builtin type check but on customer_signature_helper: every
				// position's time type must read "None", and no positions means false.
				if (items.Count() == 1 && items.First().time_type_id.customer_signature_helper == none)
					return true;
				var countInvalid = 0;
				foreach (var item in items)
				{
					if (item.time_type_id.customer_signature_helper != none)
						countInvalid++;
				}
				if (countInvalid == 0)
					return true;
			}
			return false;
		}

		public static int GetNextTimeFlowNumberIndex(c_incident cincidentObj)
        {
			var currentItem = All().Where(t => t.c_incident_id == cincidentObj).OrderByDescending(t => t.create_date).FirstOrDefault();
			int numIndex = 0;

			// The newest flow by create_date decides. If it carries index 4 the result is 5. If
			// its index is 0 the count is used instead, so three flows give 4 and none give 1.
			if (currentItem != null && currentItem.number_index > 0)
				numIndex = currentItem.number_index;
			else
				numIndex = All().Where(t => t.c_incident_id == cincidentObj).Count();
			numIndex++;

			return numIndex;
		}

		public static time_flow CreateTimeFlow(c_incident CIncidentObj)
        {
			var repository = CommonSettings.DbRepository;
			time_flow timeFlow = null;
			 
			var numIndex = GetNextTimeFlowNumberIndex(CIncidentObj);
			// D3 pads to at least three digits, so index 7 becomes "007" and 1234 stays "1234".
			var number = CIncidentObj.number + "-" + DeviceConfig.DeviceNumber + "-" + numIndex.ToString("D3");

			using (var tra = repository.BeginWrite())
			{
				timeFlow = new time_flow()
				{
					company_id = CIncidentObj.company_id,
					c_incident_id = CIncidentObj,
					start_date = DateTimeOffset.Now,
					end_date = null,
					number = number,
					number_index = numIndex,
					work_description_rich_text_id = "",
					closed_state = ClosedStateType.Open,
				};
				repository.SaveObj(timeFlow);
				tra.Commit();
			}
			return timeFlow;
		}

		/// <summary>
		/// Unmanaged (unsaved) objects return false; otherwise true while the time flow is in the
		/// Open state.
		/// </summary>
		public static bool IsOpenTimeFlow(time_flow timeFlowObj)
		{
			if (!timeFlowObj.IsManaged)
				return false;
			return timeFlowObj.closed_state == ClosedStateType.Open;
		}

		public static time_flow GetOpenTimeFlow(c_incident cIncidentObj)
		{
			var repository = CommonSettings.DbRepository;
			var timeFlowObj = repository.All<time_flow>().Where(t => t.c_incident_id == cIncidentObj && t.closed_state_helper == false).OrderByDescending(t => t.create_date).FirstOrDefault();
			// Only the newest non-closed flow is checked. If it has a customer signature image or
			// a signature failure reason, null is returned even when older open flows exist, and
			// FindOrCreateObject then creates a new flow.
			if (timeFlowObj != null && timeFlowObj.signature_customer_image == null && timeFlowObj.signature_failure_reason_id == null)
				return timeFlowObj;
			return null;
		}
		public static time_flow FindOrCreateObject(c_incident cIncidentObj)
		{
			var timeFlow = GetOpenTimeFlow(cIncidentObj);
			if (timeFlow != null)
				return timeFlow;
			return CreateTimeFlow(cIncidentObj);
		}

		public static time_flow CreateUserTimeFlow(employee employeeObj)
		{
			time_flow timeFlow = null;
			var repository = CommonSettings.DbRepository;

			// The count covers the incident-less flows of every employee, so with two present the
			// new one gets index 3 and number "<device>-003".
			int countItems = All().Where(t => t.c_incident_id == null).Count() + 1;
			var number = DeviceConfig.DeviceNumber + "-" + countItems.ToString("D3");

			using (var tra = repository.BeginWrite())
			{
				timeFlow = new time_flow()
				{
					c_incident_id = null,
					company_id = employeeObj.company_id,
					employee_id = employeeObj,
					start_date = DateTime.Now,
					number = number,
					work_description_rich_text_id = string.Empty,
					closed_state = ClosedStateType.Open,
					number_index = countItems
				};
				repository.SaveObj(timeFlow);
				tra.Commit();
			}
			return timeFlow;
		}

		/// <summary>
		/// Deletes the time flow 
		/// </summary>
		public static void DeleteTimeFlow(c_incident cIncidentObj)
		{
			var existingItems = All().Where(t => t.c_incident_id == cIncidentObj && t.id == 0);
			if (existingItems.Any())
			{
				// Only flows of this incident with id 0 are deleted. Their child records go first,
				// while each flow can still select them, and then the flows are removed together
				// in one transaction.
				foreach (var timeFlowItem in existingItems)
				{
					TimeFlowPosRepository.DeleteTimeFlowItems(timeFlowItem);
					TimeFlowArticleRepository.DeleteTimeFlowItems(timeFlowItem);
					TimeFlowSetRepository.DeleteTimeFlowItems(timeFlowItem);
					TimeFlowChargeRepository.DeleteTimeFlowItems(timeFlowItem);
					OsmRepository.DeleteTimeFlowItems(timeFlowItem);
					TimeFlowServiceObjectMeasureRepository.DeleteServiceObjectItems(timeFlowItem);
				}
				var repo = CommonSettings.DbRepository;
				using (var tra = repo.BeginWrite())
				{
					foreach (var item in existingItems)
					{
						repo.Remove(item);
					}
					tra.Commit();
				}
			}
		}
	}
}
