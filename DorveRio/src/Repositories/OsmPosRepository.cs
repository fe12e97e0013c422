/*
 * Reads and deletes sheet positions (osm_pos rows) in the shared database, and its lookups skip
 * rows that have a delete_journal_id. Positions are found by sheet, time flow, incident, room and
 * boq position. The incident and time-flow overloads first resolve the sheet through OsmRepository
 * and then search by that sheet. The quantity sums convert employee positions with a division by
 * 3600 per row, and the delete helpers work with OsmRepository so that positions are removed
 * before, or independently of, their sheet.
 */
using System;
using System.Linq;
using DorveRio.Common;
using DorveRio.Do;
using Calnotor.ERP.Shared;

namespace DorveRio.Repositories
{
    public static class OsmPosRepository
    {
        public static IQueryable<osm_pos> All()
        {
            return CommonSettings.DbRepository.All<osm_pos>().Where(o => o.delete_journal_id == null);
        }

        public static IQueryable<osm_pos> ObjectsToPushSync(osm osmObject)
        {
            // Only rows with id 0 for this sheet, ordered by room.
            return All().Where(o => o.id == 0 && o.osm_id == osmObject).OrderBy(o => o.osm_room_id);
        }

        public static osm_pos GetOsmPos(osm_room roomId)
        {
            // This tests the room's own id, not the row's: for any room whose id is not 0, nothing
            // matches and null is returned.
            return All().FirstOrDefault(o => o.osm_room_id == roomId && roomId.id == 0);
        }

        public static osm_pos GetOsmPos(osm osmObj, boq_pos boqPosObject)
        {
            // When several positions share the sheet and boq position, the last one in store order
            // is returned.
            return osmObj != null
                ? All().LastOrDefault(o => o.osm_id == osmObj && o.boq_pos_id == boqPosObject)
                : null;
        }

        public static osm_pos GetOsmPos(osm osmObj, boq_pos boqPosObject, osm_room osmRoomObject)
        {
            // A sheet that the realm does not manage, such as one built with withSave false, gives
            // null without a query.
            return osmObj != null && osmObj.IsManaged
                ? All().FirstOrDefault(o =>
                    o.osm_id == osmObj  && o.boq_pos_id == boqPosObject &&
                    o.osm_room_id == osmRoomObject)
                : null;
        }

        public static osm_pos GetOsmPos(time_flow timeFlowObject, boq_pos boqPosObject, osm_room osmRoomObject)
        {
            if (timeFlowObject != null)
            {
                return timeFlowObject.IsManaged
                    ? All().FirstOrDefault(o =>
                        o.time_flow_id == timeFlowObject && o.boq_pos_id == boqPosObject &&
                        o.osm_room_id == osmRoomObject)
                    : null;
            }

            // Without a time flow, this takes the first position with no time flow for this boq
            // position and room whose sheet has no customer signature; positions on signed sheets
            // are skipped.
            var qtyList = All().Where(o => o.time_flow_id == null && o.boq_pos_id == boqPosObject
                                                                  && o.osm_room_id == osmRoomObject);
            osm_pos osm_pos_obj = null;
            foreach (var o in qtyList)
            {
                if (!o.osm_id.signature_customer)
                {
                    osm_pos_obj = o;
                    break;
                }
            }

            return osm_pos_obj;
        }

        public static osm_pos GetOsmPos(time_flow timeFlowObject, boq_pos boqPosObject, osm osmObject = null)
        {
            if (osmObject != null)
            {
                return GetOsmPos(osmObject, boqPosObject);
            }
            // The time flow is dereferenced here, so a null time flow without an explicit sheet
            // throws; only an open sheet is looked up, so a closed time flow finds none.
            return timeFlowObject.IsManaged ? GetOsmPos(OsmRepository.FindTimeFlowOpenOsm(timeFlowObject), boqPosObject) : null;
        }
        
        public static osm_pos GetOsmPos(c_incident cincidentObject, boq_pos boqPosObject, osm osmObject = null)
        {
            if (osmObject != null)
            {
                return GetOsmPos(osmObject, boqPosObject);
            }
            // Uses the incident's latest unsigned incident-level sheet (FindCIncidentOsm with
            // false).
            return cincidentObject.IsManaged ? GetOsmPos(OsmRepository.FindCIncidentOsm(cincidentObject,false), boqPosObject) : null;
        }

        public static osm_pos GetLastOsmPos(time_flow timeFlowObject)
        {
            // The most recently modified position on the time flow's sheet, or null for a null or
            // unmanaged time flow.
            return timeFlowObject == null || timeFlowObject != null && !timeFlowObject.IsManaged ? null : GetOsmPosList(timeFlowObject).OrderByDescending(o => o.app_modified_date).FirstOrDefault();
        }

