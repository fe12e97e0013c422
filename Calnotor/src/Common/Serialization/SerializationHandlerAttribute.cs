/*
 * Marks a method as handling one type; AllowMultiple lets a single method serve several types, as
 * ParsePrimitives does.
 */
using System;

namespace Calnotor.Common.Serialization
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
    public class SerializationHandlerAttribute : Attribute
    {
        public Type HandledType { get; }

        public SerializationHandlerAttribute(Type handledType)
        {
            HandledType = handledType;
        }

        public bool TypeIsObject { get; set; }
    }
}
