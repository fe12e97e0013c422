using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Calnotor.Common.Serialization
{
    /// <summary>
    /// Writes values to a SerializationWriter by dispatching on type to the handler methods
    /// declared below and in subclasses; the counterpart of CustomParser.
    /// </summary>
    public class CustomSerializer
    {
        protected readonly SerializationWriter Writer;
        protected readonly SerializationHandlers SerializationHandlers;

        public CustomSerializer(SerializationWriter writer)
        {
            Writer = writer;
            SerializationHandlers = new SerializationHandlers(this);
        }

        public SerializationOptions Options { get; set; } = SerializationOptions.Default;

        /// <summary>
        /// Writes obj into the current element: through its handler, or else its members, without
        /// an element of its own.
        /// </summary>
        public void Serialize(object obj)
        {
            Write(obj, null, null);
        }

        /// <summary>
        /// Writes each public member as an element named like the member.
        /// </summary>
        public void SerializeMembers(object obj)
        {
            foreach (var memberInfo in SerializationMembersInfo.Create(obj.GetType()).Members)
            {
                if (!CanSerializeMember(memberInfo, obj))
                    continue;

                var value = memberInfo is PropertyInfo pi ? pi.GetValue(obj) : ((FieldInfo)memberInfo).GetValue(obj);
                if (value == null && !Options.HasFlag(SerializationOptions.MembersWithNullValue))
                    continue;

                Writer.WriteStartObject(memberInfo.Name);
                Write(value, memberInfo, obj);
                Writer.WriteEndObject();
            }
        }

        /// <summary>
        /// Null becomes a null attribute on an empty element, which CustomParser reads as null.
        /// </summary>
        private void Write(object value, MemberInfo memberInfo, object parentObj)
        {
            if (value == null)
            {
                Writer.WriteAttributeString("null", "true");
                return;
            }

            var handler = SerializationHandlers.GetHandler(value.GetType());
            if (handler != null)
                handler.Write(this, value, memberInfo, parentObj);
            else
                SerializeMembers(value);
        }

        /// <summary>
        /// Only public members are written, and only when Options includes the matching flag.
        /// </summary>
        protected virtual bool CanSerializeMember(MemberInfo memberInfo, object obj)
        {
            if (memberInfo is PropertyInfo pi)
                return Options.HasFlag(SerializationOptions.Properties) && pi.GetMethod != null && pi.GetMethod.IsPublic;
            if (memberInfo is FieldInfo fi)
                return Options.HasFlag(SerializationOptions.Fields) && fi.IsPublic;
            return false;
        }

        #region Serialization-handlers

        [SerializationHandler(typeof(ICustomSerialization))]
        protected static void SerializeCustom(CustomSerializer serializer, object value)
        {
            ((ICustomSerialization)value).Serialize(serializer, serializer.Writer);
        }

        [SerializationHandler(typeof(ICustomSerialization2))]
        protected static void SerializeCustom2(CustomSerializer serializer, object value, MemberInfo memberInfo, object parentObj)
        {
            ((ICustomSerialization2)value).Serialize(serializer, serializer.Writer, memberInfo, parentObj);
        }

        /// <summary>
        /// The text forms are those SerializationReaderXml.ReadElementContentAs reads back.
        /// </summary>
        [SerializationHandler(typeof(long))]
        [SerializationHandler(typeof(int))]
        [SerializationHandler(typeof(short))]
        [SerializationHandler(typeof(string))]
        [SerializationHandler(typeof(decimal))]
        [SerializationHandler(typeof(double))]
        [SerializationHandler(typeof(float))]
        [SerializationHandler(typeof(char))]
        [SerializationHandler(typeof(byte))]
        [SerializationHandler(typeof(SByte))]
        [SerializationHandler(typeof(UInt64))]
        [SerializationHandler(typeof(UInt32))]
        [SerializationHandler(typeof(UInt16))]
        [SerializationHandler(typeof(byte[]))]
        [SerializationHandler(typeof(TimeSpan))]
        protected static void SerializePrimitives(CustomSerializer serializer, object value)
        {
            string s;
            switch (value)
            {
                case string v: s = v; break;
                case byte[] v: s = Convert.ToBase64String(v); break;
                case TimeSpan v: s = XmlConvert.ToString(v); break;
                case char v: s = XmlConvert.ToString(v); break;
                case long v: s = XmlConvert.ToString(v); break;
                case int v: s = XmlConvert.ToString(v); break;
                case short v: s = XmlConvert.ToString(v); break;
                case decimal v: s = XmlConvert.ToString(v); break;
                case double v: s = XmlConvert.ToString(v); break;
                case float v: s = XmlConvert.ToString(v); break;
                case byte v: s = XmlConvert.ToString(v); break;
                case sbyte v: s = XmlConvert.ToString(v); break;
                case ulong v: s = XmlConvert.ToString(v); break;
                case uint v: s = XmlConvert.ToString(v); break;
                case ushort v: s = XmlConvert.ToString(v); break;
                default: throw new NotSupportedException(value.GetType().Name);
            }
            serializer.Writer.WriteValue(s);
        }

        /// <summary>
        /// A BooleanSerializationAttribute on the member picks the words written for true and false.
        /// </summary>
        [SerializationHandler(typeof(bool))]
        protected static void SerializeBoolean(CustomSerializer serializer, object value, MemberInfo memberInfo, object parentObj)
        {
            var attr = memberInfo?.GetCustomAttribute<BooleanSerializationAttribute>();
            if (attr != null)
                serializer.Writer.WriteValue((bool)value ? attr.TrueValue : attr.FalseValue);
            else
                serializer.Writer.WriteValue(XmlConvert.ToString((bool)value));
        }

        #region specific types

        /// <summary>
        /// Enums travel by name.
        /// </summary>
        [SerializationHandler(typeof(System.Enum))]
        [SerializationHandler(typeof(Uri))]
        [SerializationHandler(typeof(QualifiedTableName))]
        [SerializationHandler(typeof(QualifiedFieldName))]
        [SerializationHandler(typeof(ILinkedFields))]
        protected static void SerializeToString(CustomSerializer serializer, object value)
        {
            serializer.Writer.WriteValue(value.ToString());
        }

        [SerializationHandler(typeof(Guid))]
        protected static void SerializeGuid(CustomSerializer serializer, object value)
        {
            serializer.Writer.WriteValue(((Guid)value).ToString("D"));
        }

        /// <summary>
        /// Written with the offset of local time, so the parser's ToLocalTime gives the same time
        /// back; an Unspecified value counts as local.
        /// </summary>
        [SerializationHandler(typeof(DateTime))]
        protected static void SerializeDateTime(CustomSerializer serializer, object value)
        {
            serializer.Writer.WriteValue(XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.Local));
        }

        [SerializationHandler(typeof(DateTimeOffset))]
        protected static void SerializeDateTimeOffset(CustomSerializer serializer, object value)
        {
            serializer.Writer.WriteValue(XmlConvert.ToString((DateTimeOffset)value));
        }

        /// <summary>
        /// The whole stream from its start, as base64.
        /// </summary>
        [SerializationHandler(typeof(Stream))]
        protected static void SerializeStream(CustomSerializer serializer, object value)
        {
            var stream = (Stream)value;
            if (stream.CanSeek)
                stream.Position = 0;
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            serializer.Writer.WriteValue(Convert.ToBase64String(ms.GetBuffer(), 0, (int)ms.Length));
        }

        /// <summary>
        /// Each item becomes an element named "Item" or the ListSerializationAttribute's name.
        /// </summary>
        [SerializationHandler(typeof(System.Collections.Generic.List<>), TypeIsObject = true)]
        protected void SerializeGenericList(CustomSerializer serializer, object value, MemberInfo memberInfo, object parentObj)
        {
            string itemName = memberInfo?.GetCustomAttribute<ListSerializationAttribute>()?.ItemName ?? "Item";
            var list = (IList)value;
            // An empty list still gets an end tag of its own, since an empty element reads as null.
            if (list.Count == 0)
                Writer.WriteValue("");
            foreach (var item in list)
            {
                Writer.WriteStartObject(itemName);
                Write(item, null, parentObj);
                Writer.WriteEndObject();
            }
        }

        /// <summary>
        /// Each entry holds a Key element then a Value element.
        /// </summary>
        [SerializationHandler(typeof(System.Collections.Generic.Dictionary<,>), TypeIsObject = true)]
        protected void SerializeGenericDictionary(CustomSerializer serializer, object value, MemberInfo memberInfo, object parentObj)
        {
            var dictionary = (IDictionary)value;
            if (dictionary.Count == 0)
                Writer.WriteValue("");
            foreach (DictionaryEntry entry in dictionary)
            {
                Writer.WriteStartObject("Item");
                Writer.WriteStartObject("Key");
                Write(entry.Key, null, parentObj);
                Writer.WriteEndObject();
                Writer.WriteStartObject("Value");
                Write(entry.Value, null, parentObj);
                Writer.WriteEndObject();
                Writer.WriteEndObject();
            }
        }

        #endregion

        #endregion
    }
}
