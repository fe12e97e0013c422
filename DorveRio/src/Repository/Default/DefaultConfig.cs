/*
 * Reads the shared database repository into a local and writes nothing.
 */
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;

namespace DorveRio.Repository.Default
{
    public static class DefaultConfig
    {
        public static void Create()
        {
            var dbRepo = CommonSettings.DbRepository;
        }
    }
}
