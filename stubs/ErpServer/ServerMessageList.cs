// Stand-in for the ERP server the app syncs with: the message list at the server. It reads the
// device's list with the project's own Calnotor classes at LocationType.AtServer and writes the
// answer with the same ids.
using System;
using System.Reflection;
using System.Xml;
using Calnotor.BO.Core.DTO;
using Calnotor.BO.Core.Messages;
using Calnotor.BO.Core.Serialization;
using Calnotor.Common.Serialization;

namespace ErpServer
{
    public class ServerMessageList : WSMessageList
    {
        int m_NextMessageID;

        static ServerMessageList()
        {
            WSMessage.GetMessageSerializer = (WSMessage msg, XmlWriter writer, LocationType location) =>
            {
                return new MessageListSerializer(writer, location);
            };

            WSMessage.GetMessageParser = (WSMessage msg, XmlReader reader, LocationType location) =>
            {
                return new MessageParser(new SerializationReaderXml(reader), location);
            };

            Assembly sharedAssembly = typeof(Calnotor.ERP.Shared.DTO.AddressDto).GetTypeInfo().Assembly;
            DataTransferObject.CreateDto = r => DataTransferObject.CreateHelper(r, sharedAssembly);
        }

        public ServerMessageList(DataStore store, Guid sessionGuid) : base(LocationType.AtServer)
        {
            Store = store;
            SessionGuid = sessionGuid;
        }

        public DataStore Store { get; }

        /// <summary>
        /// The SessionGuid header of the request, Guid.Empty when it was missing.
        /// </summary>
        public Guid SessionGuid { get; }

        /// <summary>
        /// Built here instead of through the shared MessageCreators registry, which the app fills
        /// with its own client classes of the same names when both run in one process.
        /// </summary>
        public override WSMessage CreateMessage(string type, int id)
        {
            WSMessage msg;
            switch (type)
            {
                case nameof(WSDeviceAuthorization): msg = new WSDeviceAuthorization(this); break;
                case nameof(WSDeviceLogin): msg = new WSDeviceLogin(this); break;
                case nameof(WSFetchDto): msg = new WSFetchDto(this); break;
                case nameof(WSPushDto): msg = new WSPushDto(this); break;
                case nameof(WSLogout): msg = new WSLogout(this); break;
                default: throw new Exception("No MessageCreator found for '" + type + "'");
            }
            msg.MessageID = id;
            return msg;
        }

        public override int GenerateMessageID()
        {
            return ++m_NextMessageID;
        }
    }
}
