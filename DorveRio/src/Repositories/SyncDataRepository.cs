/*
 * Records, per table type, when data was last fetched and last pushed, storing one sync_data row
 * per type keyed by the type's simple Name. Readers fall back to DateTimeOffset.MinValue when no
 * row exists, so a table that has never synced compares earlier than any real timestamp. Writers
 * get or create the row through GetLastSyncDataObj, set one timestamp and save it with the shared
 * CommonSettings.DbRepository, inside a write transaction unless the caller already holds one.
 */
using DorveRio.Common;
using DorveRio.Do;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Calnotor.TableObjects;

namespace DorveRio.Repositories
{
    public static class SyncDataRepository
    {
        public static IQueryable<sync_data> All() => CommonSettings.DbRepository.All<sync_data>();

        public static DateTimeOffset GetLastFetchDate(Type tableType)
        {
            var syncData = GetLastSyncDataObj(tableType);
            // A missing row yields MinValue rather than null, so callers can compare the result
            // without a null check.
            return syncData?.last_fetch ?? DateTimeOffset.MinValue;
        }

        public static DateTimeOffset GetLastPushDate(Type tableType)
        {
            var syncData = GetLastSyncDataObj(tableType);
            return syncData?.last_push ?? DateTimeOffset.MinValue;
        }

        public static void SaveLastFetchDate(Type tableType, DateTimeOffset date)
        {
            using (var sqlTransaction = CommonSettings.DbRepository.BeginWrite())
            {
                // Passing true guarantees a non-null row, creating an unsaved one on first use
                // that SaveObj then persists.
                var syncData = GetLastSyncDataObj(tableType, true);
                syncData.last_fetch = date;
                CommonSettings.DbRepository.SaveObj(syncData);
                sqlTransaction.Commit();
            }
        }

        public static void SaveLastPushDate(Type tableType, DateTimeOffset date)
        {
            using (var sqlTransaction = CommonSettings.DbRepository.BeginWrite())
            {
                var syncData = GetLastSyncDataObj(tableType, true);
                syncData.last_push = date;
                CommonSettings.DbRepository.SaveObj(syncData);
                sqlTransaction.Commit();
            }
        }

        /// <summary>
        /// With startTransaction false the write joins whatever transaction the caller already
        /// holds, so several saves can commit together; nothing is committed here.
        /// </summary>
        public static void SaveLastPushDate(Type tableType, DateTimeOffset date, bool startTransaction)
        {
            if (startTransaction)
            {
                SaveLastPushDate(tableType, date);
            }
            else
            {
                var syncData = GetLastSyncDataObj(tableType, true);
                syncData.last_push = date;
                CommonSettings.DbRepository.SaveObj(syncData);
            }
        }

        public static void RemoveSyncData(Type tableType)
        {
            using (var sqlTransaction = CommonSettings.DbRepository.BeginWrite())
            {
                var syncData = GetLastSyncDataObj(tableType, false);
                // When no row exists there is nothing to delete, so the method returns before
                // Remove and Commit.
                if (syncData == null) return;
                CommonSettings.DbRepository.Remove(syncData);
                sqlTransaction.Commit();
            }
        }

        private static sync_data GetLastSyncDataObj(Type tableType, bool createIfNotExists = false)
        {
            if (tableType == null)
            {
                throw new ArgumentNullException(nameof(tableType));
            }
            // Only types implementing ITableWithID are accepted; any other type raises
            // ArgumentOutOfRangeException before the database is queried.
            if (!typeof(DorveRio.BaseObjects.Base.ITableWithID).GetTypeInfo().IsAssignableFrom(tableType.GetTypeInfo()))
            {
                throw new ArgumentOutOfRangeException(nameof(tableType));
            }

            // Rows are matched on Type.Name only, so the namespace plays no part; SingleOrDefault
            // throws if two rows share the same name.
            var objectToReturn = All().SingleOrDefault(s => s.name == tableType.Name);
            if (objectToReturn == null && createIfNotExists)
            {
                objectToReturn = new sync_data() { name = tableType.Name };
            }

            return objectToReturn;
        }
    }
}
