/*
 * Reads messages back. MessageParser parses the message body and hands queued objects to a
 * QueuedObjParser built on the same SerializationReader and LocationType. Member parsing is
 * allowed only when MessageSerializationLogic for that location and the base class both agree.
 * QueuedObjParser builds objects only for element names ending in "Dto" and throws for any other
 * name. OverwriteModifiedObjects on MessageParser only forwards to the sub parser's field.
 */
using System;
using System.Reflection;
using Calnotor.BO.Core.DTO;
using Calnotor.BO.Core.Messages;
using Calnotor.Common.Serialization;

namespace Calnotor.BO.Core.Serialization
{
	public class MessageParser : MessageParserBase
	{
		readonly LocationType m_Location;

		public MessageParser( SerializationReader reader, LocationType location )
			: base(reader, new QueuedObjParser(reader,location))
		{
			m_Location = location;
		}

		public bool OverwriteModifiedObjects
		{
			// The cast holds for the QueuedObjParser passed to the base constructor; the flag is
			// stored only there, so setting it on either object has the same effect.
			get { return ((QueuedObjParser)SubParser).OverwriteModifiedObjects; }
			set { ((QueuedObjParser)SubParser).OverwriteModifiedObjects = value; }
		}

		protected override bool CanParseMember( MemberInfo memberInfo, object obj )
		{
			return MessageSerializationLogic.CanParseMember(m_Location,memberInfo,obj) &&
				base.CanParseMember(memberInfo, obj);
		}

		[SerializationHandler(typeof(DataTransferObject), TypeIsObject = true)]
		protected override object ParseQueuedObj(CustomParser parser, Type valueType, object value, MemberInfo memberInfo, object parentObj)
		{
			return base.ParseQueuedObj(parser, valueType, value, memberInfo, parentObj);
		}
	}

	public class QueuedObjParser : QueuedObjParserBase
	{
		readonly LocationType m_Location;

		/// <summary>
		/// Plain public field, false unless a caller sets it, usually through
		/// MessageParser.OverwriteModifiedObjects.
		/// </summary>
		public bool OverwriteModifiedObjects;

		public QueuedObjParser(SerializationReader reader, LocationType location )
			: base(reader)
		{
			m_Location = location;
		}

		/// <summary>
		/// The suffix test is ordinal and case-sensitive: "CustomerDto" matches, while
		/// "CustomerDTO" or "customerdto" falls through to the exception. CreateDto reads from the
		/// shared Reader and does not use the name itself.
		/// </summary>
		protected override object CreateObject(String name, ref Object customData)
		{
			if (name.EndsWith("Dto", StringComparison.Ordinal))
			{
				return DataTransferObject.CreateDto(Reader);
            }
            else
            {
                throw new Exception($"Unknown queued obj type '{name}'.");
            }
        }

        [SerializationHandler(typeof(DataTransferObject), TypeIsObject = true)]
        protected override object ParseQueuedObj(CustomParser parser, Type valueType, object value, MemberInfo memberInfo, object parentObj)
        {
            return base.ParseQueuedObj(parser, valueType, value, memberInfo, parentObj);
        }
    }
}
