/*
 * Names the two words a bool member is written as; ParseBoolean matches either one ignoring case
 * before falling back to XmlConvert.
 */
using System;

namespace Calnotor.Common.Serialization
{
    public class BooleanSerializationAttribute : Attribute
    {
        public BooleanSerializationAttribute(string trueValue, string falseValue)
        {
            TrueValue = trueValue;
            FalseValue = falseValue;
        }


        public string TrueValue { get; set; }
        public string FalseValue { get; set; }
    }
}
