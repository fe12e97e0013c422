using System.IO;
using System.Text;
using System.Xml;

namespace Calnotor.Common.Serialization
{
    public class SerializationWriterXml : SerializationWriter
    {
        private readonly XmlWriter m_Writer;
        private readonly bool m_OwnsWriter;

        /// <summary>
        /// Writes into an XmlWriter owned by the caller; Dispose leaves it open.
        /// </summary>
        public SerializationWriterXml(XmlWriter writer)
        {
            m_Writer = writer;
        }

        /// <summary>
        /// Writes UTF-8 into the stream; a fragment may hold several root elements.
        /// </summary>
        public SerializationWriterXml(Stream output, bool fragment, bool omitXmlDeclaration)
        {
            var settings = new XmlWriterSettings
            {
                Encoding = new UTF8Encoding(false),
                ConformanceLevel = fragment ? ConformanceLevel.Fragment : ConformanceLevel.Document,
                OmitXmlDeclaration = omitXmlDeclaration,
                CloseOutput = false
            };
            m_Writer = XmlWriter.Create(output, settings);
            m_OwnsWriter = true;
        }

        public override void WriteStartObject(string name) => m_Writer.WriteStartElement(name);

        public override void WriteEndObject() => m_Writer.WriteEndElement();

        public override void WriteAttributeString(string name, string value) => m_Writer.WriteAttributeString(name, value);

        /// <summary>
        /// An empty string still gives a separate end tag, so the element is not read as empty.
        /// </summary>
        public override void WriteValue(string value) => m_Writer.WriteString(value);

        public override void Flush() => m_Writer.Flush();

        public override void Dispose()
        {
            if (m_OwnsWriter)
                m_Writer.Dispose();
        }
    }
}
