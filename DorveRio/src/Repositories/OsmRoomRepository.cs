/*
 * Serves osm_room records that have no delete journal entry. Search returns only the rooms of the
 * c_incident passed as context.AdditionalObj, narrowed by each search word on the name and ordered
 * by id, then name. Without that incident it returns an empty result. Other methods count rooms
 * per incident, list rooms with id 0, and find a room by exact name.
 */
using Realms;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Utilities.HelpClass;
using System.Linq;

namespace DorveRio.Repositories
{
    public class OsmRoomRepository : IPageRepository<osm_room>
    {
        public IQueryable<osm_room> All()
        {
            return CommonSettings.DbRepository.All<osm_room>().Where(a => a.delete_journal_id == null);
        }

        public IQueryable<osm_room> Search(SearchContext context)
        {
            // AdditionalObj is cast directly, so it must be null or a c_incident.
            var incident_obj = (c_incident)context?.AdditionalObj;
            if (incident_obj != null)
            {
                var query = All().Where(o => o.c_incident_id == incident_obj);
                if (!string.IsNullOrEmpty(context?.SearchText))
                {
                    var searchParts = HelperClass.GetSplitWord(context.SearchText, true);
                    foreach (var searchWord in searchParts)
                    {
                        System.Linq.Expressions.Expression<System.Func<osm_room, bool>> predicate = o => o.name.Contains(searchWord, System.StringComparison.OrdinalIgnoreCase);
                        query = query.Where(predicate);
                    }
                }
                return query.OrderBy(a => a.id).ThenBy(a => a.name);
            }
            else
            {
                return Enumerable.Empty<osm_room>().AsQueryable();
            }
        }

        public IQueryable<osm_room> ObjectsToPushSync()
        {
            return All().Where(a => a.id == 0);
        }

        public osm_room GetLastOsmRoom(time_flow timeFlowObject)
        {
            // The room is taken from the latest osm_pos of the time_flow. With no such position
            // the result is null.
            var osmPos = OsmPosRepository.GetLastOsmPos(timeFlowObject);
            if (osmPos != null)
            {
                return osmPos.osm_room_id;
            }
            return null;
        }

        public int GetOsmRoomCount(c_incident cIncidentObj)
        {
            return All().Where(a => a.c_incident_id == cIncidentObj).Count();
        }

        public osm_room CheckNewOsmRoom(c_incident cIncidentObj, string nameText)
        {
            osm_room foundedObj = null;
            string nameTextLower = nameText.ToLower();
            // The query narrows to names containing the text, and the loop then keeps only an
            // exact case-insensitive match. For example, "Hall" returns "hall" but not "Hallway";
            // with no exact match the result is null.
            foreach(var dObj in All().Where(a => a.c_incident_id == cIncidentObj && a.name.Contains(nameText, System.StringComparison.OrdinalIgnoreCase)))
            {
                if (dObj.name.ToLower() == nameTextLower)
                {
                    return dObj; 
                }
            }
            return foundedObj;
        }

        public IQueryable <osm_room> GetNewOsmRoomList(c_incident cIncidentObj)
        {
            return All().Where(a => a.id == 0 && a.c_incident_id == cIncidentObj);
        }

        public string GetObjectValue(object objectInfo)
        {
            return (objectInfo as osm_room).name;
        }
    }
}
