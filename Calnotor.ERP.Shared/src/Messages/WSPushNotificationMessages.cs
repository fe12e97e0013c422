/*
 * Server push notifications, each an abstract subclass of WSPushNotificationMessage whose members
 * are all tagged for the response direction. They cover a new conversation message with its sender
 * and text, a read receipt for a conversation, a created scheduler task, changed scheduler
 * appointments, and a finished import with its name and status.
 */
using System;
using Calnotor.BO.Core.DTO;
using Calnotor.BO.Core.Messages;

namespace Calnotor.ERP.Shared.Messages
{
    public abstract class WSConversationNewMessageNotification : WSPushNotificationMessage
    {
        [WSMember(DirectionType.Response)]
        public long ConversationID { get; set; }

        [WSMember(DirectionType.Response)]
        public long SenderAddressId { get; set; }

        [WSMember(DirectionType.Response)]
        public string SenderName { get; set; }

        [WSMember(DirectionType.Response)]
        public string MessageText { get; set; }

        /// <summary>
        /// MessageCreatedDate and ReadedDateTime are DateTime rather than DateTimeOffset, so no UTC
        /// offset travels with them.
        /// </summary>
        [WSMember(DirectionType.Response)]
        public DateTime MessageCreatedDate { get; set; }

        public WSConversationNewMessageNotification(WSMessageList list) : base(list) { }
    }

    public abstract class WSConversationMessageReadedNotification : WSPushNotificationMessage
    {
        [WSMember(DirectionType.Response)]
        public long ConversationID { get; set; }

        [WSMember(DirectionType.Response)]
        public long UserAddressId { get; set; }

        [WSMember(DirectionType.Response)]
        public DateTime ReadedDateTime { get; set; }

        public WSConversationMessageReadedNotification(WSMessageList list) : base(list) { }
    }

    public abstract class WSSchedulerTaskCreatedNotification : WSPushNotificationMessage
    {
        [WSMember(DirectionType.Response)]
        public string Subject { get; set; }

        [WSMember(DirectionType.Response)]
        public string Description { get; set; }

        public WSSchedulerTaskCreatedNotification(WSMessageList list) : base(list) { }
    }

    /// <summary>
    /// Has no members, so the notification's type is its only content.
    /// </summary>
    public abstract class WSSchedulerAppointmentsChangedNotification : WSPushNotificationMessage
    {
        public WSSchedulerAppointmentsChangedNotification(WSMessageList list) : base(list) { }
    }

    public abstract class WSImportFinishedNotification : WSPushNotificationMessage
    {
        [WSMember(DirectionType.Response)]
        public string NameOfImport { get; set; }

        /// <summary>
        /// The status is free text, not an enum.
        /// </summary>
        [WSMember(DirectionType.Response)]
        public string ImportStatus { get; set; }

        public WSImportFinishedNotification(WSMessageList list) : base(list) { }
    }
}
