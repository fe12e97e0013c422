/*
 * Queries the time_flow_charge rows that belong to a time_flow for pushing, and deletes them all
 * in one write transaction.
 */
using DorveRio.Common;
using DorveRio.Do;
using System.Linq;
using Calnotor.TableObjects;

namespace DorveRio.Repositories
{
    public static class TimeFlowChargeRepository
    {
        public static IQueryable<time_flow_charge> All() => CommonSettings.DbRepository.All<time_flow_charge>();

        /// <summary>
        /// Returns every charge of the given time flow, with no filter on whether it changed since
        /// the last push.
        /// </summary>
        public static IQueryable<time_flow_charge> ObjectsToPushSync(time_flow timeFlowObject) => All().Where(t => t.time_flow_id == timeFlowObject);

        public static void DeleteTimeFlowItems(time_flow timeFlowObj)
        {
            var timeFlowCharges = All().Where(p => p.time_flow_id == timeFlowObj);

            // The transaction is opened only when at least one charge matches; each matching row
            // is removed and all are committed together.
            if (timeFlowCharges.Any())
            {
                var sqllite = CommonSettings.DbRepository;
                using (var sqlTransaction = sqllite.BeginWrite())
                {
                    foreach (var timeFlowChargeObject in timeFlowCharges)
                    {
                        sqllite.Remove(timeFlowChargeObject);
                    }
                    sqlTransaction.Commit();
                }
            }
        }
    }
}
