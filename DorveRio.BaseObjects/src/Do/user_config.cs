/*
 * Realm-persisted per-user configuration row linking an indexed id to a user; Repository is
 * [Ignored] and not stored.
 */
using Realms;
using DorveRio.BaseObjects.Base;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
    public class user_config : RealmObject, ILocalAppTable
    {
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        [Indexed]
        public long id { get; set; }

        public user user_id { get; set; }
    }
}
