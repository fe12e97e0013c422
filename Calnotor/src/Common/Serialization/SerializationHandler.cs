/*
 * Wraps one attributed handler method as a typed delegate, choosing the delegate by parameter
 * count. Two parameters make a simple writer, four make a writer that also receives the member and
 * its owner, and five make a reader. Static methods become unbound delegates, while instance
 * methods are bound to the serializer or parser object passed in, which is how ParseGenericList
 * and ParseGenericDictionary reach that object's Reader. Write prefers the four-parameter form
 * when it is present.
 */
using System.Reflection;

namespace Calnotor.Common.Serialization
{
    public class SerializationHandler
    {
        private readonly SerializationHandlerAttribute HandlerAttribute;
        private readonly MethodInfo Method;
        private readonly WriteAction InternalWrite;
        private readonly WriteAction2 InternalWrite2;
        private readonly ReadAction InternalRead;

        public SerializationHandler(SerializationHandlerAttribute handlerAttribute, MethodInfo method, object serializer)
        {
            HandlerAttribute = handlerAttribute;
            Method = method;

            if (method.GetParameters().Length == 2)
            {
                // CreateDelegate throws ArgumentException when the method's signature does not
                // match the chosen delegate type.
                if (method.IsStatic)
                    InternalWrite = (WriteAction)method.CreateDelegate(typeof(WriteAction));
                else
                    InternalWrite = (WriteAction)method.CreateDelegate(typeof(WriteAction), serializer);
            }
            else if (method.GetParameters().Length == 4)
            {
                if (method.IsStatic)
                    InternalWrite2 = (WriteAction2)method.CreateDelegate(typeof(WriteAction2));
                else
                    InternalWrite2 = (WriteAction2)method.CreateDelegate(typeof(WriteAction2), serializer);
            }
            else if (method.GetParameters().Length == 5)
            {
                if (method.IsStatic)
                    InternalRead = (ReadAction)method.CreateDelegate(typeof(ReadAction));
                else
                    InternalRead = (ReadAction)method.CreateDelegate(typeof(ReadAction), serializer);
            }
        }

        public delegate void WriteAction(CustomSerializer serializer, object value);
        public delegate void WriteAction2(CustomSerializer serializer, object value, MemberInfo memberInfo, object parentObj);
        public delegate object ReadAction(CustomParser parser, System.Type valueType, object value, MemberInfo memberInfo, object parentObj);


        public System.Type HandledType => HandlerAttribute.HandledType;

        public bool TypeIsObject => HandlerAttribute.TypeIsObject;

        /// <summary>
        /// A handler holds either write delegates or a read delegate, never both, so Write only
        /// applies to write handlers and Read only to read handlers.
        /// </summary>
        public void Write(CustomSerializer serializer, object value, MemberInfo memberInfo, object parentObj)
        {
            if (InternalWrite2 != null)
            {
                InternalWrite2.Invoke(serializer, value, memberInfo, parentObj);
            }
            else
            {
                InternalWrite.Invoke(serializer, value);
            }
        }

        public object Read(CustomParser parser, System.Type valueType, object value, MemberInfo memberInfo, object parentObj)
        {
            return InternalRead.Invoke(parser, valueType, value, memberInfo, parentObj);
        }
    }
}
