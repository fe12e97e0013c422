/*
 * Writes a message list as XML. The constructor opens the messages root, SerializeMessage adds one
 * msg element per message with its class name and ID around the message's own content, and Dispose
 * closes the root and flushes. The output is complete only after Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;

namespace Calnotor.BO.Core.Messages
{
    public class WSMessageListSerialization : IDisposable
    {
        private readonly WSMessageList MessageList;
        private readonly XmlWriter Writer;
        private Boolean IsDisposed;

        public WSMessageListSerialization(WSMessageList messageList, Stream outputStream)
        {
            MessageList = messageList;
            // UTF-8 without a byte order mark, indented only while a debugger is attached.
            var settings = new XmlWriterSettings()
            {
                Encoding = new UTF8Encoding(false),
                Indent = Debugger.IsAttached,
                NewLineHandling = NewLineHandling.Entitize
            };

            this.Writer = XmlWriter.Create(outputStream, settings);
            Writer.WriteStartElement("messages");
        }

        public void SerializeMessage(WSMessage msg)
        {
            Writer.WriteStartElement("msg");
            Writer.WriteAttributeString("type", msg.GetType().Name);
            // Client messages get an ID before sending so the server's reply can be matched to
            // them.
            if (MessageList.CurrentLocation == LocationType.AtClient && msg.MessageID == 0)
                msg.MessageID = MessageList.GenerateMessageID();
            Writer.WriteAttributeString("id", XmlConvert.ToString(msg.MessageID));
            msg.Serialize(Writer, MessageList.CurrentLocation);
            Writer.WriteEndElement();
        }

        public void Dispose()
        {
            // Guarded so a second Dispose writes no further end tag. The writer leaves
            // outputStream open, since CloseOutput keeps its default of false.
            if (!IsDisposed)
            {
                IsDisposed = true;
                Writer.WriteEndElement();
                Writer.Flush();
                Writer.Dispose();
            }
        }
    }
}
