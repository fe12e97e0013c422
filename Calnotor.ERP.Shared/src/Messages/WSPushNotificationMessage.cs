/*
 * Abstract base for push notification messages. It adds nothing to WSMessage beyond a shared type.
 */
using Calnotor.BO.Core.DTO;
using Calnotor.BO.Core.Messages;

namespace Calnotor.ERP.Shared.Messages
{
    public abstract class WSPushNotificationMessage : WSMessage
    {
        public WSPushNotificationMessage(WSMessageList list) : base(list) { }
    }
}
