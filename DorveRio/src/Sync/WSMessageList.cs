/*
 * Client-side message list that installs the XML serializer and parser hooks, creates message
 * objects and sends itself to the server. SendRequest picks a server host and transmits the queued
 * messages. It then runs Execute on each message, which is where responses take effect locally.
 */
using Calnotor.BO.Core.Messages;
using Calnotor.BO.Core.Serialization;
using Calnotor.Common.Serialization;
using System;
using System.Reflection;
using System.Xml;

namespace DorveRio.Sync
{
    public class WSMessageList : Calnotor.BO.Core.Messages.WSMessageList
    {
        int m_NextMessageID;

        static WSMessageList()
        {
            // Set once, in the static constructor. The hooks are static on WSMessage, so they
            // apply to every message list.
            WSMessage.GetMessageSerializer = (WSMessage msg, XmlWriter writer, LocationType location) =>
            {
                return new Calnotor.BO.Core.Serialization.MessageListSerializer(writer, location);
            };

            WSMessage.GetMessageParser = (WSMessage msg, XmlReader reader, LocationType location) =>
            {
                return new MessageParser(new SerializationReaderXml(reader), location);
            };
        }

        public WSMessageList() : base(LocationType.Client)
        {
        }

        public override WSMessage CreateMessage(string type, int id)
        {
            // Creators are loaded lazily, from the assembly that contains this class, whenever the
            // creator collection is empty.
            if (MessageCreators.Count == 0)
                LoadMessageCreators(Assembly.Load(new AssemblyName(typeof(WSMessageList).GetTypeInfo().Assembly.GetName().Name)));

            return base.CreateMessage(type, id);
        }

        public override int GenerateMessageID()
        {
            // The counter is kept per list, and the first ID is 1.
            return ++m_NextMessageID;
        }

        #region SendRequest       

        public static Guid SessionGuid { get; set; }
        public void SendRequest()
        {
            var path = Common.DeviceConfig.PrivateServerHost;

            // Uses the private host only when it is set and the device is on its own Wi-Fi;
            // otherwise uses the public host.
            if (String.IsNullOrWhiteSpace(path) || !Common.NetworkManager.IsOwnWifiNetwork())
                path = Common.DeviceConfig.PublicServerHost;

            var uri = "http://" + path;
            var cs = new ClientConnectionSettings(new UriBuilder(uri).Uri);

            var transporter = new WSMessageClient(SessionGuid, cs, this);
            transporter.SendRequest();

            foreach (var item in Messages)
            {
                item.Execute();
            }
        }
        #endregion SendRequest
    }
}
