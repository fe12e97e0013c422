using System.Linq;
using DorveRio.Repositories;

namespace DorveRio.Ui.Pages
{
    public static class ConversationInfo
    {
        /// <summary>
        /// Number of unread messages of the conversation with this id, read from its
        /// new_message_count_string; 0 when it has none or is not found.
        /// </summary>
        public static int GetNewConversationCount(long conversationId)
        {
            var conversationObj = ConversationRepository.All().FirstOrDefault(c => c.id == conversationId);
            if (conversationObj == null || !int.TryParse(conversationObj.new_message_count_string, out int count))
                return 0;
            return count;
        }
    }
}
