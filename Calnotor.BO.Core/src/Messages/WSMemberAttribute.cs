/*
 * Marks a property or field as carried in message XML in the given direction, Bidirectional when
 * none is given; derived members inherit the mark.
 */
using System;
using Calnotor.Common;

namespace Calnotor.BO.Core.Messages
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class WSMemberAttribute : Attribute
    {
        public DirectionType Direction = DirectionType.Bidirectional;

        public WSMemberAttribute()
        {
        }

        public WSMemberAttribute(DirectionType direction)
        {
            Direction = direction;
        }
    }
}
