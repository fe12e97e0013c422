/*
 * Builds, once per process, the set of every control or whitespace character for use as split
 * separators. The char and string arrays hold the same characters in the same order.
 */
namespace Calnotor.Common
{
    using System.Collections.Generic;
    using System.Linq;

    public static class TextSplitters
    {
        public static readonly char[] WhiteSpaceChars;
        public static readonly string[] WhiteSpaceStrings;

        static TextSplitters()
        {
            var ws = new List<char>();
            // Scans UTF-16 code units 0 through char.MaxValue - 1. Control characters such as '\0'
            // are included along with whitespace.
            for (int i = 0; i < char.MaxValue; ++i)
            {
                var c = (char)i;
                if (char.IsControl(c) || char.IsWhiteSpace(c))
                    ws.Add(c);
            }
            WhiteSpaceChars = ws.ToArray();
            WhiteSpaceStrings = ws.Select(c => c.ToString()).ToArray();
        }
    }
}
