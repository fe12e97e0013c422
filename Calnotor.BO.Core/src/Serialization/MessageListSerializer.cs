/*
 * Writes one message into an outer XML writer. SerializeMessage wraps the outer XmlWriter in a
 * SerializationWriterXml that a QueuedObjSerializer drives. It renders the message itself through
 * a MessageSerializer into an in-memory buffer. Both serializers carry the same LocationType, and
 * MessageSerializer uses it with MessageSerializationLogic to decide which members are written.
 * The outer "_msg_objects" element is flushed before the buffered message text is appended raw to
 * the outer writer. QueuedObjSerializer adds id, state and uid attributes for each
 * DataTransferObject it starts, and skips every member of one in the Deleting state.
 */
using System;
using System.IO;
using System.Xml;
using Calnotor.BO.Core.DTO;
using Calnotor.BO.Core.Messages;
using Calnotor.Common.Serialization;

namespace Calnotor.BO.Core.Serialization
{
	public class MessageListSerializer : MessageListSerializerBase
	{
		LocationType m_Location;

		public MessageListSerializer(XmlWriter outerWriter, LocationType location)
			: base(outerWriter)
		{
			m_Location = location;
		}

		public override void SerializeMessage(Object msg)
		{
			using (SerializationWriterXml outerSerializer = new SerializationWriterXml(OuterWriter))
			{
				// OuterSerializer is replaced on every call, so it always wraps this call's outer
				// writer rather than one from an earlier message.
				OuterSerializer = new QueuedObjSerializer(outerSerializer,m_Location);

				// create a temporary stream to write to, because we use custom prefixes
				var stream = new MemoryStream();
				var subWriter = new SerializationWriterXml(stream, true, true);

				SubSerializer = new MessageSerializer(this, subWriter,m_Location);

				// The sub serializer's Serialize runs between the start and end of "_msg_objects"
				// on the outer writer, but its own output goes only to the memory stream.
				outerSerializer.WriteStartObject("_msg_objects");
				SubSerializer.Serialize(msg);
                outerSerializer.WriteEndObject();

                // Both writers must be flushed before the buffer is read: the outer one so its
                // element reaches OuterWriter ahead of the raw text, the sub one so the buffer
                // holds the whole message.
                outerSerializer.Flush();
                subWriter.Flush();

                // Writing left the position at the end, so without rewinding ReadToEnd would
                // return an empty string; WriteRaw then inserts the text without escaping.
                stream.Position = 0;
                OuterWriter.WriteRaw(new StreamReader(stream).ReadToEnd());
			}
		}
	}


	/// <summary>
	/// Serializes a message body and writes a member only when MessageSerializationLogic, for the
	/// stored location, and the base class both allow it.
	/// </summary>
	public class MessageSerializer : MessageSerializerBase
	{
		LocationType Location;

		public MessageSerializer(MessageListSerializerBase parent, SerializationWriter writer, LocationType location )
			: base(parent, writer)
		{
			Location = location;
		}

		protected override bool CanSerializeMember(System.Reflection.MemberInfo memberInfo, object obj)
		{
			return MessageSerializationLogic.CanSerializeMember(Location,memberInfo,obj) && base.CanSerializeMember(memberInfo, obj);
		}

		/// <summary>
		/// Marked as the handler for DataTransferObject values; the body adds nothing beyond the
		/// base behaviour.
		/// </summary>
		[SerializationHandler(typeof(DataTransferObject), TypeIsObject = true)]
		protected override void SerializeQueuedObj(CustomSerializer serializer, Object value)
		{
			base.SerializeQueuedObj(serializer, value);
        }
    }

	public class QueuedObjSerializer : QueuedObjSerializerBase
	{
		LocationType Location;

		public QueuedObjSerializer(SerializationWriter writer, LocationType location)
			: base(writer)
		{
			Location = location;
		}

		[SerializationHandler(typeof(DataTransferObject), TypeIsObject = true)]
		protected override void SerializeQueuedObj(CustomSerializer serializer, Object value)
		{
			base.SerializeQueuedObj(serializer, value);
        }

        /// <summary>
        /// For a DataTransferObject, the id, state and uid attributes are written before the base
        /// start logic runs. The id is written in invariant culture, so its format does not follow
        /// the device locale, and a null uid becomes an empty attribute. Other objects get no extra
        /// attributes.
        /// </summary>
        protected override void OnWriteStartObject(object obj)
        {
            DataTransferObject dto = obj as DataTransferObject;
            if (dto != null)
            {
                Writer.WriteAttributeString("id", dto.id.ToString(System.Globalization.CultureInfo.InvariantCulture));
                Writer.WriteAttributeString("state", dto.State.ToString());
                Writer.WriteAttributeString("uid", dto.uid?.ToString() ?? "");
            }
            
            base.OnWriteStartObject(obj);
        }

        /// <summary>
        /// A dto in the Deleting state contributes no member values at all, and the base check is
        /// not consulted. The id, state and uid attributes from OnWriteStartObject are then all
        /// that is written about it.
        /// </summary>
        protected override bool CanSerializeMember(System.Reflection.MemberInfo memberInfo, object obj)
        {
            DataTransferObject dto = obj as DataTransferObject;
            if (dto != null && dto.State == Calnotor.BO.Core.BusinessObjStateType.Deleting)
            {
                return false;
            }
            
            return base.CanSerializeMember(memberInfo, obj);
        }
    }
}
