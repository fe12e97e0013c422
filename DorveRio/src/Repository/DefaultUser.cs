/*
 * Opens and immediately commits an empty write transaction on the shared repository, so no objects
 * are created.
 */
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Repository.Default;
using Xamarin.Forms;

namespace DorveRio.Repository
{
    public static class DefaultUser
    {
        public static void Create()
        {
            using (var trans = CommonSettings.DbRepository.BeginWrite())
            {
                trans.Commit();
            }

        }

    }
}
