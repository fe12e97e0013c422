/*
 * Writes an object graph as a flat sequence of top-level objects, each tagged with an index in the
 * ObjectIndexAttributeName attribute, and writes references to them as that index alone. Indices
 * are handed out on first sight, starting at 1. An object seen again reuses its index and is not
 * written twice. While one object's members are being serialized, newly met objects are queued
 * instead of nested, and the outermost SerializeObj writes them after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calnotor.Common.Serialization
{
    public class QueuedObjSerializerBase : CustomSerializer
    {
        public const string ObjectIndexAttributeName = "_oi";

        private bool EnqueueObjects = false;

        /// <summary>
        /// Keyed by the objects themselves, so lookup uses their Equals and GetHashCode, and two
        /// equal objects share one index.
        /// </summary>
        private Dictionary<object, object> ObjectHistory =
            new Dictionary<object, object>();
        private Queue<QueuedObj> ObjectQueue =
            new Queue<QueuedObj>();

        public QueuedObjSerializerBase(SerializationWriter writer)
            : base(writer)
        {
        }


        private bool AddObjectHistory(object obj, out int index)
        {
            object oIndex;
            if (this.ObjectHistory.TryGetValue(obj, out oIndex))
            {
                index = (int)oIndex;
                return false;
            }
            else
            {
                // Count + 1 numbers the objects 1, 2, 3 in the order they are first seen.
                index = this.ObjectHistory.Count + 1;
                this.ObjectHistory.Add(obj, index);
                return true;
            }
        }

        #region Serialization-handlers

        protected virtual void SerializeQueuedObj(CustomSerializer serializer, object value)
        {
            int index = SerializeObj(value);

            Writer.WriteAttributeString(ObjectIndexAttributeName, index.ToString());
            Writer.WriteValue("");
        }

        public int SerializeObj(object obj)
        {
            int index;
            if (!this.AddObjectHistory(obj, out index))
                return index; // object already serialized previously

            if (EnqueueObjects)
            {
                ObjectQueue.Enqueue(new QueuedObj(obj, index));
            }
            else
            {
                WriteObj(obj, index);
                // Example: A refers to B, and B refers to C. SerializeObj(A) writes A as 1 while B
                // is queued as 2. Writing B then queues C as 3, which this loop writes last.
                while (ObjectQueue.Count > 0)
                {
                    var qo = ObjectQueue.Dequeue();
                    WriteObj(qo.Object, qo.Index);
                }
            }

            return index;
        }

        private void WriteObj(object obj, int index)
        {
            Writer.WriteStartObject(obj.GetType().Name);
            Writer.WriteAttributeString(ObjectIndexAttributeName, index.ToString());

            OnWriteStartObject(obj);

            EnqueueObjects = true;
            SerializeMembers(obj);
            EnqueueObjects = false;

            Writer.WriteEndObject();
        }

        protected virtual void OnWriteStartObject(object obj) { }

        private class QueuedObj
        {
            public readonly object Object;
            public readonly int Index;
            public QueuedObj(object obj, int index)
            {
                this.Object = obj;
                this.Index = index;
            }
        }

        #endregion
    }
}
