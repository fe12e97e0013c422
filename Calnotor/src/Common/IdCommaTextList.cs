/*
 * Specializes the delimited list for long IDs with a comma by default, so text such as ",5,7,"
 * parses to 5 and 7.
 */
using Calnotor.Common;
using System.Collections.Generic;
using Calnotor.Common.Serialization;

namespace Calnotor.Common
{
	public class IdCommaTextList : DelimitedTextList<long>
	{
		public IdCommaTextList() : base(',') { }
		public IdCommaTextList(char seperator) : base(seperator) { }
		public IdCommaTextList(string text, char seperator = ',') : base(text, seperator) { }
		public IdCommaTextList(IEnumerable<long> items, char seperator = ',') : base(items, seperator) { }
	}
}
