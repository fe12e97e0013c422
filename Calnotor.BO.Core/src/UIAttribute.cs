/*
 * Abstract base for UI hints on any target; repeatable and not inherited unless a subclass
 * declares otherwise; Index defaults to 1000.
 */
using System;

namespace Calnotor.BO.Core
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public abstract class UIAttribute : Attribute
    {
        public Type DeclaringTypeFilter = null;
        public bool RightAligment = false;
        public bool MostRight = false;
        public int Index = 1000;

        public UIAttribute()
        {
        }
    }
}
