namespace Calnotor.Common.Serialization
{
    /// <summary>
    /// Writes the members of a message; a shared object is written once by the parent's
    /// OuterSerializer and the member only holds its index.
    /// </summary>
    public class MessageSerializerBase : CustomSerializer
    {
        protected readonly MessageListSerializerBase Parent;

        public MessageSerializerBase(MessageListSerializerBase parent, SerializationWriter writer)
            : base(writer)
        {
            Parent = parent;
        }

        #region Serialization-handlers

        /// <summary>
        /// The empty value gives the member an end tag of its own, since an empty element reads as
        /// null.
        /// </summary>
        protected virtual void SerializeQueuedObj(CustomSerializer serializer, object value)
        {
            int index = Parent.OuterSerializer.SerializeObj(value);

            Writer.WriteAttributeString(QueuedObjSerializerBase.ObjectIndexAttributeName, index.ToString());
            Writer.WriteValue("");
        }

        #endregion
    }
}
