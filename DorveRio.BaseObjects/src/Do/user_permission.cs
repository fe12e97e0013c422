/*
 * Realm-stored link between a user and a device permission, kept as an indexed string column with
 * a nullable enum view over it.
 */
using System;
using Realms;
using DorveRio.BaseObjects.Base;
using Calnotor.Common;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
    public class user_permission : RealmObject, ITableWithID
    {
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        #region Realm Defs

            [Indexed]
            public long id { get; set; }

            public user user_id { get; set; }

            [Ignored]
            public DeviceUserPermissions? permission
            {
                // Empty or null text reads as null; any other text is parsed by enum name.
                get
                {
                    if (string.IsNullOrEmpty(permission_helper))
                        return null;
                    return Types.EnumParseName<DeviceUserPermissions>(permission_helper, false);
                }
                set
                {
                    // Convert.ToString turns a null value into an empty string, which the getter
                    // then reads back as null.
                    permission_helper = Convert.ToString(value);
                }
            }

            [Indexed]
            public string permission_helper { get; set; }
        #endregion

    }
}
