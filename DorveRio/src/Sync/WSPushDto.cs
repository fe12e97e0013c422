/*
 * Push message whose Execute does nothing, so receiving it changes no local state.
 */
using Calnotor.BO.Core.Messages;
using Calnotor.ERP.Shared;

namespace DorveRio.Sync
{
    public class WSPushDto : Calnotor.ERP.Shared.Messages.WSPushDto
    {
        public WSPushDto(WSMessageList list) : base(list)
        {
        }

        public override void Execute()
        {
        }
    }
}
