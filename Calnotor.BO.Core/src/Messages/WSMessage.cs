/*
 * Base class for messages carried in a WSMessageList. Each message belongs to one list, which it
 * joins through its constructor or through InternalSetMessageList. Writing and reading its content
 * go through serializer and parser objects produced by the static GetMessageSerializer and
 * GetMessageParser factories. Those factories must be assigned before Serialize or Parse runs.
 */
using System;
using System.Reflection;
using System.Xml;
using Calnotor.BO.Core;
using Calnotor.Common;
using Calnotor.Common.Serialization;

namespace Calnotor.BO.Core.Messages
{
    public abstract class WSMessage : IDisposable
    {
        public static Func<WSMessage, XmlWriter, LocationType, MessageListSerializerBase> GetMessageSerializer;
        public static Func<WSMessage, XmlReader, LocationType, MessageParserBase> GetMessageParser;

        public abstract void Execute();

        public WSMessage(WSMessageList list)
        {
            if (list != null)
            {
                // A null list leaves the message unattached so it can join a list later.
                this.InternalSetMessageList(list);
            }
        }

        [SerializationIgnore]
        public WSMessageList MessageList { get; private set; }

        public void InternalSetMessageList(WSMessageList list)
        {
            // A message joins at most one list. This check runs before the null check, so
            // re-attaching fails whatever the argument.
            if (this.MessageList != null)
            {
                throw new InvalidOperationException("MessageList is already set.");
            }
            this.MessageList = list ?? throw new ArgumentNullException(nameof(list));
            // Joining appends the message to the list's Messages, which the list serializes in
            // that order.
            this.MessageList.Messages.Add(this);
        }

        /// <summary>
        /// 0 until set. The list assigns it when parsing or, at the client, when serializing.
        /// </summary>
        public int MessageID { get; set; }

        [WSMember(DirectionType.ToClient)]
        public string ErrorText { get; set; }

        public virtual void ResetMembers()
        {
            foreach (PropertyInfo pi in GetType().GetProperties())
            {
                var attrib = pi.GetCustomAttribute<WSMemberAttribute>();
                // The == true is needed because a missing attribute makes the left side null
                // rather than false. Only members sent to the client are reset: value types to
                // their default, references to null.
                if (attrib?.Direction.In(DirectionType.ToClient, DirectionType.Bidirectional) == true)
                {
                    if (pi.PropertyType.GetTypeInfo().IsValueType)
                    {
                        pi.SetValue(this, Activator.CreateInstance(pi.PropertyType));
                    }
                    else
                    {
                        pi.SetValue(this, null);
                    }
                }
            }
        }

        public virtual void Parse(XmlReader reader, LocationType location)
        {
            var parser = GetMessageParser(this, reader, location);
            parser.ParseMessage(this);
        }

        public virtual void Serialize(XmlWriter writer, LocationType location)
        {
            var serializer = GetMessageSerializer(this, writer, location);

            serializer.SerializeMessage(this);
        }

        public virtual void Dispose()
        {
        }
    }
}
