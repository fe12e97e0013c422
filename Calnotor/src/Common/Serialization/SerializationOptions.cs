/*
 * Bit flags that choose which members get serialized; Default adds null-valued members to
 * properties and fields.
 */
using System;


namespace Calnotor.Common.Serialization
{
	[Flags]
	public enum SerializationOptions
	{
		Default = Properties | Fields | MembersWithNullValue,
		PropertiesAndFields = Properties | Fields,
		Properties = 0x1 << 0,
		Fields = 0x1 << 1,
		MembersWithNullValue = 0x1 << 2
	}
}