        public static IQueryable<osm_pos> GetOsmPosList(time_flow timeFlowObject)
        {
            var osm_obj = OsmRepository.FindTimeFlowOsm(timeFlowObject);
            if (osm_obj != null)
            {
                return All().Where(t => t.osm_id == osm_obj);
            }
            return Enumerable.Empty<osm_pos>().AsQueryable();
        }

        public static IQueryable<osm_pos> GetOsmPosList(time_flow timeFlowObject, c_incident cincidentObject, boq_pos boqPosObject)
        {
            // A non-null time flow takes precedence; otherwise the incident's latest unsigned
            // sheet is used.
            osm osm_obj = null;
            if (timeFlowObject != null)
            {
                osm_obj = OsmRepository.FindTimeFlowOsm(timeFlowObject);
            }
            else
            {
                osm_obj = OsmRepository.FindCIncidentOsm(cincidentObject, false);
            }

            if (osm_obj != null)
            {
                return All().Where(t => t.osm_id == osm_obj && t.boq_pos_id == boqPosObject);
            }

            return Enumerable.Empty<osm_pos>().AsQueryable();
        }


        public static IQueryable<osm_pos> GetOsmPosList(osm osmObject)
        {
            return All().Where(t => t.osm_id == osmObject);
        }

        public static double GetOsmPosSum(time_flow timeFlowObject, boq_pos boqPosObject)
        {
            return GetOsmPosSum(All().Where(t => t.boq_pos_id == boqPosObject
                                                && t.time_flow_id == timeFlowObject));
        }

        public static double GetOsmPosSum(boq_pos boqPosObject)
        {
            return GetOsmPosSum(All().Where(t => t.boq_pos_id == boqPosObject));
        }

        /// <summary>
        /// The same total over the given items, such as the rows listed for one sheet; the sums
        /// above are taken through it.
        /// </summary>
        public static double GetOsmPosSum(IQueryable<osm_pos> osmPosList)
        {
            var qty_sum = 0.0;
            foreach (var o in osmPosList)
            {
                // Employee positions (Empl_Int, Empl_Ext) are divided by 3600 and rounded per row
                // before adding: 5400 adds 1.5 and 100 adds 0.03. Other types add their quantity
                // unchanged.
                if (o.boq_pos_id.pos_type == BoqPosType.Empl_Int || o.boq_pos_id.pos_type == BoqPosType.Empl_Ext)
                {
                    qty_sum += Math.Round(o.quantity / 3600, 2);
                }
                else
                {
                    qty_sum += o.quantity;
                }
            }

            return qty_sum;
        }

        /// <summary>
        /// Sums raw quantities, without the 3600 conversion, over every open sheet of the incident,
        /// meaning unsigned and without a failure reason; a null incident gives 0.
        /// </summary>
        public static double GetOldOsmPosQuantity(c_incident cincidentObject, boq_pos boqPosObject)
        {
            if (cincidentObject == null)
            {
                return 0;
            }

            var totalQty = 0.0;
            var osm_objs = OsmRepository.FindAllOpenOsm(cincidentObject);

            foreach (var osmObj in osm_objs)
            {
                var osm_pos_objects = All().Where(o => o.osm_id == osmObj && o.boq_pos_id == boqPosObject);
                foreach (var o in osm_pos_objects)
                {
                    totalQty += o.quantity;
                }
            }

            return totalQty;
        }

        public static void CheckForOsmDelete(time_flow timeFlowObject)
        {
            var osmobj = OsmRepository.FindTimeFlowOsm(timeFlowObject);
            if (osmobj == null)
            {
                return;
            }

            // Only positions with id 0 are counted; if none remain, the sheet itself is removed,
            // and positions with any other id do not keep it.
            var osmPosObjects = ObjectsToPushSync(osmobj);
            if (!osmPosObjects.Any())
            {
                using (var tableTransaction = CommonSettings.DbRepository.BeginWrite())
                {
                    CommonSettings.DbRepository.Remove(osmobj);
                    tableTransaction.Commit();
                }
            }
        }

        public static void DeleteOsmPosItems(osm osmObject)
        {
            var osmPosObjList = All().Where(p=>p.osm_id==osmObject);
            // The Any check avoids opening a write transaction when there is nothing to remove;
            // all positions of the sheet go in one commit.
            if (osmPosObjList.Any())
            {
                var objsRepository = CommonSettings.DbRepository;
                using (var tableTransaction = objsRepository.BeginWrite())
                {
                    foreach (var o in osmPosObjList)
                    {
                        objsRepository.Remove(o);
                    }

                    tableTransaction.Commit();
                }
            }
        }
    }
}
