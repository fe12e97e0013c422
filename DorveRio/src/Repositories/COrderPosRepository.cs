/*
 * Queries live order positions from the shared repository and resolves the order linked to a
 * boq_pos through the order position that references it.
 */
using System.Linq;
using DorveRio.Common;
using DorveRio.Do;
using Calnotor.TableObjects;

namespace DorveRio.Repositories
{
    public static class COrderPosRepository
    {
        #region Query
        /// <summary>
        /// All objects
        /// </summary>
        /// <returns>The all.</returns>
        public static IQueryable<c_order_pos> All()
        {
            return CommonSettings.DbRepository
                .All<c_order_pos>()
                .Where(a => a.delete_journal_id == null);
        }

        public static IQueryable<c_order_pos> ObjectsToPushSync()
        {
            // Selects live positions whose id is still 0.
            return All().Where(t => t.id == 0);
        }

        public static c_order GetCOrderFromPos(boq_pos boqPosObject)
        {
            // Takes the first live position pointing at the given boq_pos; when there is none, the
            // null-conditional yields null instead of throwing.
            var cOrderPosObject = All().FirstOrDefault(a => a.boq_pos_id == boqPosObject);
            return cOrderPosObject?.c_order_id;
        }

        #endregion Query
    }
}
