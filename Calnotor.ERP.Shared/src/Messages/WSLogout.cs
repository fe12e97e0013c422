/*
 * Logout request carrying only a session Guid, the same type WSDeviceLogin returns in its
 * response.
 */
using System;
using Calnotor.BO.Core.Messages;

namespace Calnotor.ERP.Shared.Messages
{
    public abstract class WSLogout : WSMessage
    {
        #region Members

        [WSMember(DirectionType.Request)]
        public Guid SessionGuid { get; set; }

        #endregion

        public WSLogout(WSMessageList list) : base(list) { }
    }
}
