using System;

namespace Calnotor.Common.Serialization
{
    /// <summary>
    /// Element-based writer the serializers work on: an object or member is a start/end pair with
    /// attributes and a text value in between.
    /// </summary>
    public abstract class SerializationWriter : IDisposable
    {
        public abstract void WriteStartObject(string name);
        public abstract void WriteEndObject();
        public abstract void WriteAttributeString(string name, string value);
        public abstract void WriteValue(string value);
        public abstract void Flush();
        public abstract void Dispose();
    }
}
