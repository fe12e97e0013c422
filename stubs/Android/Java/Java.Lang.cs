// Stand-in for the Java.Lang bindings of Mono.Android: the base class of every Java object and
// the Java string and exception types that the Android head reaches.
namespace Java.Lang
{
    public class Object
    {
        /// <summary>
        /// A .NET string handed to Java becomes a java.lang.String object.
        /// </summary>
        public static implicit operator Object(string value)
        {
            return value == null ? null : new String(value);
        }
    }

    public sealed class String : Object
    {
        readonly string m_Value;

        public String(string value)
        {
            m_Value = value;
        }

        public override string ToString()
        {
            return m_Value;
        }
    }

    public class Exception : System.Exception
    {
        public Exception(string message) : base(message)
        {
        }
    }

    public class IllegalArgumentException : Exception
    {
        public IllegalArgumentException(string message) : base(message)
        {
        }
    }
}
