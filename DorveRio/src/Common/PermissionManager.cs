/*
 * Caches the last logged user's permissions in memory and adds new ones to both the database and
 * the cache. Load must run after DeviceConfig.LastLoggedUser is set and before permissions are
 * checked, because HasPermission reads only the cache and the cache starts empty.
 */
using System;
using System.Collections.Generic;
using DorveRio.Do;
using DorveRio.Repositories;
using Calnotor.ERP.Shared;

namespace DorveRio.Common
{
    public static class PermissionManager
    {
        private static HashSet<DeviceUserPermissions?> m_PermissionList = new HashSet<DeviceUserPermissions?>();

        public static void Load()
        {
            // Clearing first lets Load run again after the user changes without keeping the
            // previous user's entries.
            m_PermissionList.Clear();
            var permissions = UserPermissionRepository.AllFromUser(DeviceConfig.LastLoggedUser);
            foreach (var item in permissions)
            {
                m_PermissionList.Add(item.permission);
            }
        }
        public static void SetPermission(DeviceUserPermissions permission)
        {
            // The write is skipped whenever HasPermission already succeeds, including when the
            // cache holds All, so no duplicate row is saved.
            if (!HasPermission(permission))
            {
                using (var tr = CommonSettings.DbRepository.BeginWrite())
                {
                    var new_permission = new user_permission()
                    {
                        user_id = DeviceConfig.LastLoggedUser,
                        permission = permission,
                    };

                    CommonSettings.DbRepository.SaveObj(new_permission);
                    tr.Commit();
                }
                // The cache is updated only after the commit, so an exception from the save leaves
                // the cache unchanged.
                m_PermissionList.Add(permission);
            }
        }
        public static bool HasPermission(DeviceUserPermissions permission)
        {
            if (m_PermissionList.Contains(DeviceUserPermissions.All) || m_PermissionList.Contains(permission))
                return true;
            return false;
        }
    }
}
