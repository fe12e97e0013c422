/*
 * Lists time_flow_set rows from CommonSettings.DbRepository and selects or deletes those of one
 * time_flow; TimeFlowRepository.DeleteTimeFlow uses the delete to clear a flow's sets.
 */
using System.Linq;
using DorveRio.Do;
using Calnotor.ERP.Shared;
using DorveRio.Common;
using DorveRio.Repository;
using Calnotor.TableObjects;

namespace DorveRio.Repositories
{
    public static class TimeFlowSetRepository
    {
		public static IQueryable<time_flow_set> All()
		{
			var repository = CommonSettings.DbRepository;
			var list = repository.All<time_flow_set>();
			return list;
		}

		public static IQueryable<time_flow_set> ObjectsToPushSync(time_flow timeFlowObject)
		{
			return All().Where(t => t.time_flow_id == timeFlowObject);
		}

		public static void DeleteTimeFlowItems(time_flow timeFlowObj)
		{
			var items = All().Where(p => p.time_flow_id == timeFlowObj);
			// No transaction is opened when the flow has no sets.
			if (items.Any())
			{
				var repo = CommonSettings.DbRepository;
				using (var tra = repo.BeginWrite())
				{
					foreach (var item in items)
					{
						repo.Remove(item);
					}
					tra.Commit();
				}
			}
		}
    }
}
