
/*
 * Defines FieldPropertyInfo handles for the columns of DorveRio.Do.conversation_user, each
 * constructed once from that type and a snake_case string. It shares column strings such as
 * conversation_id, create_date and delete_journal_id with the conversation classes, and only the
 * type argument tells them apart.
 */
namespace DorveRio.Objects
{
    public static class ConversationUser
    {
        public static DorveRio.Objects.Field.FieldPropertyInfo Id = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_user), "id");
        public static DorveRio.Objects.Field.FieldPropertyInfo Uid = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_user), "uid");
        public static DorveRio.Objects.Field.FieldPropertyInfo ConversationId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_user), "conversation_id");
        /// <summary>
        /// The string here is the singular "user_address_id", unlike the plural user_address_ids on
        /// Conversation.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo UserAddressId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_user), "user_address_id");
        /// <summary>
        /// The string is "last_readed_date" and is passed with this exact spelling, which gives the
        /// field name LastReadedDate.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo LastReadedDate = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_user), "last_readed_date");
        /// <summary>
        /// Color comes from the one-word string "color", so the PascalCase name adds nothing beyond
        /// the capital letter.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo Color = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_user), "color");
        public static DorveRio.Objects.Field.FieldPropertyInfo CreateDate = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_user), "create_date");
        public static DorveRio.Objects.Field.FieldPropertyInfo CreatorUserId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_user), "creator_user_id");
        public static DorveRio.Objects.Field.FieldPropertyInfo CreatorAddressId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_user), "creator_address_id");
        public static DorveRio.Objects.Field.FieldPropertyInfo AppModifiedDate = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_user), "app_modified_date");
        public static DorveRio.Objects.Field.FieldPropertyInfo DeleteJournalId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_user), "delete_journal_id");

    }
}
