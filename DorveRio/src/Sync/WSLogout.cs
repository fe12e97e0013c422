/*
 * Logout message whose Execute does nothing, so receiving it changes no local state.
 */
using Calnotor.BO.Core.Messages;
using Calnotor.ERP.Shared;

namespace DorveRio.Sync
{
    public class WSLogout : Calnotor.ERP.Shared.Messages.WSLogout
    {
        public WSLogout(WSMessageList list) : base(list)
        {
        }

        public override void Execute()
        {
        }
    }
}
