using System;
using System.Text;
using System.Xml;

namespace Calnotor.Common.Serialization
{
    public class SerializationReaderXml : SerializationReader
    {
        private readonly XmlReader m_Reader;

        public SerializationReaderXml(XmlReader reader)
        {
            m_Reader = reader ?? throw new ArgumentNullException(nameof(reader));
        }

        public override bool Read() => m_Reader.Read();
        public override XmlNodeType NodeType => m_Reader.NodeType;
        public override string LocalName => m_Reader.LocalName;
        public override bool IsEmptyElement => m_Reader.IsEmptyElement;
        public override string GetAttribute(string name) => m_Reader.GetAttribute(name);
        public override bool IsStartElement(string name) => m_Reader.IsStartElement(name);
        public override bool ReadToDescendant(string name) => m_Reader.ReadToDescendant(name);
        public override XmlNodeType MoveToContent() => m_Reader.MoveToContent();
        public override IDisposable ReadSubtree() => m_Reader.ReadSubtree();

        public override int ReadContentAsBase64(byte[] buffer, int index, int count)
        {
            return m_Reader.ReadContentAsBase64(buffer, index, count);
        }

        /// <summary>
        /// Unlike XmlReader's own method this stops on the end tag instead of moving past it.
        /// </summary>
        public override string ReadElementContentAsString()
        {
            m_Reader.MoveToContent();
            if (m_Reader.NodeType != XmlNodeType.Element)
                throw new XmlException($"Element expected, found {m_Reader.NodeType}.");
            if (m_Reader.IsEmptyElement)
                return string.Empty;

            var text = new StringBuilder();
            while (m_Reader.Read() && m_Reader.NodeType != XmlNodeType.EndElement)
            {
                if (m_Reader.NodeType == XmlNodeType.Element)
                    throw new XmlException($"Element '{m_Reader.LocalName}' not allowed in a simple value.");
                if (m_Reader.NodeType == XmlNodeType.Text || m_Reader.NodeType == XmlNodeType.CDATA ||
                    m_Reader.NodeType == XmlNodeType.Whitespace || m_Reader.NodeType == XmlNodeType.SignificantWhitespace)
                    text.Append(m_Reader.Value);
            }
            return text.ToString();
        }

        /// <summary>
        /// Without an offset the value keeps Kind Unspecified, which ToLocalTime takes as UTC.
        /// </summary>
        public override DateTime ReadElementContentAsDateTime()
        {
            return XmlConvert.ToDateTime(ReadElementContentAsString(), XmlDateTimeSerializationMode.RoundtripKind);
        }

        public override DateTimeOffset ReadElementContentAsDateTimeOffset()
        {
            return XmlConvert.ToDateTimeOffset(ReadElementContentAsString());
        }

        /// <summary>
        /// The text forms are those CustomSerializer writes: XmlConvert for numbers, bools, chars and
        /// TimeSpan, base64 for byte[].
        /// </summary>
        public override object ReadElementContentAs(Type valueType)
        {
            if (valueType == typeof(DateTime))
                return ReadElementContentAsDateTime();
            if (valueType == typeof(DateTimeOffset))
                return ReadElementContentAsDateTimeOffset();

            var s = ReadElementContentAsString();
            if (valueType == typeof(byte[]))
                return Convert.FromBase64String(s);
            if (valueType == typeof(TimeSpan))
                return XmlConvert.ToTimeSpan(s);
            switch (Type.GetTypeCode(valueType))
            {
                case TypeCode.String: return s;
                case TypeCode.Boolean: return XmlConvert.ToBoolean(s);
                case TypeCode.Char: return XmlConvert.ToChar(s);
                case TypeCode.SByte: return XmlConvert.ToSByte(s);
                case TypeCode.Byte: return XmlConvert.ToByte(s);
                case TypeCode.Int16: return XmlConvert.ToInt16(s);
                case TypeCode.UInt16: return XmlConvert.ToUInt16(s);
                case TypeCode.Int32: return XmlConvert.ToInt32(s);
                case TypeCode.UInt32: return XmlConvert.ToUInt32(s);
                case TypeCode.Int64: return XmlConvert.ToInt64(s);
                case TypeCode.UInt64: return XmlConvert.ToUInt64(s);
                case TypeCode.Single: return XmlConvert.ToSingle(s);
                case TypeCode.Double: return XmlConvert.ToDouble(s);
                case TypeCode.Decimal: return XmlConvert.ToDecimal(s);
            }
            throw new NotSupportedException(valueType.Name + " isn't a simple value type.");
        }
    }
}
