/*
 * Finds, creates and deletes sheets (osm rows) in the shared database, skipping rows that have a
 * delete_journal_id. A sheet belongs either to a time flow or, with time_flow_id null, directly to
 * an incident, and signature_customer separates signed sheets from open ones. New sheets get id 0,
 * which places them in the ObjectsToPushSync results. Deletions remove a sheet's positions through
 * OsmPosRepository before removing the sheet.
 */
using System;
using System.Linq;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repository;

namespace DorveRio.Repositories
{
    public static class OsmRepository
    {
        public static IQueryable<osm> All()
        {
            return CommonSettings.DbRepository.All<osm>().Where(a => a.delete_journal_id == null);
        }

        public static IQueryable<osm> ObjectsToPushSync(bool is4Close = true)
        {
            // Incident-level sheets with id 0 whose signature_customer equals the flag; the
            // default true selects signed ones.
            return All().Where(t => t.id == 0 && t.signature_customer == is4Close && t.time_flow_id == null);
        }

        public static osm ObjectsToPushSync(time_flow timeFlowObject)
        {
            return All().Where(t => t.id == 0 && t.time_flow_id == timeFlowObject).FirstOrDefault();
        }

        public static osm FindTimeFlowOsm(time_flow timeFlowObject)
        {
            var incident = timeFlowObject.c_incident_id;
            return All().Where(o => o.c_incident_id == incident && o.time_flow_id == timeFlowObject).FirstOrDefault();
        }
        
        public static osm FindTimeFlowOpenOsm(time_flow timeFlowObject)
        {
            var incident = timeFlowObject.c_incident_id;
            // The closed check reads the given time flow, not the sheet, so when its
            // closed_state_helper is true no sheet matches.
            return All().Where(o => o.c_incident_id == incident && o.time_flow_id == timeFlowObject && timeFlowObject.closed_state_helper== false).FirstOrDefault();
        }

        public static osm FindCIncidentOsm(c_incident cincidentObject, bool is4Close = true)
        {
            // Searches incident-level sheets newest execution date first, so false yields the
            // latest unsigned sheet and true the latest signed one.
            return FindCIncidentOsm(cincidentObject).FirstOrDefault(o => o.signature_customer == is4Close);
        }

        public static IQueryable<osm> FindOsm(c_incident cincidentObject=null)
        {
            if (cincidentObject!=null)
            {
                return FindCIncidentOsm(cincidentObject);
            }

            // Without an incident, every sheet not bound to a time flow is returned, newest first.
            return All().Where(o => o.time_flow_id == null)
                .OrderByDescending(o => o.execution_date);
        }

        public static IQueryable<osm> FindCIncidentOsm(c_incident cincidentObject)
        {
            return All().Where(o => o.c_incident_id == cincidentObject && o.time_flow_id == null).OrderByDescending(o => o.execution_date);
        }

        public static IQueryable<osm> FindAllOpenOsm(c_incident cincidentObject)
        {
            // There is no time_flow_id filter here, so the incident's time-flow sheets are
            // included too.
            return All().Where(o => o.c_incident_id == cincidentObject && o.signature_customer == false && o.signature_failure_reason_id==null);
        }

        public static string GetNextOsmNumber(c_incident cincidentObj)
        {
            var i = TimeFlowRepository.GetNextTimeFlowNumberIndex(cincidentObj);
            // Example: incident number 240, device number 3 and index 7 give "240-3-007"; indexes
            // above 999 simply get more digits.
            return $"{cincidentObj.number}-{DeviceConfig.DeviceNumber}-{i.ToString("D3")}";
        }

        public static osm FindOrCreateOsm(time_flow timeFlowObject, bool withSave = true)
        {
            var osmobj = FindTimeFlowOsm(timeFlowObject);
            if (osmobj == null)
            {
                // The sheet number is copied from the time flow's number rather than generated.
                var nextOsmNumber = timeFlowObject.number;
                osmobj = new osm
                {
                    company_id = timeFlowObject.company_id,
                    id = 0,
                    c_incident_id = timeFlowObject.c_incident_id,
                    time_flow_id = timeFlowObject,
                    sheet_number = nextOsmNumber,

                    execution_date = DateTimeOffset.Now,
                    signature_customer = false
                };
                // With withSave false, the new sheet is returned unsaved; a second call then finds
                // nothing and builds another one.
                if (withSave)
                {
                    SaveOsmObject(osmobj);
                }
            }
            return osmobj;
        }

        public static osm FindOrCreateOsm(c_incident cincidentObject, bool withSave = true)
        {
            // If the incident has no unsigned incident-level sheet, a new one is built with a
            // freshly drawn number.
            var osmobj = FindCIncidentOsm(cincidentObject, false);
            if (osmobj == null)
            {
                var nextOsmNumber = GetNextOsmNumber(cincidentObject);
                osmobj = new osm
                {
                    company_id = cincidentObject.company_id,
                    id = 0,
                    c_incident_id = cincidentObject,
                    time_flow_id = null,
                    sheet_number = nextOsmNumber,

                    execution_date = DateTimeOffset.Now,
                    signature_customer = false
                };
                if (withSave)
                {
                    SaveOsmObject(osmobj);
                }
            }
            return osmobj;
        }

        public static osm SaveOsmObject(osm osmObj)
        {
            var objsRepository = CommonSettings.DbRepository;
            using (var tableTransaction = objsRepository.BeginWrite())
            {
                // SaveObj runs inside a write transaction that is committed here, and the same
                // instance is returned.
                objsRepository.SaveObj(osmObj);
                tableTransaction.Commit();
            }
            return osmObj;
        }

        public static void DeleteTimeFlowItems(time_flow timeFlowObject)
        {
            var objsRepository = CommonSettings.DbRepository;
            var osmObjList = All().Where(p => p.time_flow_id == timeFlowObject);
            if (osmObjList.Any())
            {
                // Each sheet's positions go first, in their own transaction per sheet, and then
                // all the sheets go in one further transaction.
                foreach (var osmObj in osmObjList)
                {
                    OsmPosRepository.DeleteOsmPosItems(osmObj);
                }

                using (var tableTransaction = objsRepository.BeginWrite())
                {
                    foreach (var osmObj in osmObjList)
                    {
                        objsRepository.Remove(osmObj);
                    }

                    tableTransaction.Commit();
                }
            }
        }

        public static void DeleteOsmItems(c_incident cIncidentObj)
        {
            // Each incident-level sheet is handed to the per-sheet overload, which opens its own
            // transactions.
            var objList = All().Where(p => p.time_flow_id == null && p.c_incident_id == cIncidentObj);
            if (objList.Any())
            {
                foreach (var osmObj in objList)
                {
                    DeleteOsmItems(osmObj);
                }
            }

        }
        public static void DeleteOsmItems(osm osmObject)
        {
            // Matches by uid among sheets without a time flow, so passing a time-flow sheet
            // deletes nothing.
            var objList = All().Where(p => p.time_flow_id == null && p.uid == osmObject.uid);
            if (objList.Any())
            {
                foreach (var osmObj in objList)
                {
                    OsmPosRepository.DeleteOsmPosItems(osmObj);
                }

                var objsRepository = CommonSettings.DbRepository;
                using (var tableTransaction = objsRepository.BeginWrite())
                {
                    foreach (var osmObj in objList)
                    {
                        objsRepository.Remove(osmObj);
                    }

                    tableTransaction.Commit();
                }
            }
        }
    }
}
