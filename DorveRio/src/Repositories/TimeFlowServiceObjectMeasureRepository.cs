/*
 * Reads, looks up and deletes the time_flow_service_object_measure rows of a time flow from
 * CommonSettings.DbRepository. All skips any row with a delete_journal_id, so every method here
 * ignores such rows. GetServiceObjectMeasureValue relies on FindServiceObjectMeasureValue and
 * falls back to an empty string.
 */
using System.Linq;
using DorveRio.Do;
using Calnotor.ERP.Shared;
using DorveRio.Common;
using DorveRio.Repository;
using Calnotor.TableObjects;

namespace DorveRio.Repositories
{
    public static class TimeFlowServiceObjectMeasureRepository
    {
		public static IQueryable<time_flow_service_object_measure> All()
		{
			var repository = CommonSettings.DbRepository;
			var list = repository.All<time_flow_service_object_measure>().Where(a => a.delete_journal_id == null);
			return list;
		}
		public static IQueryable<time_flow_service_object_measure> ObjectsToPushSync(time_flow timeFlowObject)
		{
			return All().Where(t => t.time_flow_id == timeFlowObject);
		}
		public static IQueryable<time_flow_service_object_measure> GetTimeFlowServiceObjectMeasure(time_flow tfObj)
		{
			return All().Where(a => a.time_flow_id == tfObj);
		}
		public static time_flow_service_object_measure FindServiceObjectMeasureValue(time_flow tfObj, c_incident_service_object_measure serviceobj)
		{
			// A row matches on flow, name, unit, device and maintenance taken from the incident
			// measure; if several match, the first is returned.
			var tfsom = All().Where(a => a.time_flow_id == tfObj
							 && a.name == serviceobj.name
							 && a.unit == serviceobj.unit
							 && a.service_object_device_id == serviceobj.service_object_device_id
							 && a.service_object_maintenance_id == serviceobj.service_object_maintenance_id).FirstOrDefault();
			return tfsom;

		}
		public static void DeleteServiceObjectItems(time_flow tfObj, bool WithBeginWrite = true)
		{
			var objectsToRemove = GetTimeFlowServiceObjectMeasure(tfObj);
			var repo = CommonSettings.DbRepository;
			// With WithBeginWrite true, removal runs in its own transaction and also removes the
			// first row that has no time flow. With false, only the flow's rows are removed,
			// without opening a transaction.
			if (WithBeginWrite)
				using (var tra = repo.BeginWrite())
				{
					foreach (var item in objectsToRemove)
					{
						repo.Remove(item);
					}
					var objEmpty = All().Where(a => a.time_flow_id == null).FirstOrDefault();
					if (objEmpty != null)
						repo.Remove(objEmpty);
					tra.Commit();
				}
			else
				foreach (var item in objectsToRemove)
				{
					repo.Remove(item);
				}

		}
		public static string GetServiceObjectMeasureValue(time_flow tfObj, c_incident_service_object_measure serviceobj)
		{
			var tfsom = FindServiceObjectMeasureValue(tfObj, serviceobj);
			if (tfsom != null)
			{
				return tfsom.value;
			}
			return "";
		}
	}
}
