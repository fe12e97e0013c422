/*
 * Orders LinkedFields paths part by part. Nulls sort first, then parts are compared by their
 * ToString text using ordinal comparison. A single shared instance is exposed through Comparer.
 */
namespace Calnotor.Common
{
    using System;
    using System.Collections.Generic;

    public class LinkedFieldsCompare : Comparer<LinkedFields>
    {
        public static LinkedFieldsCompare Comparer { get; } = new LinkedFieldsCompare();

        public override int Compare(LinkedFields x, LinkedFields y)
        {
            if (x == null)
            {
                if (y != null)
                    return -1;
                return 0;
            }
            if (y == null)
                return 1;

            for (int i = 0; i < x.Count && i < y.Count; i++)
            {
                int cmp = string.Compare(x[i].ToString(), y[i].ToString(), StringComparison.Ordinal);
                if (cmp != 0)
                    return cmp;
            }

            // When one path is a prefix of the other, the shorter one sorts first: [a] against
            // [a,b] gives 1 - 2 = -1.
            return x.Count - y.Count;
        }
    }
}
