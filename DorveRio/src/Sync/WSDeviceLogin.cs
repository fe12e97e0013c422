/*
 * Device login message whose Execute does nothing, so receiving it changes no local state.
 */
using Calnotor.BO.Core.Messages;
using Calnotor.ERP.Shared;

namespace DorveRio.Sync
{
    public class WSDeviceLogin : Calnotor.ERP.Shared.Messages.WSDeviceLogin
    {
        public WSDeviceLogin(WSMessageList list) : base(list)
        {
        }

        public override void Execute()
        {
        }
    }
}
