/*
 * Collects the handler methods of a serializer or parser and picks one handler per value type. The
 * methods and their SerializationHandlerAttribute arrays are reflected once per type into a static
 * cache. Each instance then builds its own handler objects, bound to itself, starting at the
 * serializer's type and going up through every base class. GetHandler scans those handlers in that
 * order, takes the first match, and remembers the result per value type for this instance.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Calnotor.Common.Serialization
{
    public class SerializationHandlers
    {
        private class MethodInfoAttributes
        {
            public MethodInfo MethodInfo;
            public SerializationHandlerAttribute[] Attributes;
        }

        /// <summary>
        /// Shared across all instances and keyed by serializer type; written under a lock, and the
        /// first TryGetValue runs unlocked, which the concurrent dictionary allows.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, List<MethodInfoAttributes>> m_MethodCache =
            new ConcurrentDictionary<Type, List<MethodInfoAttributes>>();

        /// <summary>
        /// Ordered with the serializer's own type first and its base classes after, so a derived
        /// class's handler for a type is found before a base class's handler.
        /// </summary>
        private readonly List<SerializationHandler> handlers = new List<SerializationHandler>();
        /// <summary>
        /// Kept per instance and also stores null, so a type without any handler is scanned only
        /// once.
        /// </summary>
        private readonly Dictionary<Type, SerializationHandler> handlersCache = new Dictionary<Type, SerializationHandler>();

        public SerializationHandlers(object serializer)
        {
            FindHandlers(serializer, serializer.GetType());
        }

        private void FindHandlers(object serializer, Type serializerType)
        {
            // retrieve all MethodInfos and attributes from type, we cache them to speed up
            List<MethodInfoAttributes> methodsAttributes;
            if (!m_MethodCache.TryGetValue(serializerType, out methodsAttributes))
            {
                lock (m_MethodCache)
                {
                    // Looked up again under the lock so that two threads cannot both reflect and
                    // add the same type.
                    if (!m_MethodCache.TryGetValue(serializerType, out methodsAttributes))
                    {
                        methodsAttributes = new List<MethodInfoAttributes>();
                        foreach (var methodInfo in serializerType.GetRuntimeMethods())
                        {
                            // Methods without the attribute get an empty array and add no
                            // handlers. Each attribute on a method gives its own handler, so
                            // ParsePrimitives yields one handler per listed type.
                            var attributes = (SerializationHandlerAttribute[])methodInfo.GetCustomAttributes(typeof(SerializationHandlerAttribute), true);
                            var methodInfoWithAttribute = new MethodInfoAttributes
                            {
                                MethodInfo = methodInfo,
                                Attributes = attributes
                            };
                            methodsAttributes.Add(methodInfoWithAttribute);
                        }
                        m_MethodCache.TryAdd(serializerType, methodsAttributes);
                    }
                }
            }

            // create SertializationHandler instances
            foreach (var methodInfoWithAttribute in methodsAttributes)
            {
                foreach (var attribute in methodInfoWithAttribute.Attributes)
                {
                    handlers.Add(new SerializationHandler(attribute, methodInfoWithAttribute.MethodInfo, serializer));
                }
            }

            if (serializerType.GetTypeInfo().BaseType != null)
                FindHandlers(serializer, serializerType.GetTypeInfo().BaseType);
        }


        public SerializationHandler GetHandler(Type valueType)
        {
            valueType = Types.GetGenericNullable(valueType);

            SerializationHandler handler;
            if (!handlersCache.TryGetValue(valueType, out handler))
            {
                for (var i = 0; i < handlers.Count; i++)
                {
                    var h = handlers[i];
                    // Three matches are tried for each handler before moving to the next one. The
                    // first is the same type or a subclass, so any enum matches System.Enum. The
                    // second is the same generic definition, so List<int> matches List<>. The
                    // third is assignability, so a class implementing ICustomSerialization matches
                    // that interface.
                    if (valueType == h.HandledType || valueType.GetTypeInfo().IsSubclassOf(h.HandledType))
                    {
                        handler = h;
                        break;
                    }

                    if (valueType.GetTypeInfo().IsGenericType && h.HandledType.GetTypeInfo().IsGenericType &&
                        valueType.GetGenericTypeDefinition() == h.HandledType.GetGenericTypeDefinition())
                    {
                        handler = h;
                        break;
                    }

                    if (h.HandledType.GetTypeInfo().IsAssignableFrom(valueType.GetTypeInfo()))
                    {
                        handler = h;
                        break;
                    }
                }
                handlersCache.Add(valueType, handler);
            }
            return handler;
        }
    }
}
