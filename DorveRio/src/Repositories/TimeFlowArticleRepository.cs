/*
 * Queries and deletes the time_flow_article rows linked to a given time_flow, and finds linked
 * articles that require ident numbers but have none entered.
 */
using DorveRio.Common;
using DorveRio.Do;
using System.Collections.Generic;
using System.Linq;
using Calnotor.TableObjects;

namespace DorveRio.Repositories
{
    public static class TimeFlowArticleRepository
    {
        public static IQueryable<time_flow_article> All() => CommonSettings.DbRepository.All<time_flow_article>();

        /// <summary>
        /// Rows are matched by comparing their time_flow_id reference with the passed time_flow
        /// object.
        /// </summary>
        public static IQueryable<time_flow_article> ObjectsToPushSync(time_flow timeFlowObject) => All().Where(t => t.time_flow_id == timeFlowObject);

        public static IQueryable<time_flow_article> GetTimeFlowArticleRequiredIdentNumber(time_flow timeFlowObject)
        {
            var list = new List<time_flow_article>();
            var timeFlowArticles = All().Where(t => t.time_flow_id == timeFlowObject && t.article_id != null);

            // The ident_number_required check runs in memory over the enumerated rows, and the
            // list is wrapped with AsQueryable, so later operators on the result also run in
            // memory rather than in the database.
            if (timeFlowArticles.Any())
            {
                foreach (var t in timeFlowArticles)
                {
                    if (t.article_id.ident_number_required && string.IsNullOrEmpty(t.article_ident_numbers))
                    {
                        list.Add(t);
                    }
                }
            }

            return list.AsQueryable();
        }
        public static void DeleteTimeFlowItems(time_flow timeFlowObj)
        {
            var timeFlowArticles = All().Where(p => p.time_flow_id == timeFlowObj);

            // All removals happen in one write transaction committed after the loop; when no rows
            // match, no transaction is opened.
            if (timeFlowArticles.Any())
            {
                var sqllite = CommonSettings.DbRepository;
                using (var sqlTransaction = sqllite.BeginWrite())
                {
                    foreach (var timeFlowArticleObj in timeFlowArticles)
                    {
                        sqllite.Remove(timeFlowArticleObj);
                    }
                    sqlTransaction.Commit();
                }
            }
        }
    }
}
