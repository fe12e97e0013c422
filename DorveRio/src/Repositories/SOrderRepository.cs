/*
 * Manages s_order headers per incident and supplier. GetOpenSOrder looks up the single open header
 * for an incident and supplier pair, and FindOrCreateObject falls back to CreateSOrder, which
 * saves a new open header in its own write transaction. ObjectsToPushSync picks headers with id 0
 * in a given closed state. DeleteSOrderItems removes an incident's positions through
 * SOrderPosRepository before it removes the headers. All queries skip rows that have a
 * delete_journal_id.
 */
using System.Linq;
using Calnotor.BO;
using Calnotor.TableObjects;
using Calnotor.ERP.Shared;
using DorveRio.Common;
using DorveRio.Do;

namespace DorveRio.Repositories
{
    public static class SOrderRepository
    {
        public static IQueryable<s_order> All()
        {
            return CommonSettings.DbRepository.All<s_order>().Where(a=> a.delete_journal_id == null);
        }

        public static IQueryable<s_order> ObjectsToPushSync(ClosedStateType IsClose = ClosedStateType.Closed)
        {
            // The enum is turned into a string before the query, because the predicate compares
            // against the closed_state_helper text column. With the default Closed, only closed
            // headers with id 0 are returned.
            var state = IsClose.ToString();
            return All().Where(t => t.id == 0 && t.closed_state_helper == state);
        }

        public static IQueryable<s_order> GetObjects(c_incident c_incidentObject)
        {
            return All().Where(t => t.commission_c_incident_id == c_incidentObject).OrderByDescending(t => t.create_date);
        }

        public static s_order CreateSOrder(c_incident c_incidentObject, supplier liefObj)
        {
            var dbRepo = CommonSettings.DbRepository;
            dbRepo.All<company>().First();

            var obj = new s_order()
            {
                company_id = c_incidentObject.company_id,
                mode_of_shipment = ModeOfShipmentType.None,
                commission_c_incident_id = c_incidentObject,
                closed_state = ClosedStateType.Open,
                supplier_id = liefObj,
                s_order_number = CommonSettings.DorveRioBaseName
            };

            using (ITableTransaction writer = DorveRio.Common.CommonSettings.DbRepository.BeginWrite())
            {
                dbRepo.SaveObj(obj);
                writer.Commit();
            }

            return obj;
        }

        public static s_order GetOpenSOrder(c_incident c_incidentObj, supplier supplierObj)
        {
            var state = ClosedStateType.Open.ToString();
            var query = All().Where(t => t.commission_c_incident_id == c_incidentObj && t.supplier_id == supplierObj  && t.closed_state_helper == state);
            // SingleOrDefault throws if more than one open header exists for the same incident and
            // supplier, so at most one is expected. When none exists, the result is null.
            s_order obj = query.SingleOrDefault();

            if (obj != null)
                return obj;

            return null;
        }

        public static s_order FindOrCreateObject(c_incident c_incidentObj, supplier supplierObj)
        {
            var obj = GetOpenSOrder(c_incidentObj, supplierObj);

            if (obj == null)
                return CreateSOrder(c_incidentObj, supplierObj);

            return obj;
        }

        /// <summary>
        /// Kopfsätze und Positionen zum übergebenen Incident löschen.
        /// </summary>
        public static void DeleteSOrderItems(c_incident c_incidentObject)
        {
            var items = All().Where(p => p.commission_c_incident_id == c_incidentObject);
            var delRepo = CommonSettings.DbRepository;

            foreach (s_order item in items)
            {
                // Each call opens its own write transaction, so positions are removed order by
                // order before the headers are removed in the single transaction below.
                SOrderPosRepository.DeleteSOrderPosItems(item);
            }

            using (ITableTransaction writer = delRepo.BeginWrite())
            {
                foreach (s_order item in items)
                {
                    delRepo.Remove(item);
                }

                writer.Commit();
            }
        }
    }
}
