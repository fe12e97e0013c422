using System.Xml;

namespace Calnotor.Common.Serialization
{
    /// <summary>
    /// Writes one message into the outer XML: the shared objects go through OuterSerializer, the
    /// message members through SubSerializer.
    /// </summary>
    public abstract class MessageListSerializerBase
    {
        protected MessageListSerializerBase(XmlWriter outerWriter)
        {
            OuterWriter = outerWriter;
        }

        public XmlWriter OuterWriter { get; }

        public QueuedObjSerializerBase OuterSerializer { get; set; }

        public MessageSerializerBase SubSerializer { get; set; }

        public abstract void SerializeMessage(object msg);
    }
}
