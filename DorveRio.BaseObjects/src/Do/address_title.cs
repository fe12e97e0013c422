/*
 * Defines a Realm-persisted title record with an indexed id and title text, without the uid,
 * creation and modification fields the address classes carry.
 */
using Realms;
using System;
using Calnotor.TableObjects;
using DorveRio.BaseObjects.Base;

namespace DorveRio.Do
{
    [Preserve(true, false)]
    public class address_title : RealmObject, IPublicTable, ITableWithID, ITableObject
    {
        [Ignored]
        public ITableRepository Repository
        {
            get;
            internal set;
        }

        [Indexed]
        public Int64 id { get; set; }
        public String title { get; set; }
        public delete_journal delete_journal_id { get; set; }
    }
}
