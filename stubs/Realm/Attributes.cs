// Stand-in for the attributes of the Realm .NET database (Realms namespace) that the data classes carry.
using System;

namespace Realms
{
	/// <summary>Keeps members for the linker; has no effect here.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class PreserveAttribute : Attribute
	{
		public bool AllMembers;
		public bool Conditional;

		public PreserveAttribute()
		{
		}

		public PreserveAttribute(bool allMembers, bool conditional)
		{
			AllMembers = allMembers;
			Conditional = conditional;
		}
	}

	/// <summary>Names the helper that copies an unmanaged object into the realm.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class WovenAttribute : Attribute
	{
		public WovenAttribute(Type helperType)
		{
			HelperType = helperType;
		}

		public Type HelperType { get; }
	}

	/// <summary>A property whose managed value is kept by the RealmObject accessors.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class WovenPropertyAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class IndexedAttribute : Attribute
	{
	}

	/// <summary>The property is not stored.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class IgnoredAttribute : Attribute
	{
	}
}
