/*
 * Collection of messages exchanged in one request or response, together with the XML wire format
 * around it. A static registry, filled by LoadMessageCreators, maps a message class name to a
 * compiled constructor. Parse reads msg elements and, depending on location, creates new messages
 * or matches replies to existing ones by ID; Serialize writes every message through
 * WSMessageListSerialization. JSON is handled instead by the static OnParse and OnSerialize hooks
 * when ContentType is Json and the hook is set. CurrentLocation, fixed at construction, decides
 * how IDs are checked and which members each side writes and reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Calnotor.BO.Core;
using Calnotor.Common;
using Calnotor.Common.Serialization;

namespace Calnotor.BO.Core.Messages
{
    public abstract class WSMessageList : IDisposable
    {
        /// <summary>
        /// Static and shared by all lists. When a hook is null, Json content falls back to the XML
        /// path.
        /// </summary>
        public static Action<WSMessageList, Stream> OnSerialize;
        public static Action<WSMessageList, Stream> OnParse;

        public readonly LocationType CurrentLocation;

        /// <summary>
        /// Keyed by the simple class name, which is what WSMessageListSerialization writes as the
        /// type attribute; shared by all lists.
        /// </summary>
        protected static Dictionary<string, WSMessageCreator> MessageCreators = new Dictionary<string, WSMessageCreator>();

        /// <summary>
        /// Called while serializing at the client, for any message whose ID is still 0.
        /// </summary>
        public abstract int GenerateMessageID();

        public static void LoadMessageCreators(Assembly assembly)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException(nameof(assembly));
            }

            var argTypes = new Type[] { typeof(WSMessageList) };

            try
            {
                // Only concrete WSMessage subclasses are registered, and each needs a public
                // constructor taking a WSMessageList.
                foreach (var msgType in assembly.DefinedTypes.Where(t => !t.IsAbstract && t.IsSubclassOf(typeof(WSMessage))))
                {
                    ConstructorInfo ctor = msgType.GetConstructor(argTypes);
                    if (ctor != null && ctor.IsPublic)
                    {
                        WSMessageList.MessageCreators.Add(msgType.Name, new WSMessageCreator(msgType, ctor));
                    }
                    else
                    {
                        // This throw, a duplicate name rejected by Add, or a type load failure
                        // ends the scan through the catches below. Types registered before that
                        // point stay registered; the rest are not registered.
                        throw new Exception("No suitable contructor found: " + msgType.Name);
                    }
                }
            }
            catch (ReflectionTypeLoadException ex)
            {
                foreach (var item in ex.LoaderExceptions)
                {
                }
            }
            catch (Exception)
            {
            }
        }

        public List<WSMessage> Messages { get; } = new List<WSMessage>();

      

        protected WSMessageList(LocationType location)
        {
            this.CurrentLocation = location;
        }

        public virtual WSMessage CreateMessage(string type, int id)
        {
            if (String.IsNullOrEmpty(type))
                throw new ArgumentNullException(nameof(type), "The type attribute can not be omitted.");

            WSMessageCreator creator;
            // A name not registered by LoadMessageCreators throws.
            if (MessageCreators.TryGetValue(type, out creator))
            {
                WSMessage msg = creator.CreateMsg(this);

                // Set after construction, so the message's constructor sees ID 0.
                msg.MessageID = id;

                return msg;
            }

            throw new Exception("No MessageCreator found for '" + type + "'");
        }

        public virtual T CreateMessage<T>()
            where T : IWSMessage
        {
            // Single requires exactly one registered message type assignable to T and throws for
            // none or several; the new message keeps ID 0.
            return (T)(IWSMessage)MessageCreators.Values.Single(c => typeof(T).GetTypeInfo().IsAssignableFrom(c.MsgType)).CreateMsg(this);
        }

        public SerializationContentType ContentType { get; set; }

        /// <summary>
        /// Verarbeitet einen eingehenden Message-Request (am Server)
        /// oder einen eingehende Message-Response (auf dem Client).
        /// </summary>
        public void Parse(Stream inputStream)
        {
            // Json uses the hook only if one is assigned; otherwise the stream is read as XML.
            if (ContentType == SerializationContentType.Json && OnParse != null)
            {
                OnParse(this, inputStream);
                return;
            }

            // CloseInput makes disposing the reader also close inputStream.
            var settings = new XmlReaderSettings
            {
                CloseInput = true,
                IgnoreComments = true,
                IgnoreWhitespace = true,
                IgnoreProcessingInstructions = true
            };

            using (XmlReader reader = XmlReader.Create(inputStream, settings))
            {
                // Input without a messages element leaves the list unchanged.
                if (!reader.ReadToFollowing("messages"))
                {
                    return;
                }
                // The next Read continues from wherever msg.Parse left the reader. The first
                // EndElement reached here, normally the closing messages tag, ends parsing.
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            this.ParseMessage(reader);
                            break;

                        // Text directly inside messages is rejected.
                        case XmlNodeType.Text:
                        case XmlNodeType.CDATA:
                            throw new Exception("Not allowed at this place!");

                        case XmlNodeType.EndElement:
                            return;
                    }
                }
            }
        }

        private void ParseMessage(XmlReader reader)
        {
            if (reader.LocalName != "msg")
            {
                throw new Exception("Unexpected element '" + reader.LocalName + "'. 'message' expected.");
            }

            var msgType = reader.GetAttribute("type");
            if (String.IsNullOrWhiteSpace(msgType))
            {
                throw new Exception("'type' of message is missing.");
            }

            var msgId = reader.GetAttribute("id");
            if (String.IsNullOrWhiteSpace(msgId))
            {
                throw new Exception("'id' of message is missing.");
            }

            // Throws FormatException when id is not an integer.
            int id = XmlConvert.ToInt32(msgId);
            WSMessage msg;

            // At the client, ID 0 means a new message from the server. Any other ID must name a
            // message already in the list with the same class name, the ID having been assigned on
            // the way out by WSMessageListSerialization.
            if (CurrentLocation == LocationType.AtClient)
            {
                if (id == 0)
                {
                    msg = CreateMessage(msgType, id);
                }
                else
                {
                    // SingleOrDefault throws if two messages share the ID.
                    msg = this.Messages.SingleOrDefault(m => m.MessageID == id);
                    if (msg == null)
                    {
                        throw new Exception($"Message with type '{msgType}' and id ({id}) wasn't found in MessageList.");
                    }
                    if (msg.GetType().Name != msgType)
                    {
                        throw new Exception($"Message with type '{msgType}' and id ({msg.ToString()}) hasn't the same type ({msg.GetType().Name}) in MessageList.");
                    }
                }
            }
            else
            {
                // At the server every incoming message must carry a positive ID. The reply writes
                // the same ID back, so the client can match it.
                if (id <= 0)
                {
                    throw new Exception("id (" + id.ToString() + ") of message with type '" + msgType + "' is invalid for message sent from client to server.");
                }
                msg = CreateMessage(msgType, id);
            }

            msg.Parse(reader, CurrentLocation);

            // Avoids adding a message twice: a message matched by ID is already in the list, and a
            // created one may have joined through its constructor.
            if (!Messages.Contains(msg))
            {
                Messages.Add(msg);
            }
        }

        public virtual void Dispose()
        {
            // Disposes the messages but leaves them in the list.
            Messages.ForEach(m => m.Dispose());
        }

        public void Serialize(Stream outputStream)
        {
            if (ContentType == SerializationContentType.Json && OnSerialize != null)
            {
                OnSerialize(this, outputStream);
                return;
            }

            // Disposing the serializer writes the closing messages tag and flushes.
            using (var writer = new WSMessageListSerialization(this, outputStream))
            {
                foreach (WSMessage msg in this.Messages)
                {
                    writer.SerializeMessage(msg);
                }
            }
        }
    }

    /// <summary>
    /// Holds a message type and a delegate compiled once from its WSMessageList constructor, so
    /// each CreateMsg is a direct constructor call rather than a reflection invoke.
    /// </summary>
    public class WSMessageCreator
    {
        private readonly Func<WSMessageList, WSMessage> CreateAction;
        private readonly ConstructorInfo CtorInfo;

        public WSMessageCreator(TypeInfo msgType, ConstructorInfo ctorInfo)
        {
            this.MsgType = msgType ?? throw new ArgumentNullException(nameof(msgType));
            this.CtorInfo = ctorInfo ?? throw new ArgumentNullException(nameof(ctorInfo));

            // Builds the expression list => new MsgType(list) and compiles it.
            var param = System.Linq.Expressions.Expression.Parameter(typeof(WSMessageList));
            var newExpr = System.Linq.Expressions.Expression.New(ctorInfo, param);
            this.CreateAction = System.Linq.Expressions.Expression.Lambda<Func<WSMessageList, WSMessage>>(newExpr, param).Compile();
        }

        public TypeInfo MsgType { get; }

        public WSMessage CreateMsg(WSMessageList msgList)
        {
            return this.CreateAction(msgList);
        }
    }
}
