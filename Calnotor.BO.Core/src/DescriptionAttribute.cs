/*
 * Attribute holding one description string, set only through the constructor, usable on any target
 * at most once.
 */
using System;

namespace Calnotor.BO.Core
{
    [AttributeUsage(AttributeTargets.All)]
    public class DescriptionAttribute : Attribute
    {
        public readonly String Description;

        public DescriptionAttribute(String description)
        {
            Description = description;
        }
    }
}
