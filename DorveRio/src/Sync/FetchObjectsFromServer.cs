/*
 * Pulls table data from the server one table at a time and stores it locally, reporting progress
 * through ProgressChanged. Fetch walks a list of table types in order and calls FetchObjects for
 * each, stopping at the first failure; FetchConversation does the same for the three conversation
 * tables. FetchObjects sends one WSFetchDto per table carrying the last saved fetch time. It keeps
 * requesting further pages while a page holds at least 100 objects, and only then saves the server
 * time of the first response. Received objects are written to the local database when the message
 * list executes its messages after each request.
 */
using DorveRio.Repositories;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace DorveRio.Sync
{
    /// <summary>
    /// Diese Klasse holt die Tabellen-Daten im Hintergrund vom Server.
    /// </summary>
    public class FetchObjectsFromServer
    {
        // Objects die synchronisiert werden sollen
        readonly IReadOnlyList<Type> m_TablesToFetch = new List<Type>
        {
            typeof(Do.signature_failure_reason),
            typeof(Do.time_type),
            typeof(Do.overtime_type),
            typeof(Do.address_title),
            typeof(Do.address),
            typeof(Do.address_contact),
            typeof(Do.address_rel),
            typeof(Do.catalog),
            typeof(Do.article_unit),
            typeof(Do.article_work_tag),
            typeof(Do.article),
            typeof(Do.article_ident),
            typeof(Do.company),
            typeof(Do.customer),
            typeof(Do.supplier),
            typeof(Do.employee),
            typeof(Do.employee_cost),
            typeof(Do.stock),
            typeof(Do.stock_place),
            typeof(Do.stock_pos),
            typeof(Do.rich_text_template),
            typeof(Do.service_agreement),

            typeof(Do.service_object),
            typeof(Do.service_object_device),
            typeof(Do.service_object_maintenance),

            typeof(Do.c_incident),
            typeof(Do.c_offer),
            typeof(Do.c_offer_pos),
            typeof(Do.c_order),
            typeof(Do.c_order_pos),        
            typeof(Do.c_incident_service_object_measure),   
            typeof(Do.osm_room),

            typeof(Do.scheduler_resource), 
            typeof(Do.scheduler_resource_user),
            typeof(Do.scheduler_category),
            typeof(Do.scheduler_appointment),
            typeof(Do.scheduler_task),
            typeof(Do.scheduler_task2resource),

            typeof(Do.file),
            typeof(Do.file_ref),
            typeof(Do.article_account_transfer),
         };

        /// <summary>
        /// Every call receives the same SyncProgressInfo instance, updated in place, so a
        /// subscriber that keeps it will see later values.
        /// </summary>
        public Action<SyncProgressInfo> ProgressChanged { get; set; }
        /// <summary>
        /// Gives each table's share of 100, rounded to two decimals; with 3 tables, 100/3 gives
        /// 33.33. An empty list divides by zero and yields infinity.
        /// </summary>
        double GetFetchPercent(IReadOnlyList<Type> toFetchList)
        {
            int tableCount = toFetchList.Count;
            double percent = 100d / tableCount;            
            return Math.Round(percent, 2);
        }

        /// <summary>
        /// Fetches the default table list. Passing withArticle as false skips the article table.
        /// </summary>
        public bool Fetch(out string errorMsg, bool withArticle)
        {
            return Fetch(out errorMsg, m_TablesToFetch, withArticle);
        }

        /// <summary>
        /// Returns true only if every table was fetched. On the first failure it returns false with
        /// errorMsg from FetchObjects, and later tables are not requested, so their last fetch
        /// times stay unchanged.
        /// </summary>
        public bool Fetch(out string errorMsg, IReadOnlyList<Type> tableTypeList, bool withArticle = true)
        {
            errorMsg = string.Empty;
            var syncProgress = new SyncProgressInfo
            {
                TableCount = tableTypeList.Count,
            };

            for (int i = 0; i < tableTypeList.Count; i++)
            {
                var tableType = tableTypeList[i];
                // A skipped article table still counts in TableCount and keeps its slot in
                // TableIndex, so the index jumps by two around it.
                if (!withArticle && tableType == typeof(Do.article))
                    continue;

                syncProgress.Table = tableType.Name;
                syncProgress.TableIndex = i + 1;
                syncProgress.ObjectCount = 0;
                syncProgress.ObjectsPerSecond = 0;
                // Reported before the request, so the subscriber sees the table name with zero
                // objects while that table loads.
                ProgressChanged?.Invoke(syncProgress);

                if (!FetchObjects(tableType, syncProgress, out errorMsg))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Fetches only the conversation tables, in a fixed order, with the same per-table flow and
        /// early return as Fetch.
        /// </summary>
        public bool FetchConversation(out string errorMsg)
        {
            errorMsg = string.Empty;

            IReadOnlyList<Type> tableTypeList = new List<Type>
            {
                typeof(Do.conversation),
                typeof(Do.conversation_user),
                typeof(Do.conversation_message),
               
            };

            var syncProgress = new SyncProgressInfo
            {
                TableCount = tableTypeList.Count,
            };

            for (int i = 0; i < tableTypeList.Count; i++)
            {
                var tableType = tableTypeList[i];
     

                syncProgress.Table = tableType.Name;
                syncProgress.TableIndex = i + 1;
                syncProgress.ObjectCount = 0;
                syncProgress.ObjectsPerSecond = 0;
                ProgressChanged?.Invoke(syncProgress);

                if (!FetchObjects(tableType, syncProgress, out errorMsg))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Throws for a null type or for one that does not implement ITableWithID. Returns false,
        /// with a message starting with the table name, on a transport exception, on server error
        /// text or when no server time arrives.
        /// </summary>
        bool FetchObjects(Type tableType, SyncProgressInfo progressInfo, out string errorMsg)
        {
            if (tableType == null)
                throw new ArgumentNullException("tableType");

            if (!typeof(DorveRio.BaseObjects.Base.ITableWithID).GetTypeInfo().IsAssignableFrom(tableType.GetTypeInfo()))
                throw new ArgumentOutOfRangeException("tableType");

            var lastFetchDate = SyncDataRepository.GetLastFetchDate(tableType);

            var msgList = new WSMessageList();
            // A MinValue date means no earlier fetch is stored, so LastFetch is sent as null.
            var fetchDto = new WSFetchDto(msgList)
            {
                ObjectType = tableType,
                LastFetch = (lastFetchDate == DateTimeOffset.MinValue ? (DateTimeOffset?)null : lastFetchDate),
            };
            var sw = Stopwatch.StartNew();

            try
            {
                // SendRequest also executes the response messages, so WSFetchDto.Execute writes
                // this page to the local database before the checks below run.
                msgList.SendRequest();
            }
            catch (Exception e)
            {
                errorMsg = tableType.Name + "\n" + e.Message;
                return false;
            }

            if (!string.IsNullOrEmpty(fetchDto.ErrorText))
            {
                errorMsg = tableType.Name + "\n" + fetchDto.ErrorText;
                return false;
            }
            // A default ServerTime counts as no connection, even when no exception was thrown and
            // no error text came back.
            if (fetchDto.ServerTime == default(DateTimeOffset))
            {
                errorMsg = tableType.Name + "\nKeine Verbindung zum Datenserver.";
                return false;
            }

            progressInfo.ObjectCount = fetchDto.Objects?.Count ?? 0;
            // Objects per second since the stopwatch started; for example, 100 objects after 500
            // ms gives 200.
            progressInfo.ObjectsPerSecond = Convert.ToDouble(progressInfo.ObjectCount) / (sw.ElapsedMilliseconds / 1000.0);
            ProgressChanged?.Invoke(progressInfo);

            // solange succesive requests senden, bis kein neuer Record zurück kommt.
            // wenn zuwenig objekte zurückkommen, ist die Tabelle komplett gesynct
            var now = fetchDto.ServerTime;
            // A page of 100 or more objects may not be the last, so the same DTO is sent again
            // from NextStartId. A smaller page, or null Objects, ends the loop. If the server
            // sends pages of 100, then 230 rows take three requests returning 100, 100 and 30.
            while (fetchDto.Objects?.Count >= 100)
            {                
                fetchDto.StartId = fetchDto.NextStartId;               

                try
                {
                    msgList.SendRequest();
                }
                catch (Exception e)
                {
                    errorMsg = tableType.Name + "\n" + e.Message;
                    return false;
                }

                // Later pages are checked only for error text; the ServerTime check is not
                // repeated here.
                if (!string.IsNullOrEmpty(fetchDto.ErrorText))
                {
                    errorMsg = tableType.Name + "\n" + fetchDto.ErrorText;
                    return false;
                }

                // The count accumulates across pages, so progress shows the running total for this
                // table.
                progressInfo.ObjectCount += fetchDto.Objects?.Count ?? 0;
                progressInfo.ObjectsPerSecond = Convert.ToDouble(progressInfo.ObjectCount) / (sw.ElapsedMilliseconds / 1000.0);
                ProgressChanged?.Invoke(progressInfo);
            }

            // Saved only after all pages succeed, using the first response's time. A failure
            // partway through a table keeps the old date, so the next run requests that table
            // again from the same point.
            SyncDataRepository.SaveLastFetchDate(tableType, now);            
            // ErrorText is null or empty here, since any text would have returned false earlier.
            errorMsg = fetchDto.ErrorText;

            return true;
        }
    }

    /// <summary>
    /// Progress snapshot reused for a whole fetch run. Table and the 1-based TableIndex change per
    /// table, while ObjectCount and ObjectsPerSecond change per page.
    /// </summary>
    public class SyncProgressInfo
    {
        public string Table { get; set; }
        public int TableIndex { get; set; }
        public int TableCount { get; set; }
        public long ObjectCount { get; set; }
        public double ObjectsPerSecond { get; set; }
    }
}
