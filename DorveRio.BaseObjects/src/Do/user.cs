/*
 * Realm-persisted user with an indexed id, a username, a pin string with a savepin flag, an
 * address link and a delete_journal link; Repository is [Ignored] and not stored.
 */
using Realms;
using DorveRio.BaseObjects.Base;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
    public class user : RealmObject, IPublicTable
    {
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        [Indexed]
        public long id { get; set; }

        public address address_id { get; set; }

        public string username { get; set; }

        public string pin { get; set; }

        public bool savepin { get; set; }

        public delete_journal delete_journal_id { get; set; }
    }
}
