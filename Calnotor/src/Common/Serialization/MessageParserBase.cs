/*
 * Parses a msg element in two stages. First the objects in its _msg_objects block are read into
 * the sub-parser's history. Then the message's own members are parsed, and queued-object
 * references are resolved by index against that history.
 */
using System;
using System.Reflection;

namespace Calnotor.Common.Serialization
{
    public class MessageParserBase : CustomParser
    {
        protected QueuedObjParserBase SubParser;

        public MessageParserBase(SerializationReader reader, QueuedObjParserBase subParser)
            : base(reader)
        {
            SubParser = subParser;
        }

        public void ParseMessage(object msg)
        {
            // Returns silently, leaving msg unchanged, when the current element is not msg or has
            // no _msg_objects descendant.
            if (!Reader.IsStartElement("msg"))
                return;
            if (!Reader.ReadToDescendant("_msg_objects"))
                return;
            if (Reader.IsEmptyElement == false)
                SubParser.ParseObjects();
            ParseMembers(msg);
        }



        #region Serialization-handlers

        protected virtual object ParseQueuedObj(CustomParser parser, Type valueType, object value, MemberInfo memberInfo, object parentObj)
        {
            var objectIndex = Convert.ToInt32(Reader.GetAttribute(QueuedObjSerializerBase.ObjectIndexAttributeName));

            if (Reader.IsEmptyElement == false)
                Reader.Read();

            object obj;
            if (SubParser.GetObjectHistory<object>(objectIndex, out obj))
            {
                return obj;
            }
            else
            {
                // Unlike the sub-parser's version, an unknown index throws here instead of being
                // deferred, because ParseMessage reads all objects before the members.
                throw new Exception(string.Format("QueuedObj with index {0} in ObjectHistory not found.", objectIndex));
            }
        }

        #endregion
    }
}
