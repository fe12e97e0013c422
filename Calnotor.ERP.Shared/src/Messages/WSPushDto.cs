/*
 * Uploads DTOs. The request sends one list and the response returns a separate SavedObjects list.
 * Both lists are typed as the core DataTransferObject, so any DTO subclass can be sent.
 */
using System.Collections.Generic;
using Calnotor.BO.Core.DTO;
using Calnotor.BO.Core.Messages;

namespace Calnotor.ERP.Shared.Messages
{
    public abstract class WSPushDto : WSMessage
    {
        [WSMember(DirectionType.Request)]
        public List<DataTransferObject> Objects { get; set; }

        [WSMember(DirectionType.Response)]
        public List<DataTransferObject> SavedObjects { get; set; }

        public WSPushDto(WSMessageList list) : base(list) { }
    }
}
