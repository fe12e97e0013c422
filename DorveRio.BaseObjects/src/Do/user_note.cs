/*
 * Realm-stored local table holding free-text notes for a user, keyed by an indexed id and stamped
 * with the time of its last change; Repository is not persisted.
 */
using Realms;
using DorveRio.BaseObjects.Base;
using System;
using Calnotor.TableObjects;
// ReSharper disable InconsistentNaming

namespace DorveRio.Do
{
  public class user_note : RealmObject, ILocalAppTable
  {
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        #region Realm Defs
            [Indexed]
            public long id { get; set; }
            public user user_id { get; set; }
            public string notes { get; set; }
            public DateTimeOffset last_modified { get; set; }
        #endregion
    }
}
