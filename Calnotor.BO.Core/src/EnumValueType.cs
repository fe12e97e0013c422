/*
 * Operation kinds as combinable bit flags, each a distinct power of two.
 */
using System;

namespace Calnotor.BO.Core
{
    [Flags]
    public enum EnumValueType
    {
        Create=1,
        Edit=2,
        Delete=4,
        Execute=8,
        Read=16,
        Write=32,
        Get=64,
        List=128,
        /// <summary>
        /// Shares Edit's bit, so Modify and Edit test identically.
        /// </summary>
        Modify=Edit
    }
}
