/*
 * Helpers for the positions of a measurement sheet: one finds a duplicate entry before booking,
 * the other converts a stored quantity to hours and may rewrite it.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using Xamarin.Forms;
using Calnotor.TableObjects;
using System.Linq;
using System;

namespace DorveRio.Ui.Pages.OsmPage
{
    public static class OsmPosRecord
    {
        public static osm_pos GetDoubleOsmPos(osm osmObj)
        {
            var osmPosId = OsmPosRepository.GetOsmPosList(osmObj).OrderBy(a => a.boq_pos_id).ToList();
            foreach (var pos in osmPosId)
            {
                // A position is a duplicate when another list entry has the same boq_pos_id and
                // osm_room_id. The first such position in boq_pos_id order is returned, otherwise
                // null.
                if (osmPosId.Except(new[] { pos }).Any(p => p.boq_pos_id.Equals(pos.boq_pos_id) && p.osm_room_id.Equals(pos.osm_room_id)))
                {
                    return pos;
                }
            }

            return null;
        }

        public static double UpdateOsmPosTimeQuantity(osm_pos osmPosObj)
        {
            // Quantity / 3600 is rounded to two decimals, e.g. 7200 gives 2. If a positive
            // quantity such as 10 rounds to 0, then 10 is taken as hours and saved as quantity
            // 36000 with formula "36000", and 10 is returned.
            var hour = Math.Round(osmPosObj.quantity / 3600, 2);
            if (hour == 0 && osmPosObj.quantity > 0)
            {
                hour = osmPosObj.quantity;
                using (ITableTransaction transaction = CommonSettings.DbRepository.BeginWrite())
                {
                    osmPosObj.quantity = hour * 3600;
                    osmPosObj.calculation_formula = (hour * 3600).ToString();
                    CommonSettings.DbRepository.SaveObj(osmPosObj);
                    transaction.Commit();
                }
            }
            return hour;
        }
    }
}
