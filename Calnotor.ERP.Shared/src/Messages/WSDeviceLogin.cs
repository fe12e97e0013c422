/*
 * Device login message. The request sends the same DeviceInfo and mobile version members as
 * authorization does, and the response returns a session Guid.
 */
using System;
using Calnotor.BO.Core.Messages;

namespace Calnotor.ERP.Shared.Messages
{
    public abstract class WSDeviceLogin : WSMessage
    {
        #region Members

        [WSMember(DirectionType.Request)]
        public DeviceInfo Device;

        [WSMember(DirectionType.Request)]
        public string MobileVersion;

        [WSMember(DirectionType.Response)]
        public Guid SessionGuid { get; set; }
        
        #endregion

        public WSDeviceLogin(WSMessageList list) : base(list) { }
    }
}
