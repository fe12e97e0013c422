// Stand-in for Realms.StringExtensions of the Realm .NET database.
using System;

namespace Realms
{
	public static class StringExtensions
	{
		public static bool Contains(this string str, string value, StringComparison comparisonType)
		{
			return str.IndexOf(value, comparisonType) >= 0;
		}
	}
}
