/*
 * Queries live orders from the shared repository and removes every live order tied to an incident
 * in one write transaction. The lookups return composable queries, while the delete method
 * enumerates its own incident filter.
 */
using System.Linq;
using DorveRio.Common;
using DorveRio.Do;
using Calnotor.TableObjects;

namespace DorveRio.Repositories
{
    public static class COrderRepository
    {
        #region Query
        /// <summary>
        /// All objects
        /// </summary>
        /// <returns>The all.</returns>
        public static IQueryable<c_order> All()
        {
            return CommonSettings.DbRepository
                .All<c_order>()
                .Where(a => a.delete_journal_id == null);
        }

        public static IQueryable<c_order> ObjectsToPushSync()
        {
            return All().Where(t => t.id == 0);
        }

        public static IQueryable<c_order> GetIncidentCOrder(c_incident incidentObject)
        {
          return All().Where(a => a.c_incident_id == incidentObject);
        }

        public static void DeleteCIncidentOrder(c_incident incidentObject)
        {
            var deleteCOrderObjects = All().Where(p => p.c_incident_id == incidentObject);
            // No write is opened when no order matches, so an incident without orders costs no
            // transaction.
            if (deleteCOrderObjects.Any())
            {
                var repo = CommonSettings.DbRepository;
                using (var ts = repo.BeginWrite())
                {
                    foreach (var deleteObj in deleteCOrderObjects)
                    {
                        // Records are removed outright rather than marked through
                        // delete_journal_id, and the single commit after the loop makes all
                        // removals land together.
                        repo.Remove(deleteObj);
                    }

                    ts.Commit();
                }
            }
        }
        #endregion Query

    }
}
