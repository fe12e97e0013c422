
/*
 * Provides FieldPropertyInfo handles for the columns of DorveRio.Do.conversation, with one static
 * field per column name string, built in textual order when the class is first used. Some entries
 * are string-suffixed companions of others, such as CreateDateString next to CreateDate. The
 * creator is recorded both by user id and by address id.
 */
namespace DorveRio.Objects
{
    public static class Conversation
    {
        public static DorveRio.Objects.Field.FieldPropertyInfo Id = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation), "id");
        public static DorveRio.Objects.Field.FieldPropertyInfo Uid = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation), "uid");
        /// <summary>
        /// The string "c_incident_id" splits at underscores into c, incident and id, which
        /// capitalize to CIncidentId.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo CIncidentId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation), "c_incident_id");
        public static DorveRio.Objects.Field.FieldPropertyInfo Description = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation), "description");
        /// <summary>
        /// UserAddressIds is plural, from "user_address_ids"; ConversationUser.UserAddressId uses
        /// the singular string on DorveRio.Do.conversation_user.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo UserAddressIds = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation), "user_address_ids");
        public static DorveRio.Objects.Field.FieldPropertyInfo UserName = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation), "user_name");
        public static DorveRio.Objects.Field.FieldPropertyInfo LastMessageDate = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation), "last_message_date");
        public static DorveRio.Objects.Field.FieldPropertyInfo CreateDate = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation), "create_date");
        /// <summary>
        /// create_date_string is a separate entry from create_date, and changing one handle does
        /// not affect the other.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo CreateDateString = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation), "create_date_string");
        /// <summary>
        /// NewMessageCountString keeps the "_string" suffix of "new_message_count_string" in its
        /// name.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo NewMessageCountString = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation), "new_message_count_string");
        public static DorveRio.Objects.Field.FieldPropertyInfo CreatorUserId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation), "creator_user_id");
        public static DorveRio.Objects.Field.FieldPropertyInfo CreatorAddressId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation), "creator_address_id");
        public static DorveRio.Objects.Field.FieldPropertyInfo AppModifiedDate = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation), "app_modified_date");
        public static DorveRio.Objects.Field.FieldPropertyInfo DeleteJournalId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation), "delete_journal_id");

    }
}
