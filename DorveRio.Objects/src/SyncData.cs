/*
 * Names the three sync_data columns as FieldPropertyInfo values. Unlike every other class here it
 * has no id, company_id or delete_journal_id entry, only name, last_fetch and last_push.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    /// <summary>
    /// field metadata about sync_data
    /// </summary>
    public static class SyncData
    {
        public static FieldPropertyInfo Name = new FieldPropertyInfo(typeof(sync_data), "name");

        public static FieldPropertyInfo LastFetch = new FieldPropertyInfo(typeof(sync_data), "last_fetch");

        public static FieldPropertyInfo LastPush = new FieldPropertyInfo(typeof(sync_data), "last_push");
    }
}
