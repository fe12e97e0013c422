/*
 * Fetches DTOs from one table in pages. The request names the table, an optional last-fetch time
 * and a start id. The response returns the objects, the server time and a NextStartId that matches
 * the request's StartId.
 */
using System;
using System.Collections.Generic;
using Calnotor.BO.Core.DTO;
using Calnotor.BO.Core.Messages;
using Calnotor.Common;

namespace Calnotor.ERP.Shared.Messages
{
    public abstract class WSFetchDto : WSMessage
    {
        #region Members

        [WSMember(DirectionType.Request)]
        public QualifiedTableName MainTable { get; set; }

        [WSMember(DirectionType.Request)]
        public DateTimeOffset? LastFetch { get; set; }

        [WSMember(DirectionType.Request)]
        public long StartId { get; set; }

        [WSMember(DirectionType.Response)]
        public List<DataTransferObject> Objects { get; set; }

        [WSMember(DirectionType.Response)]
        public DateTimeOffset ServerTime { get; set; }

        [WSMember(DirectionType.Response)]
        public long NextStartId { get; set; }

        #endregion

        public WSFetchDto(WSMessageList list) : base(list) { }
    }
}
