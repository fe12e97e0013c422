using System;

namespace Calnotor.Common.Serialization
{
    /// <summary>
    /// The member is neither written nor read by CustomSerializer and CustomParser.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class SerializationIgnoreAttribute : Attribute
    {
    }
}
