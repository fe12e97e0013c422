/*
 * Checks whether any conversation has new messages and, when a user is logged in, shows a chat
 * notification.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;

namespace DorveRio.Ui.Pages
{
    public static class NewMessageInfo
    {
        public static bool HasNewConversationMessage()
        {
            // Sums the new-message counts of all conversations; any total above zero means there
            // is something new.
            var count = 0;
            foreach (var item in ConversationRepository.All())
            {
                count += ConversationInfo.GetNewConversationCount(item.id);
            }
            if (count > 0)
            {
                return true;
            }
            return false;
        }

        public static void SetNotifcationMessage()
        {
            // Nothing is shown unless a user is logged in.
            if (ConfigGlobalData.LastLoggedUser != null)
            {
                if (HasNewConversationMessage())
                {
                    Utils.ShowNotificationMessage("Chat", "Neue Chat-Info",30);
                }
            }
        }
    }


}
