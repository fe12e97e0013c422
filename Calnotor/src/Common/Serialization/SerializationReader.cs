using System;
using System.Xml;

namespace Calnotor.Common.Serialization
{
    /// <summary>
    /// Forward-only reader the parsers work on. Every ReadElementContent* call leaves the reader
    /// on the element's end tag (or on the element itself when it is empty), so the next Read()
    /// moves to the following sibling.
    /// </summary>
    public abstract class SerializationReader
    {
        public abstract bool Read();
        public abstract XmlNodeType NodeType { get; }
        public abstract string LocalName { get; }
        public abstract bool IsEmptyElement { get; }
        public abstract string GetAttribute(string name);
        public abstract bool IsStartElement(string name);
        public abstract bool ReadToDescendant(string name);
        public abstract XmlNodeType MoveToContent();

        /// <summary>
        /// Disposing the result leaves the reader on the end tag of the current element.
        /// </summary>
        public abstract IDisposable ReadSubtree();

        public abstract object ReadElementContentAs(Type valueType);
        public abstract string ReadElementContentAsString();
        public abstract DateTime ReadElementContentAsDateTime();
        public abstract DateTimeOffset ReadElementContentAsDateTimeOffset();

        /// <summary>
        /// Decodes the base64 text the reader is on; returns 0 once the end tag is reached.
        /// </summary>
        public abstract int ReadContentAsBase64(byte[] buffer, int index, int count);
    }
}
