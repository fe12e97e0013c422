/*
 * Reads the live conversations of an incident, creates new ones for the logged-in user and updates
 * their timestamps through the shared repository. GetConversationOrderBy builds on GetConversation
 * and returns the newest first by create_date. The read-state update is guarded here and carried
 * out by ConversationUserRepository.
 */
using System;
using System.Linq;
using DorveRio.Common;
using DorveRio.Do;
using Calnotor.TableObjects;

namespace DorveRio.Repositories
{
    public static class ConversationRepository
    {
        #region Query
        /// <summary>
        /// All objects
        /// </summary>
        /// <returns>The all.</returns>
        public static IQueryable<conversation> All()
        {
            return CommonSettings.DbRepository
                .All<conversation>()
                .Where(a => a.delete_journal_id == null);
        }

        public static IQueryable<conversation> ObjectsToPushSync()
        {
            return All().Where(a => a.id == 0);
        }

        public static IQueryable<conversation> GetConversation(c_incident incidentObj)
        {
            return All().Where(a => a.c_incident_id == incidentObj);
        }

        public static IQueryable<conversation> GetConversationOrderBy(c_incident incidentObj)
        {
            return GetConversation(incidentObj).OrderByDescending(a => a.create_date);
        }

        public static void UpdateConversation(conversation conObj)
        {
            // The timestamp is changed inside an open write and then committed; no separate save
            // call is made for the object.
            using (var ts = CommonSettings.DbRepository.BeginWrite())
            {
                conObj.last_message_date = DateTime.Now;
                ts.Commit();
            }
        }
        /// <summary>
        /// Returns false without writing when the conversation still has id 0, when the logged-in
        /// user created it, or when new_message_count_string is null or empty; otherwise the
        /// current user's read date is stamped and true is returned.
        /// </summary>
        public static bool UpdateConversationLastMessageDate(conversation conObj)
        {
            if (conObj.id == 0 || conObj.creator_user_id == DeviceConfig.LastLoggedUser)
                return false;
            if (string.IsNullOrEmpty(conObj.new_message_count_string))
                return false;

            ConversationUserRepository.UpdateConversationLastMessageDate(conObj);
            return true;

        }
        public static conversation CreateConversation(c_incident incidentObj,string addr_ids)
        {
            // The description copies the incident's number_name, the creator comes from the last
            // logged user's address, and the new record is saved in its own write before being
            // returned.
            var conversation_ = new conversation()
            {
                c_incident_id = incidentObj,
                description = incidentObj.number_name,
                user_address_ids = addr_ids,
                last_message_date = DateTime.Now,
                creator_address_id = DeviceConfig.LastLoggedUser.address_id
            };
            using (var ts = CommonSettings.DbRepository.BeginWrite())
            {
                CommonSettings.DbRepository.SaveObj(conversation_);
                ts.Commit();
            }
            return conversation_;
        } 
        #endregion Query
    }
}
