/*
 * Realm-stored local log entry recording an action and a description for a user, with its time and
 * last change; unlike the other tables here it has no id field, and Repository is not persisted.
 */
using System;
using Realms;
using DorveRio.BaseObjects.Base;
using Calnotor.TableObjects;
// ReSharper disable InconsistentNaming

namespace DorveRio.Do
{
  public class user_history :  RealmObject, ILocalAppTable
  {
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        #region Realm Defs
            public user current_user { get; set; }
            public DateTimeOffset current_datetime { get; set; }
            public string description { get; set; }
            public string action { get; set; }
            public DateTimeOffset last_modified { get; set; }

        #endregion
    }
}
