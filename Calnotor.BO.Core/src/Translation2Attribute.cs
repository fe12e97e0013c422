/*
 * Property attribute, repeatable and inherited, that pairs a text with an optional object type and
 * a list of enum values.
 */
using System;
using System.Linq;

namespace Calnotor.BO.Core
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public class Translation2Attribute : Attribute
    {
        public readonly string Text;
        public readonly Type ObjectType;

        public readonly Enum[] CustomData;
        public Translation2Attribute(string text, params object[] customData) : this(text, null, customData) { }
        public Translation2Attribute(string text, Type objType, params object[] customData)
        {
            if(customData == null)
            {
                throw new ArgumentNullException("customData");
            }
            this.Text = text;
            this.ObjectType = objType;
            // A null array throws above. Every customData item must be an enum value; any other
            // item throws InvalidCastException here.
            this.CustomData = customData.Select(e => (Enum)e).ToArray();
        }

        public string Description { get; set; }
    }
}
