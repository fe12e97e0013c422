using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using Calnotor;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;

namespace DorveRio.Repositories
{
    /// <summary>
    /// Static access to the user_permission rows kept in CommonSettings.DbRepository; every write
    /// opens its own write transaction.
    /// </summary>
    static public class UserPermissionRepository
    {
        static public IQueryable<user_permission> All()
        {
            return CommonSettings.DbRepository.All<user_permission>();
        }

        /// <summary>
        /// Matches rows by comparing the user_id reference to userObj, so the user must be an
        /// object from the same database.
        /// </summary>
        static public IQueryable<user_permission> AllFromUser(user userObj)
        {
            return All().Where(u => u.user_id == userObj);
        }

        /// <summary>
        /// True when the user holds a row whose permission_helper equals "All", the text form of
        /// DeviceUserPermissions.All.
        /// </summary>
        static public Boolean HasAllPermission(user userObj)
        {
            return AllFromUser(userObj).Where(u => u.user_id == userObj && u.permission_helper == "All").Any();
        }

        /// <summary>
        /// Returns an empty list when the user has no rows; each stored permission must have a
        /// value, because .Value is read without a check.
        /// </summary>
        static public List<DeviceUserPermissions> GetUserPermissions(user userObj)
        {
            List<DeviceUserPermissions> list = new List<DeviceUserPermissions>();

            IQueryable<user_permission> q = AllFromUser(userObj);
            if (q.Any())
            {
                foreach (user_permission obj in q)
                {
                    list.Add(obj.permission.Value);
                }
            }

            return list;
        }

        /// <summary>
        /// Saves a single All row and returns true only when the list contains All; a null list or
        /// one without All writes nothing and returns false.
        /// </summary>
        static public Boolean SetUserPermissionAll(user userObj, List<DeviceUserPermissions> list)
        {
            if (list == null)
                return false;

            if (list.Contains(DeviceUserPermissions.All))
            {
                RealmTableRepository repository = CommonSettings.DbRepository;
                using (ITableTransaction transaction = repository.BeginWrite())
                {
                    repository.SaveObj(new user_permission()
                    {
                        user_id = userObj,
                        permission = DeviceUserPermissions.All
                    });
                    transaction.Commit();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds one row without looking for an existing one, so calling it twice for the same
        /// permission stores a duplicate.
        /// </summary>
        static public void SetUserPermission(user userObj, DeviceUserPermissions userPermision)
        {
            RealmTableRepository repository = CommonSettings.DbRepository;
            using (ITableTransaction transaction = repository.BeginWrite())
            {
                repository.SaveObj(new user_permission()
                {
                    user_id = userObj,
                    permission = userPermision
                });
                transaction.Commit();
            }
        }

        /// <summary>
        /// Matches on permission_helper, the text form of the permission, and removes only the
        /// first matching row; an unknown name does nothing.
        /// </summary>
        static public void RemoveUserPermission(user userObj, String userPermision)
        {
            user_permission removePermision = AllFromUser(userObj).FirstOrDefault(u => u.permission_helper == userPermision);
            if (removePermision != null)
            {
                using (ITableTransaction trans = CommonSettings.DbRepository.BeginWrite())
                {
                    CommonSettings.DbRepository.Remove(removePermision);
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// Deletes every row of the user inside one transaction, and opens no transaction when
        /// there is nothing to delete.
        /// </summary>
        static public void RemoveUserPermissions(user userObj)
        {
            IQueryable<user_permission> q = AllFromUser(userObj);
            if (q.Any())
            {
                using (ITableTransaction trans = CommonSettings.DbRepository.BeginWrite())
                {
                    foreach (user_permission obj in q)
                    {
                        CommonSettings.DbRepository.Remove(obj);
                    }
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// Removes the Article_Show_Price permission from every user in the database inside one
        /// transaction.
        /// </summary>
        static public void RemovePermission()
        {
            IQueryable<user> userList = RepositoryItem.UserItem.All();
            if (userList.Any())
            {
                using (ITableTransaction trans = CommonSettings.DbRepository.BeginWrite())
                {
                    foreach (user u in userList)
                    {
                        IQueryable<user_permission> permissionList = All().Where(p => p.user_id == u && p.permission_helper == "Article_Show_Price");
                        if (permissionList.Any())
                        {
                            foreach (user_permission userPerm in permissionList)
                            {
                                CommonSettings.DbRepository.Remove(userPerm);
                            }
                        }
                    }
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// Turns a permission name into the enum, ignoring case; a value that is not a string or
        /// has no match leaves the enum at its default.
        /// </summary>
        static DeviceUserPermissions GetEnumPermission(object perm)
        {
            DeviceUserPermissions Enum;
            Calnotor.Common.Types.TryEnumParseName(perm as String, true, out Enum);

            return Enum;
        }

        /// <summary>
        /// Makes the stored permissions match the given names: a null list clears them all, a first
        /// save writes either a single All row or one row per name, and later saves add new names
        /// and drop missing ones.
        /// </summary>
        public static void SaveUserPermissions(user userObj, List<String> list)
        {
            List<DeviceUserPermissions> userPermissions = GetUserPermissions(userObj);
            if (list == null)
            {
                if (userPermissions.Any())
                    RemoveUserPermissions(userObj);
                return;
            }

            // Unknown names are not dropped here; each becomes the enum's default value and is
            // saved as such.
            List<DeviceUserPermissions> perms = list.Select(e => GetEnumPermission(e)).ToList();

            // With no stored rows, a list that contains All is saved as that single row, and any
            // other names in the list are ignored.
            if (!userPermissions.Any())
            {
                if (!SetUserPermissionAll(userObj, perms))
                {
                    RealmTableRepository repository = CommonSettings.DbRepository;
                    using (ITableTransaction transaction = repository.BeginWrite())
                    {
                        foreach (DeviceUserPermissions act in perms)
                        {
                            repository.SaveObj(new user_permission()
                            {
                                user_id = userObj,
                                permission = act
                            });
                        }
                        transaction.Commit();
                    }

                }
            }
            else if (!perms.Contains(DeviceUserPermissions.All))
            {
                RealmTableRepository repository = CommonSettings.DbRepository;
                using (ITableTransaction transaction = repository.BeginWrite())
                {
                    foreach (DeviceUserPermissions act in perms)
                    {
                        // Only names that are not stored yet are added, so repeating a save adds
                        // no duplicates.
                        if (!userPermissions.Contains(act))
                        {
                            repository.SaveObj(new user_permission()
                            {
                                user_id = userObj,
                                permission = act
                            });
                        }
                    }
                    transaction.Commit();
                }

                // Removals run after the add transaction is committed, and each removal commits on
                // its own.
                foreach (DeviceUserPermissions u in userPermissions)
                {
                    if (!perms.Contains(u))
                    {
                        RemoveUserPermission(userObj, u.ToString());
                    }
                }
            }
            else
            {
                RemoveUserPermissions(userObj);
                SetUserPermissionAll(userObj, perms);
            }
        }
    }
}
