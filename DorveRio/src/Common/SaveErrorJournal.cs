/*
 * Writes one error_journal row inside its own write transaction and commits it right away. The row
 * holds the last logged user, DateTimeOffset.Now and the given text.
 */
using System;
using DorveRio.Do;
using Calnotor.TableObjects;
using Realms;

namespace DorveRio.Common
{
    public static class SaveErrorJournal
    {
        public static void SaveError(string errorText)
        {
            using (ITableTransaction tr = CommonSettings.DbRepository.BeginWrite())
            {
                var error = new error_journal()
                {
                    current_user = DeviceConfig.LastLoggedUser,
                    current_datetime = DateTimeOffset.Now,
                    description = errorText
                };

                CommonSettings.DbRepository.SaveObj(error);
                tr.Commit();
            }
        }
    }
}
