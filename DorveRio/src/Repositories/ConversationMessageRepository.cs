/*
 * Reads live conversation messages and writes message changes through the shared repository inside
 * write transactions. Messages not yet attached to a conversation can be bound to one in bulk.
 * Saving a message also stamps the conversation's last message time in the same transaction.
 */
using System;
using System.Linq;
using DorveRio.Common;
using DorveRio.Do;
using Calnotor.TableObjects;

namespace DorveRio.Repositories
{
    public static class ConversationMessageRepository
    {
        #region Query
        /// <summary>
        /// All objects
        /// </summary>
        /// <returns>The all.</returns>
        public static IQueryable<conversation_message> All()
        {
            return CommonSettings.DbRepository
                .All<conversation_message>()
                .Where(a => a.delete_journal_id == null);
        }

        public static IQueryable<conversation_message> ObjectsToPushSync()
        {
            return All().Where(a => a.id == 0);
        }

        public static IQueryable<conversation_message> GetConversationMessage(conversation conversationId)
        {
            return All().Where(a => a.conversation_id == conversationId);
        }

        public static void UpdateConversationMessage(conversation conversationId)
        {
            // Every live message whose conversation_id is null is reassigned, not only messages of
            // one conversation or sender; each is saved, and all changes are committed once after
            // the loop.
            var notSendedMessage = All().Where(a => a.conversation_id==null);
            using (var ts = CommonSettings.DbRepository.BeginWrite())
            {
                foreach(var messageObj in notSendedMessage)
                {
                    messageObj.conversation_id = conversationId;
                    CommonSettings.DbRepository.SaveObj(messageObj);
                }
                ts.Commit();
            }
        }

        public static void SaveObject(conversation conversationObj,conversation_message conversationMessage)
        {
            using (var ts = CommonSettings.DbRepository.BeginWrite())
            {
                // The conversation's timestamp changes inside the same write as the message save,
                // so both are committed together; conversationObj itself is not passed to SaveObj.
                conversationObj.last_message_date = DateTime.Now;
                CommonSettings.DbRepository.SaveObj(conversationMessage);
                ts.Commit();
            }
        }

        #endregion Query
    }
}
