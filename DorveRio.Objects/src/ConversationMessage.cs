
/*
 * Maps the columns of DorveRio.Do.conversation_message to static FieldPropertyInfo fields, each
 * pairing that type with the column string. The entries cover the link to a conversation, the
 * message text and date string, a file reference and name, and the creation, modification and
 * deletion columns. Each C# name is the PascalCase form of its string.
 */
namespace DorveRio.Objects
{
    public static class ConversationMessage
    {
        public static DorveRio.Objects.Field.FieldPropertyInfo Id = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_message), "id");
        public static DorveRio.Objects.Field.FieldPropertyInfo Uid = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_message), "uid");
        /// <summary>
        /// ConversationUser.ConversationId passes the same "conversation_id" string, and the type
        /// argument, here DorveRio.Do.conversation_message, is what keeps the two apart.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo ConversationId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_message), "conversation_id");
        public static DorveRio.Objects.Field.FieldPropertyInfo IsIncoming = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_message), "is_incoming");
        public static DorveRio.Objects.Field.FieldPropertyInfo MessageText = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_message), "message_text");
        /// <summary>
        /// MessageDatetimeString comes from "message_datetime_string", where datetime is one word,
        /// so it capitalizes as Datetime rather than DateTime.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo MessageDatetimeString = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_message), "message_datetime_string");
        public static DorveRio.Objects.Field.FieldPropertyInfo FileRefId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_message), "file_ref_id");
        public static DorveRio.Objects.Field.FieldPropertyInfo FullFileName = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_message), "full_file_name");
        /// <summary>
        /// The string "has_attachement" is passed with exactly this spelling, and renaming the
        /// field alone leaves the string as it is.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo HasAttachement = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_message), "has_attachement");
        public static DorveRio.Objects.Field.FieldPropertyInfo CreateDate = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_message), "create_date");
        public static DorveRio.Objects.Field.FieldPropertyInfo CreatorAddressId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_message), "creator_address_id");
        /// <summary>
        /// CreatorAddressName, from "creator_address_name", sits next to CreatorAddressId as its
        /// own entry.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo CreatorAddressName = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_message), "creator_address_name");
        /// <summary>
        /// CreatorUserId comes after the address entries here, whereas in Conversation it comes
        /// before CreatorAddressId; this order affects only the order of initialization.
        /// </summary>
        public static DorveRio.Objects.Field.FieldPropertyInfo CreatorUserId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_message), "creator_user_id");
        public static DorveRio.Objects.Field.FieldPropertyInfo AppModifiedDate = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_message), "app_modified_date");
        public static DorveRio.Objects.Field.FieldPropertyInfo DeleteJournalId = new DorveRio.Objects.Field.FieldPropertyInfo(typeof(DorveRio.Do.conversation_message), "delete_journal_id");

    }
}
