/*
 * Reads an object graph back from a SerializationReader, either filling existing objects or
 * creating new ones. Every Parse overload ends in Read, which returns null for empty or
 * null-marked elements and otherwise asks SerializationHandlers for a handler that matches the
 * value type. When no handler matches, Read reuses or creates an instance and walks its child
 * elements through ParseMembers. ParseMembers matches each element name to a property or field and
 * recurses back into Read. Handlers are the attributed methods below, found by reflection on this
 * object's runtime type, so a derived parser adds types by declaring more attributed methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Xml;

namespace Calnotor.Common.Serialization
{
    public class CustomParser
    {
        /// <summary>
        /// Single cursor that every method and handler advances; each step depends on where the
        /// previous step left it.
        /// </summary>
        protected readonly SerializationReader Reader;
        protected readonly SerializationHandlers SerializationHandlers;

        public CustomParser(SerializationReader reader)
        {
            Reader = reader;
            // Built from this instance, so handlers declared by derived parser classes are picked
            // up, and non-static handler methods such as ParseGenericList are bound to this
            // object.
            SerializationHandlers = new SerializationHandlers(this);
        }

        /// <summary>
        /// Read by CanParseMember: the Properties and Fields flags decide whether elements matched
        /// to properties or to fields may be parsed.
        /// </summary>
        public SerializationOptions Options { get; set; } = SerializationOptions.Default;

        #region user methods

        /// <summary>
        /// The runtime type of obj is used, so a null obj raises NullReferenceException.
        /// </summary>
        public object Parse(string name, object obj)
        {
            return Parse(name, obj, obj.GetType());
        }

        public object Parse(string name, object obj, Type objType)
        {
            // Guards that the current node is a start element called name, e.g.
            // ParseGenericDictionary calling Parse("Key", ...) on a Value element throws here.
            if (!Reader.IsStartElement(name))
            {
                throw new Exception("Current Element isn't a StartElement with name '" + name + "'.");
            }
            return Parse(obj, objType);
        }

        public void Parse(object obj)
        {
            Parse(obj, obj.GetType());
        }

        public object Parse(object obj, Type objType)
        {
            // At top level there is no member or parent, so Read rethrows a failure here without
            // adding the member-name wrapper.
            return Read(objType, obj, null, null);
        }

        // parses all members of obj, reader must be at Element-Start
        public void ParseMembersIfNotEmpty(object obj)
        {
            // The empty check applies to the content node reached here; an empty element leaves
            // obj exactly as it was.
            Reader.MoveToContent();
            if (Reader.IsEmptyElement)
            {
                // nothing to parse, early exit
                return;
            }

            ParseMembers(obj);
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Expects the reader on obj's start element, dispatches each child element by local name,
        /// and stops at the first EndElement the loop itself meets.
        /// </summary>
        protected void ParseMembers(object obj)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));
            // A derived parser can refuse a whole object through CanParseObject; the subtree is
            // opened and disposed at once to move past it, and obj keeps its current values.
            if (!CanParseObject(obj))
            {
                // skip serialized object but parse it if you need to
                using (Reader.ReadSubtree()) { }
                return;
            }

            var uimInfo = SerializationMembersInfo.Create(obj.GetType());

            while (Reader.Read())
            {
                if (Reader.NodeType == XmlNodeType.Element)
                {
                    ParseMemberValue(uimInfo, Reader.LocalName, obj);
                }
                else if (Reader.NodeType == XmlNodeType.EndElement)
                {
                    // end of json-object
                    break;
                }
            }
        }

        /// <summary>
        /// Unknown element names are skipped, so extra data in the input is tolerated. A known
        /// member that CanParseMember refuses throws instead of being skipped.
        /// </summary>
        private void ParseMemberValue(SerializationMembersInfo info, string name, object obj)
        {
            var memberInfo = info.GetMember(name);
            if (memberInfo != null)
            {
                if (!CanParseMember(memberInfo, obj))
                {
                    throw new InvalidOperationException(memberInfo.Name + " can't parsed!");
                }

                if (memberInfo is PropertyInfo pi)
                {
                    // The current value is passed into Read so that objects held by members are
                    // filled in place: a get-only List<int> property is cleared and refilled by
                    // the list handler, and only the write-back is skipped because CanWrite is
                    // false.
                    var value = Read(pi.PropertyType, pi.GetValue(obj), pi, obj);
                    if (pi.CanWrite)
                    {
                        SetMemberValue(pi, obj, value);
                    }
                }
                else if (memberInfo is FieldInfo fi)
                {
                    var value = Read(fi.FieldType, fi.GetValue(obj), fi, obj);
                    // The element of a readonly or const field is still consumed, but the field is
                    // not assigned.
                    if (!fi.IsInitOnly && !fi.IsLiteral)
                    {
                        SetMemberValue(fi, obj, value);
                    }
                }
            }
            else
            {
                using (Reader.ReadSubtree())
                { }
            }
        }

        /// <summary>
        /// Central dispatch for one value. An empty element, or one carrying a null attribute with
        /// any value (even "false"), yields null whatever value was passed, so a writable member is
        /// reset to null. Otherwise the matching handler reads the element. Without a handler, the
        /// existing instance, or a new one from CreateObject, has its child elements parsed as
        /// members.
        /// </summary>
        private object Read(Type valueType, object value, MemberInfo mi, object parentObj)
        {
            if (Reader.IsEmptyElement || Reader.GetAttribute("null") != null)
            {
                return null;
            }
            valueType = Types.GetGenericNullable(valueType);

            SerializationHandler handler = SerializationHandlers.GetHandler(valueType);
            try
            {
                if (handler != null)
                {
                    value = handler.Read(this, valueType, value, mi, parentObj);
                }
                else
                {
                    // no direct handler for valueType found, get MemberInfo from value object and assign all values
                    if (value == null)
                        value = CreateObject(valueType);
                    ParseMembersIfNotEmpty(value);
                }

                return value;
            }
            catch (Exception e)
            {
                // Adds the member to the error: a bad value in Order.Total becomes "Error on
                // Read(Order.Total)" with the original error as its inner exception. Nested
                // members are wrapped again at each level, giving a chain from the outer member to
                // the inner one.
                if (mi != null)
                    throw new Exception($"Error on Read({mi.DeclaringType.Name}.{mi.Name})", e);
                throw;
            }
        }

        /// <summary>
        /// Reached only for types without a handler and without an existing instance;
        /// Activator.CreateInstance needs a public parameterless constructor for reference types,
        /// otherwise it throws MissingMethodException.
        /// </summary>
        protected virtual object CreateObject(Type valueType)
        {
            if (valueType == null)
                throw new ArgumentNullException(nameof(valueType));
            return Activator.CreateInstance(valueType);
        }

        protected virtual bool CanParseObject(object obj)
        {
            return true;
        }

        /// <summary>
        /// Members that are neither properties nor fields are refused, which ParseMemberValue turns
        /// into an exception rather than a skip.
        /// </summary>
        protected virtual bool CanParseMember(MemberInfo memberInfo, object obj)
        {
            if (memberInfo is PropertyInfo)
                return Options.HasFlag(SerializationOptions.Properties);
            if (memberInfo is FieldInfo)
                return Options.HasFlag(SerializationOptions.Fields);
            return false;
        }

        /// <summary>
        /// Single write point for parsed values; QueuedObjParserBase.ParseObjects also uses it for
        /// deferred references, so an override affects both paths.
        /// </summary>
        protected virtual void SetMemberValue(MemberInfo memberInfo, object obj, object value)
        {
            try
            {
                if (memberInfo is PropertyInfo pi)
                {
                    pi.SetValue(obj, value);
                }
                else if (memberInfo is FieldInfo fi)
                {
                    fi.SetValue(obj, value);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region Serialization-handlers

        /// <summary>
        /// Objects implementing ICustomSerialization read themselves: the existing instance is
        /// reused or a new one is created, and it receives the parser and its reader.
        /// </summary>
        [SerializationHandler(typeof(ICustomSerialization))]
        protected static object ParseCustom(CustomParser parser, Type valueType, object value, MemberInfo memberInfo, object parentObj)
        {
            if (value == null)
                value = Activator.CreateInstance(valueType);
            var customSerializable = (ICustomSerialization)value;

            customSerializable.Parse(parser, parser.Reader);
            return customSerializable;
        }

        /// <summary>
        /// Like ParseCustom, but the object is also given the member it fills and the object that
        /// owns that member.
        /// </summary>
        [SerializationHandler(typeof(ICustomSerialization2))]
        protected static object ParseCustom2(CustomParser parser, Type valueType, object value, MemberInfo memberInfo, object parentObj)
        {
            if (value == null)
                value = Activator.CreateInstance(valueType);
            var customSerializable = (ICustomSerialization2)value;

            customSerializable.Parse(parser, parser.Reader, memberInfo, parentObj);
            return customSerializable;
        }

        /// <summary>
        /// One method is registered for many types through repeated attributes, and the reader
        /// converts the element text to valueType.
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
        protected static object ParsePrimitives(CustomParser parser, Type valueType, object value, MemberInfo memberInfo, object parentObj)
        {
            var primitive = parser.Reader.ReadElementContentAs(valueType);
            return primitive;
        }

        [SerializationHandler(typeof(bool))]
        protected static object ParseBoolean(CustomParser parser, Type valueType, object value, MemberInfo memberInfo, object parentObj)
        {
            // List items read through a handler pass no memberInfo, so they never see a
            // BooleanSerialization attribute and go straight to the reader's conversion.
            if (memberInfo != null)
            {
                var attr = memberInfo?.GetCustomAttribute<BooleanSerializationAttribute>();
                if (attr != null)
                {
                    // The element is consumed here, so text matching neither word is converted
                    // from the string already read.
                    var s = parser.Reader.ReadElementContentAsString();
                    // The comparison ignores case. With [BooleanSerialization("Y", "N")], "y"
                    // yields true and "n" yields false. Text such as "true" or "0" falls through
                    // to XmlConvert.ToBoolean, and "maybe" throws FormatException.
                    if (string.Equals(s, attr.TrueValue, StringComparison.OrdinalIgnoreCase))
                        return true;
                    if (string.Equals(s, attr.FalseValue, StringComparison.OrdinalIgnoreCase))
                        return false;
                    return XmlConvert.ToBoolean(s);
                }
            }
            return parser.Reader.ReadElementContentAs(valueType);
        }


        #region specific types

        /// <summary>
        /// Every enum type subclasses System.Enum, so this one handler serves all enums; the
        /// element text is handed to Types.EnumParseName.
        /// </summary>
        [SerializationHandler(typeof(System.Enum))]
        protected static object ParseEnum(CustomParser parser, Type valueType, object value, MemberInfo memberInfo, object parentObj)
        {
            var s = parser.Reader.ReadElementContentAsString();
            value = Types.EnumParseName(valueType, s, true);
            return value;
        }

        [SerializationHandler(typeof(Guid))]
        protected static object ParseGuid(CustomParser parser, Type valueType, object value, MemberInfo memberInfo, object parentObj)
        {
            value = Guid.Parse(parser.Reader.ReadElementContentAsString());
            return value;
        }

        [SerializationHandler(typeof(Uri))]
        protected static object ParseUri(CustomParser parser, Type valueType, object value, MemberInfo memberInfo, object parentObj)
        {
            // The Uri(string) constructor needs an absolute URI; relative text throws
            // UriFormatException.
            value = new Uri(parser.Reader.ReadElementContentAsString());
            return value;
        }

        [SerializationHandler(typeof(QualifiedTableName))]
        protected static object ParseQualifiedTableName(CustomParser parser, Type valueType, object value, MemberInfo memberInfo, object parentObj)
        {
            value = new QualifiedTableName(parser.Reader.ReadElementContentAsString());
            return value;
        }

        [SerializationHandler(typeof(QualifiedFieldName))]
        protected static object ParseQualifiedFieldName(CustomParser parser, Type valueType, object value, MemberInfo memberInfo, object parentObj)
        {
            value = new QualifiedFieldName(parser.Reader.ReadElementContentAsString());
            return value;
        }

        [SerializationHandler(typeof(ILinkedFields))]
        protected static object ParseLinkedTableFieldsPath(CustomParser parser, Type valueType, object value, MemberInfo memberInfo, object parentObj)
        {
            // The requested type and the passed instance are not consulted: the result is always a
            // new LinkedFields built from the element text.
            value = new LinkedFields(parser.Reader.ReadElementContentAsString());
            return value;
        }

        [SerializationHandler(typeof(DateTime))]
        protected static object ParseDateTime(CustomParser parser, Type valueType, object value, MemberInfo memberInfo, object parentObj)
        {
            // ToLocalTime treats a value of Kind Unspecified as UTC, so text without a zone is
            // shifted by the local offset; a Local value stays as it is.
            return parser.Reader.ReadElementContentAsDateTime().ToLocalTime();
        }

        [SerializationHandler(typeof(DateTimeOffset))]
        protected static object ParseDateTimeOffset(CustomParser parser, Type valueType, object value, MemberInfo memberInfo, object parentObj)
        {
            // The instant is kept; only the offset changes to the local zone's offset.
            return parser.Reader.ReadElementContentAsDateTimeOffset().ToLocalTime();
        }

        [SerializationHandler(typeof(Stream))]
        protected static object ParseStream(CustomParser parser, Type valueType, object value, MemberInfo memberInfo, object parentObj)
        {
            // Steps from the start element onto its content so that ReadContentAsBase64 can decode
            // it.
            parser.Reader.Read();
            // An existing stream is written from its current position; otherwise a new
            // MemoryStream is created and returned.
            var stream = value as Stream;
            if (stream == null)
            {
                var ms = new MemoryStream();
                stream = ms;
                value = ms;
            }
            var buffer = new byte[4096];
            int bytesRead;
            // Decodes in 4096-byte chunks until 0 comes back: 10000 decoded bytes arrive as 4096,
            // 4096 and 1808.
            while ((bytesRead = parser.Reader.ReadContentAsBase64(buffer, 0, buffer.Length)) > 0)
                stream.Write(buffer, 0, bytesRead);
            // Rewound so the caller reads from the start; a stream that cannot seek is returned as
            // it is.
            if (stream.CanSeek)
                stream.Position = 0;
            return value;
        }

        /// <summary>
        /// Items use the element type's handler when one exists; otherwise each item is created and
        /// parsed as an object from an element named ItemName, which defaults to "Item".
        /// </summary>
        [SerializationHandler(typeof(List<>), TypeIsObject = true)]
        protected object ParseGenericList(CustomParser parser, Type valueType, object value, MemberInfo memberInfo, object parentObj)
        {
            string itemName = "Item";
            bool flat = false;
            if (memberInfo != null)
            {
                var attr = memberInfo?.GetCustomAttribute<ListSerializationAttribute>();
                if (attr != null)
                {
                    itemName = attr.ItemName;
                    flat = attr.Flat;
                }
            }

            // The passed value comes back untouched, so an empty list element neither clears an
            // existing list nor creates a new one.
            if (Reader.IsEmptyElement)
                return value;

            System.Collections.IList list;
            if (value != null)
            {
                list = (System.Collections.IList)value;
                // Non-flat lists are replaced, so old items go first. Flat lists keep their items,
                // so each repeated element appends one more.
                if (!flat)
                    list.Clear();
            }
            else
                list = (System.Collections.IList)Activator.CreateInstance(valueType);

            var types = valueType.GenericTypeArguments;
            var handler = SerializationHandlers.GetHandler(types[0]);

            // In flat mode the current element itself is one item. It is parsed through
            // Parse(itemName, ...), so the member's element name must equal ItemName or Parse
            // throws.
            if (flat)
            {
                object item = handler == null ? Activator.CreateInstance(types[0]) : null;
                item = Parse(itemName, item, types[0]);
                list.Add(item);
            }
            else
            {
                while (Reader.Read())
                {
                    if (Reader.NodeType == XmlNodeType.Element)
                    {
                        object item;
                        // Handled items are read with no member, no existing value and no check of
                        // the element name; unhandled items must be named itemName.
                        if (handler != null)
                            item = handler.Read(parser, types[0], null, null, parentObj);
                        else
                        {
                            item = Activator.CreateInstance(types[0]);
                            item = Parse(itemName, item, types[0]);
                        }
                        list.Add(item);
                    }
                    else if (Reader.NodeType == XmlNodeType.EndElement)
                    {
                        break;
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Expects each entry as a child element holding a Key element and then a Value element,
        /// e.g. &lt;Entry&gt;&lt;Key&gt;a&lt;/Key&gt;&lt;Value&gt;1&lt;/Value&gt;&lt;/Entry&gt;.
        /// The entry element's own name is not checked. An existing dictionary is cleared first.
        /// </summary>
        [SerializationHandler(typeof(Dictionary<,>), TypeIsObject = true)]
        protected object ParseGenericDictionary(CustomParser parser, Type valueType, object value, MemberInfo memberInfo, object parentObj)
        {
            if (Reader.IsEmptyElement)
                return value;

            System.Collections.IDictionary list;
            if (value != null)
            {
                list = (System.Collections.IDictionary)value;
                list.Clear();
            }
            else
                list = (System.Collections.IDictionary)Activator.CreateInstance(valueType);

            var types = valueType.GenericTypeArguments;

            while (Reader.Read())
            {
                if (Reader.NodeType == XmlNodeType.Element)
                {
                    // Value types start from their default so that a struct without a handler has
                    // an instance to fill; reference types start as null and Read creates them
                    // when needed.
                    object key = types[0].GetTypeInfo().IsValueType ? Activator.CreateInstance(types[0]) : null;
                    object value2 = types[1].GetTypeInfo().IsValueType ? Activator.CreateInstance(types[1]) : null;

                    // A missing Key aborts the whole read. The Value element must come right after
                    // it, because Parse("Value", ...) checks the node reached after a single Read.
                    if (Reader.ReadToDescendant("Key") == false)
                        throw new Exception("Key not found.");
                    key = Parse("Key", key, types[0]);

                    Reader.Read();

                    value2 = Parse("Value", value2, types[1]);
                    // Assigning through the indexer means a duplicate key overwrites the earlier
                    // one: the last entry wins and no exception is raised.
                    list[key] = value2;

                    // Advances to the entry's end element so that the outer loop's next Read moves
                    // on to the following entry.
                    Reader.Read(); // read end-element
                    while (Reader.NodeType != XmlNodeType.EndElement)
                        Reader.Read();
                }
                else if (Reader.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }
            }

            return list;
        }

        #endregion

        #endregion
    }
}
