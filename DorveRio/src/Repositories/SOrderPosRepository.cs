/*
 * Reads and deletes order positions (s_order_pos) held in CommonSettings.DbRepository, and skips
 * rows whose delete_journal_id is set. ObjectsToPushSync and DeleteSOrderPosItems both select the
 * positions that belong to one s_order header.
 */
using System.Linq;
using Calnotor.BO;
using Calnotor.TableObjects;
using Calnotor.ERP.Shared;
using DorveRio.Common;
using DorveRio.Do;

namespace DorveRio.Repositories
{
    public static class SOrderPosRepository
    {
        public static IQueryable<s_order_pos> All()
        {
            return CommonSettings.DbRepository.All<s_order_pos>().Where(a=> a.delete_journal_id == null);
        }

        public static IQueryable<s_order_pos> ObjectsToPushSync(s_order sOrderObj)
        {
            return All().Where(t => t.s_order_id == sOrderObj);
        }

        /// <summary>
        /// Alle zum übergebenen Kopfsatz gehörenden Positionen löschen.
        /// </summary>
        public static void DeleteSOrderPosItems(s_order sOrderObject)
        {
            var items = All().Where(p => p.s_order_id == sOrderObject);
            var delRepo = CommonSettings.DbRepository;

            using (ITableTransaction writer = delRepo.BeginWrite())
            {
                foreach (s_order_pos item in items)
                {
                    // A linked boq_pos is removed with its position only when it is set and
                    // attached to the store (IsManaged). All removals are committed together at
                    // the end.
                    if (item.boq_pos_id != null && item.boq_pos_id.IsManaged)
                    {
                        delRepo.Remove(item.boq_pos_id);
                    }
                    delRepo.Remove(item);
                }

                writer.Commit();
            }
        }
    }
}
