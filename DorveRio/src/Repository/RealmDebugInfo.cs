/*
 * Reports the state of the inherited Realm instance as strings for display. These are the
 * configured schema version, the number of object types in the schema, whether the instance is
 * closed, and the database file path.
 */
using Realms;
using DorveRio.Common;

namespace DorveRio.Repository
{
    public class RealmDebugInfo : RealmTableRepository
    {
        public string GetSchemaVersion()
        {
         return GetRealm().Config.SchemaVersion.ToString();
        }

        public string GetSchemaCount()
        {
            return GetRealm().Schema.Count.ToString();
        }

        public string GetRealmStatus()
        {
            return GetRealm().IsClosed.ToString();
        }

        public string GetDatabasePath()
        {
            return GetRealm().Config.DatabasePath;
        }
    }
}
