/*
 * Combinable bit flags for article search fields. All, at 31, equals 1+2+4+8+16, which is every
 * single flag set together.
 */
using System;

namespace DorveRio.Repositories
{
    [Flags]
    public enum ArticleSearchFields
    {
        None = 0,
        Number = 1,
        SearchKey = 2,
        RichText1 = 4,
        CustomNumber = 8,
        CustomSearchKey = 16,
        All = 31
    }
}
