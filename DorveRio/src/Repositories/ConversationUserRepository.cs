/*
 * Reads live conversation participant records and stamps the current user's read time on a given
 * conversation.
 */
using System;
using System.Linq;
using DorveRio.Common;
using DorveRio.Do;
using Calnotor.TableObjects;

namespace DorveRio.Repositories
{
    public static class ConversationUserRepository
    {
        #region Query
        /// <summary>
        /// All objects
        /// </summary>
        /// <returns>The all.</returns>
        public static IQueryable<conversation_user> All()
        {
            return CommonSettings.DbRepository
                .All<conversation_user>()
                .Where(a => a.delete_journal_id == null);
        }

        public static IQueryable<conversation_user> ObjectsToPushSync()
        {
            return All().Where(a => a.id == 0);
        }

        public static void UpdateConversationLastMessageDate(conversation conObj)
        {
            // Matches this conversation's participant row whose user_address_id equals the
            // logged-in user's address from ConfigGlobalData; when no row exists the method
            // returns without opening a write.
            var userObject = All().FirstOrDefault(c => c.conversation_id == conObj && c.user_address_id == ConfigGlobalData.LastLoggedUser.address_id);
            if (userObject != null)
            {
                using (var ts = CommonSettings.DbRepository.BeginWrite())
                {
                    // Only last_readed_date changes, set to local time inside the write that is
                    // committed right after.
                    userObject.last_readed_date = DateTime.Now;
                    ts.Commit();
                }
            }
        }

        #endregion Query
    }
}
