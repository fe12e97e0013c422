/*
 * Marker attribute for enums; it carries no data.
 */
using System;


namespace Calnotor.BO.Core
{
    [AttributeUsage(AttributeTargets.Enum)]
    public class ResStringsAttribute : Attribute
    {
        public ResStringsAttribute()
        {
        }
    }
}
