// Stand-in for Realms.RealmInteger<T> of the Realm .NET database: an integer column value.
using System;

namespace Realms
{
	public struct RealmInteger<T> where T : struct
	{
		private readonly T m_Value;

		internal RealmInteger(T value)
		{
			m_Value = value;
		}

		public static implicit operator T(RealmInteger<T> value)
		{
			return value.m_Value;
		}

		public static implicit operator RealmInteger<T>(T value)
		{
			return new RealmInteger<T>(value);
		}

		public override string ToString()
		{
			return m_Value.ToString();
		}
	}
}
