/*
 * Sets a UIImageShowType on an enum, once and not inherited; the parameterless constructor leaves
 * ShowType at the enum's zero value.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Calnotor.BO.Core
{
    [AttributeUsage(AttributeTargets.Enum, AllowMultiple = false, Inherited = false)]
    public class UIImageShowTypeAttribute : UIAttribute
    {
        public UIImageShowType ShowType;

        public UIImageShowTypeAttribute()
        {
        }

        public UIImageShowTypeAttribute(UIImageShowType showType)
        {
            ShowType = showType;
        }
    }
}
