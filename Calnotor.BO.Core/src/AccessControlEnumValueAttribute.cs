/*
 * Attribute that tags any target, at most once, with an EnumValueType value, read back through its
 * public ValueType field.
 */
using System;

namespace Calnotor.BO.Core
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class AccessControlEnumValueAttribute : Attribute
    {
        public EnumValueType ValueType;

        public AccessControlEnumValueAttribute(EnumValueType valueType)
        {
            ValueType = valueType;
        }
    }
}
