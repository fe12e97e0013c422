/*
 * Returns the scheduler_task2resource rows of the shared database that have no delete_journal_id.
 */
using System.Linq;
using DorveRio.Common;
using DorveRio.Do;

namespace DorveRio.Repositories
{
    public static class SchedulerTask2ResourceRepository
    {
        public static IQueryable<scheduler_task2resource> All()
        {
            return CommonSettings.DbRepository.All<scheduler_task2resource>().Where(a => a.delete_journal_id == null);
        }
    }
}
