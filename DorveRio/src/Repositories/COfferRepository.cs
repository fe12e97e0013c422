/*
 * Queries live offers from the shared repository, excluding rows with a delete_journal_id, and
 * narrows them to records whose id is still 0 or to those linked to a given incident. Results are
 * composable queries, so the filtering runs when callers enumerate them.
 */
using System.Linq;
using DorveRio.Common;
using DorveRio.Do;
using Calnotor.TableObjects;

namespace DorveRio.Repositories
{
    public static class COfferRepository
    {
        #region Query
        /// <summary>
        /// All objects
        /// </summary>
        /// <returns>The all.</returns>
        public static IQueryable<c_offer> All()
        {
            return CommonSettings.DbRepository
                .All<c_offer>()
                .Where(a => a.delete_journal_id == null);
        }

        public static IQueryable<c_offer> ObjectsToPushSync()
        {
            return All().Where(t => t.id == 0);
        }

        public static IQueryable<c_offer> GetIncidentCOffer(c_incident incidentObject)
        {
          return All().Where(a => a.c_incident_id == incidentObject);
        }
        #endregion Query

    }
}
