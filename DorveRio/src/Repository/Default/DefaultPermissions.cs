/*
 * Grants the ALL device permission to every stored user that HasAllPermission reports as lacking
 * it. All grants happen inside one write transaction committed at the end.
 */
using System.Linq;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;

namespace DorveRio.Repository.Default
{
    public static class DefaultPermissions
    {
        public static void Create()
        {
            var DbRepository = CommonSettings.DbRepository;
            using (var trans = DbRepository.BeginWrite())
            {
                foreach (var user in DbRepository.All<user>())
                {
                    // The check keeps repeated calls from adding a second ALL permission row for
                    // the same user.
                    if (!UserPermissionRepository.HasAllPermission(user))
                    {
                        DbRepository.SaveObj(new user_permission
                        {
                            user_id = user,
                            permission = Calnotor.ERP.Shared.DeviceUserPermissions.ALL
                        });
                    }
                }
                trans.Commit();
            }
        }
    }
}
