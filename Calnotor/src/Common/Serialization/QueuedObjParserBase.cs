/*
 * Reads a flat list of object elements, each carrying an index in the ObjectIndexAttributeName
 * attribute, into ObjectHistory, and resolves references between the objects by index. A derived
 * class creates each object from its element name through the abstract CreateObject. Each object
 * is registered before its members are parsed, so later references to it resolve at once,
 * including references from its own members. A reference to an index not read yet is recorded and
 * assigned through SetMemberValue after the whole list has been parsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Calnotor.Common.Serialization
{
    public abstract class QueuedObjParserBase : CustomParser
    {
        protected Dictionary<int, ObjectHistoryObj> ObjectHistory =
            new Dictionary<int, ObjectHistoryObj>();
        private List<DefferedObj> DefferedObjs =
            new List<DefferedObj>();


        protected abstract object CreateObject(string name, ref object customData);

        public QueuedObjParserBase(SerializationReader reader)
            : base(reader)
        {
        }

        /// <summary>
        /// The stored object is cast to T, so asking for the wrong type throws
        /// InvalidCastException; a missing index returns false with obj set to null.
        /// </summary>
        public bool GetObjectHistory<T>(int index, out T obj)
            where T : class
        {
            ObjectHistoryObj oho;
            if (ObjectHistory.TryGetValue(index, out oho))
            {
                obj = (T)oho.Object;
                return true;
            }
            else
            {
                obj = null;
                return false;
            }
        }

        public virtual void ParseObjects()
        {
            while (Reader.Read())
            {
                if (Reader.NodeType == XmlNodeType.Element)
                {
                    var objectIndex = Convert.ToInt32(Reader.GetAttribute(QueuedObjSerializerBase.ObjectIndexAttributeName));
                    object sourceCustomData = null;
                    var obj = CreateObject(Reader.LocalName, ref sourceCustomData);
                    // Dictionary.Add throws ArgumentException when two elements carry the same
                    // index; a missing attribute converts to 0.
                    ObjectHistory.Add(objectIndex, new ObjectHistoryObj(obj, sourceCustomData));
                    ParseMembersIfNotEmpty(obj);
                }
                else if (Reader.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }
            }

            // assign deffered objects to it's members
            foreach (var difo in DefferedObjs)
            {
                object obj;
                // A deferred entry whose index never appeared is dropped, and its member keeps the
                // value it had.
                if (this.GetObjectHistory<object>(difo.Index, out obj))
                    SetMemberValue(difo.Member, difo.Object, obj);
            }
        }

        #region Subclasses and private classes

        protected class ObjectHistoryObj
        {
            public readonly object Object;
            public readonly object CustomData;

            public ObjectHistoryObj(object obj, object customData)
            {
                this.Object = obj;
                this.CustomData = customData;
            }
        }

        private class DefferedObj
        {
            public readonly object Object;
            public readonly MemberInfo Member;
            public readonly int Index;

            public DefferedObj(object obj, MemberInfo member, int index)
            {
                this.Object = obj;
                this.Member = member;
                this.Index = index;
            }
        }

        #endregion

        #region Serialization-handlers

        protected virtual object ParseQueuedObj(CustomParser parser, Type valueType, object value, MemberInfo memberInfo, object parentObj)
        {
            var objectIndex = Convert.ToInt32(Reader.GetAttribute(QueuedObjSerializerBase.ObjectIndexAttributeName));

            Reader.Read();

            object obj;
            if (this.GetObjectHistory<object>(objectIndex, out obj))
            {
                return obj;
            }
            else
            {
                // deffer assignment until objects are read completly.
                this.DefferedObjs.Add(new DefferedObj(parentObj, memberInfo, objectIndex));
                // Returning the existing value leaves the member as it was until the deferred
                // assignment at the end of ParseObjects overwrites it.
                return value;
            }
        }

        #endregion
    }
}
