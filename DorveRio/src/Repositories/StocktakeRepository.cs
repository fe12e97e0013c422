/*
 * Reads and creates stocktake headers per stock. FindStocktake returns the first open stocktake of
 * a stock, and CreateStocktakeObject saves a new open one in its own write transaction, so a
 * caller can look one up first and create one when the lookup gives null.
 */
using System;
using System.Linq;
using Calnotor.BO;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;
using DorveRio.Common;
using DorveRio.Do;

namespace DorveRio.Repositories
{
    public static class StocktakeRepository
    {
        public static IQueryable<stocktake> All()
        {
            return CommonSettings.DbRepository.All<stocktake>().Where(a=> a.delete_journal_id == null);
        }

        public static IQueryable<stocktake> ObjectsToPushSync(ClosedStateType IsClose = ClosedStateType.Closed)
        {
            var state = IsClose.ToString();
            return All().Where(a => a.id == 0 && a.closed_state_helper == state);
        }

        public static stocktake FindStocktake(stock stockId)
        {
            // The literal "Open" must stay equal to ClosedStateType.Open.ToString(), which
            // CreateStocktakeObject writes into closed_state_helper.
            return All().Where(a => a.stock_id == stockId && a.closed_state_helper == "Open").FirstOrDefault();
        }

        public static stocktake CreateStocktakeObject(stock stockId)
        {
            var obj = new stocktake
            {
                stock_id = stockId,
                start_date = DateTimeOffset.Now,
                closed_state_helper = ClosedStateType.Open.ToString(),
                company_id = stockId.company_id
            };

            using (ITableTransaction writer = CommonSettings.DbRepository.BeginWrite())
            {
                CommonSettings.DbRepository.SaveObj(obj);
                writer.Commit();
            }

            return obj;
        }
    }
}
