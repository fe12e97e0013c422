/*
 * Provides one shared zero-length array per element type for reuse.
 */
using System;

namespace Calnotor.Common
{
    public static class Array<T>
    {
        public static readonly T[] Empty = new T[0];
    }
}
