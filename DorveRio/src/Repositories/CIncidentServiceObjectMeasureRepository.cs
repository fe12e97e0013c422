/*
 * Provides read-only queries over incident service-object measure records in the shared database
 * repository. Every query starts from All, which drops records carrying a delete_journal_id, so
 * soft-deleted rows never reach callers. The incident lookup returns a composable query, and the
 * measure lookup returns one record or null.
 */
using System.Linq;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repository;
using Calnotor.TableObjects;

namespace DorveRio.Repositories
{
    public static class CIncidentServiceObjectMeasureRepository
    {
        #region Query
        /// <summary>
        /// All objects
        /// </summary>
        /// <returns>The all.</returns>
        public static IQueryable<c_incident_service_object_measure> All()
        {
            return CommonSettings.DbRepository
                .All<c_incident_service_object_measure>()
                .Where(a => a.delete_journal_id == null);
        }

        public static IQueryable<c_incident_service_object_measure> GetCIncidentServiceObjectMeasure(c_incident cIncidentObj)
        {
            return All().Where(a => a.c_incident_id == cIncidentObj);
        }

        /// <summary>
        /// A record matches only when it belongs to the incident and its name, unit, device and
        /// maintenance references all equal those of the given time-flow measure; the first such
        /// record is returned, or null when none matches.
        /// </summary>
        public static c_incident_service_object_measure FindServiceObjectMeasure(c_incident cIncidentObj, time_flow_service_object_measure serviceMeasureobj)
        {
            return All().FirstOrDefault(a => a.c_incident_id == cIncidentObj && 
                a.name == serviceMeasureobj.name && 
                a.unit == serviceMeasureobj.unit && 
                a.service_object_device_id == serviceMeasureobj.service_object_device_id && 
                a.service_object_maintenance_id == serviceMeasureobj.service_object_maintenance_id);
        }
        #endregion Query


    }
}
