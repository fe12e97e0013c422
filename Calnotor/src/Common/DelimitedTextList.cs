/*
 * Keeps an ordered list of distinct values that converts to and from one delimited string.
 * SetItems splits the text, converts each piece to T and adds it with the duplicate check.
 * ToString writes the list back with the delimiter around every item. Serialize and Parse use
 * these two paths, so stored text round-trips through the same format.
 */
using System;
using Calnotor.Common;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Calnotor.Common.Serialization;
using System.Globalization;

namespace Calnotor.Common
{
	/// <summary>
	/// Represents a list of items in a single text format: item1|item2|item3.
	/// </summary>
	public class DelimitedTextList<T> : ICustomSerialization
	{
		public const char c_DefaultDelimiter = ',';
		private readonly string m_Delimiter;
		private readonly List<T> m_ItemList;

		public DelimitedTextList(char delimiter = c_DefaultDelimiter)
		{
			m_Delimiter = delimiter.ToString();
			m_ItemList = new List<T>();
		}

		public DelimitedTextList(string text, char delimiter = c_DefaultDelimiter)
			: this(delimiter)
		{
			SetItems(text);
		}

		public DelimitedTextList(IEnumerable<T> items, char delimiter = c_DefaultDelimiter)
			: this(delimiter)
		{
			if (items != null)
				AddRange(items);
		}

		/// <summary>
		/// Returns the internal list itself, so changes made through it affect this instance and
		/// skip Add's duplicate check.
		/// </summary>
		public List<T> GetItems()
		{
			return m_ItemList;
		}


		public void Clear()
		{
			m_ItemList.Clear();
		}

		public bool Contains(T item)
		{
			return m_ItemList.Contains(item);
		}

		public bool Add(T item)
		{
			if (!m_ItemList.Contains(item))
			{
				m_ItemList.Add(item);
				return true;
			}
			return false;
		}

		public void AddRange(IEnumerable<T> items)
		{
			items.ForEach(item => Add(item));
		}

		public bool Remove(T item)
		{
			return m_ItemList.Remove(item);
		}

		public int Count
		{
			get { return m_ItemList.Count; }
		}

		public T this[int index]
		{
			get { return m_ItemList[index]; }
		}

		public void SetItems(string text)
		{
			m_ItemList.Clear();
			if (!string.IsNullOrWhiteSpace(text))
			{
				// Empty pieces are dropped, so ",5,,7," yields 5 and 7; a piece that fails to
				// convert throws after the list was cleared and earlier pieces were added.
				var conv = text
					.Split(m_Delimiter.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)
					.Select(s => typeof(T).IsEnum()
					? (T)Types.EnumParseName(typeof(T), s, true)
					: (T)Convert.ChangeType(s, typeof(T), CultureInfo.InvariantCulture));
				AddRange(conv);
			}
		}

		public override string ToString()
		{
			return ToString(m_ItemList, m_Delimiter);
		}

		/// <summary>
		/// Writes the separator before the first item and after each one, so 1 and 2 with "," give
		/// ",1,2,"; an empty collection gives an empty string.
		/// </summary>
		public static string ToString(IReadOnlyCollection<T> items, string seperator)
		{
			if (items.Count > 0)
			{
				StringBuilder result = new StringBuilder();
				result.Append(seperator);

				foreach (T entry in items)
				{
					result.Append(Convert.ToString(entry, CultureInfo.InvariantCulture));
					result.Append(seperator);
				}

				return result.ToString();
			}
			else
			{
				return string.Empty;
			}
		}

		public void Serialize(CustomSerializer serializer, SerializationWriter writer)
		{
			writer.WriteValue(ToString());
		}

		public void Parse(CustomParser parser, SerializationReader reader)
		{
			var text = reader.ReadElementContentAsString();
			SetItems(text);
		}
	}
}
