/*
 * Reads and removes time_flow_pos_work_tag rows through the shared CommonSettings.DbRepository,
 * picking them by their parent time_flow_pos either to hand to push sync or to delete.
 */
using System.Linq;
using DorveRio.Do;
using Calnotor.ERP.Shared;
using DorveRio.Common;
using DorveRio.Repository;
using Calnotor.TableObjects;

namespace DorveRio.Repositories
{
    public static class TimeFlowPosWorkTagRepository
    {
		public static IQueryable<time_flow_pos_work_tag> All()
		{
			var repository = CommonSettings.DbRepository;
			var list = repository.All<time_flow_pos_work_tag>();
			return list;
		}

		public static IQueryable<time_flow_pos_work_tag> ObjectsToPushSync(time_flow_pos timeFlowPosObject)
		{
			return All().Where(t => t.time_flow_pos_id == timeFlowPosObject);
		}

		public static void DeleteTimeFlowPosItems(time_flow_pos parent)
		{
			var items = All().Where(p => p.time_flow_pos_id == parent);
			// An empty selection returns without opening a write transaction; otherwise every
			// matching row is removed and committed together.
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
