/*
 * Builds new linked field paths from parts of an existing one, and renders or compares paths. Each
 * builder method copies the wanted parts into a fresh LinkedFieldsBuilder and returns its result,
 * leaving the input unchanged.
 */
using System;
using System.Text;

namespace Calnotor.Common
{
    public static class LinkedFieldsExtensions
	{
		public static LinkedFields GetSubPath(this ILinkedFields fields, int levels)
		{
			return GetSubPath(fields, 0, levels);
		}

		/// <summary>
		/// The levels argument is an exclusive end index, not a count: startIndex 1 with levels 3
		/// copies parts 1 and 2; startIndex must be below levels, so the result is never empty.
		/// </summary>
		public static LinkedFields GetSubPath(this ILinkedFields fields, int startIndex, int levels)
		{
			if (levels < 1 || levels > fields.Count)
				throw new ArgumentOutOfRangeException("levels");

			if (startIndex < 0 || startIndex >= levels)
				throw new ArgumentOutOfRangeException("startIndex");

			var result = new LinkedFieldsBuilder();

			for (int i = startIndex; i < levels; i++)
			{
				result.AddPart(fields[i]);
			}

			return result.ToFields();
		}

		/// <summary>
		/// A path of one or zero parts gives levels below 1 and throws.
		/// </summary>
		public static LinkedFields GetPathWithoutLastPart(this ILinkedFields fields)
		{
			return GetSubPath(fields, 0, fields.Count - 1);
		}

		public static LinkedFields ReplaceFirstPartTable(this ILinkedFields fields, QualifiedTableName table)
		{
			var result = new LinkedFieldsBuilder();
			if (fields.Count > 0)
			{
				// Keeps the first part's field name and swaps only its table; an empty path yields
				// an empty result.
				result.AddPart(table, fields[0].Field.FieldName);
				for (int i = 1; i < fields.Count; i++)
				{
					result.AddPart(fields[i]);
				}
			}

			return result.ToFields();
		}

		public static LinkedFields ReplaceLastPartField(this ILinkedFields fields, string fieldName)
		{
			var result = new LinkedFieldsBuilder();
			if (fields.Count > 0)
			{
				for (int i = 0; i < fields.Count - 1; i++)
				{
					result.AddPart(fields[i]);
				}
				result.AddPart(fields.LastPart.Table, fieldName);
			}

			return result.ToFields();
		}

		/// <summary>
		/// For an empty path the loop does nothing and the result holds only the new part.
		/// </summary>
		public static LinkedFields ReplaceLastPart(this ILinkedFields fields, LinkedFieldsPart newLastPart)
		{
			var result = new LinkedFieldsBuilder();
			for (int i = 0; i < fields.Count - 1; i++)
			{
				result.AddPart(fields[i]);
			}
			result.AddPart(newLastPart);

			return result.ToFields();
		}

		public static string ToString(this ILinkedFields fields, bool withTrailingFieldName)
		{
			return ToString(fields, withTrailingFieldName, 0, fields.Count);
		}

		/// <summary>
		/// Parts are joined with ";" from startIndex up to levels exclusive; every shown part but
		/// the last keeps its field name, which the last gets only when withTrailingFieldName is
		/// set.
		/// </summary>
		public static string ToString(this ILinkedFields fields, bool withTrailingFieldName, int startIndex, int levels)
		{
			StringBuilder sb = new StringBuilder();
			int i = 0;
			foreach (LinkedFieldsPart path in fields)
			{
				if (i >= startIndex)
				{
					if (i >= levels)
						break;

					if (i > startIndex)
						sb.Append(";");

					sb.Append(path.ToString(withTrailingFieldName || i < levels - 1));
				}
				i++;
			}

			return sb.ToString();
		}

		/// <summary>
		/// Null equals only null; otherwise counts must match and parts are compared pairwise in
		/// order.
		/// </summary>
		public static bool Equals(ILinkedFields left, ILinkedFields right)
		{
			if (left == null)
				return right == null;

			if (ReferenceEquals(left, right))
				return true;

			if (right == null || left.Count != right.Count)
				return false;

			for (int i = 0; i < left.Count; i++)
			{
				if (left[i] != right[i])
					return false;
			}

			return true;
		}
	}
}
