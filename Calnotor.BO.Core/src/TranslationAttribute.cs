/*
 * Holds one translation text for a class, method, property or field; at most one per member,
 * inherited by derived members.
 */
using System;

namespace Calnotor.BO.Core
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class TranslationAttribute : Attribute
    {
        public readonly string Text;

        public TranslationAttribute(string text)
        {
            Text = text;
        }
    }
}
