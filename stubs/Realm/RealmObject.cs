// Stand-in for Realms.RealmObject of the Realm .NET database: the base of every stored data class.
// Woven classes keep their managed values through the protected accessors below (one value bag per
// row); plain classes keep them in their own auto-properties.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Realms
{
	public abstract class RealmObject : INotifyPropertyChanged, IComparable
	{
		internal RealmStore Store;
		internal Realm OwnerRealm;
		internal Dictionary<string, object> Values;

		public bool IsManaged => Store != null;

		public Realm Realm => OwnerRealm;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>A sort by a link orders by the linked rows' place in their table (insertion order); null first.</summary>
		int IComparable.CompareTo(object other)
		{
			return other is RealmObject row && IsManaged && row.IsManaged ? Store.IndexOf(this).CompareTo(Store.IndexOf(row)) : (other == null ? 1 : 0);
		}

		protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		private object GetRaw(string propertyName)
		{
			lock (Store.Sync)
			{
				Values.TryGetValue(propertyName, out object value);
				return value;
			}
		}

		private void SetRaw(string propertyName, object value)
		{
			lock (Store.Sync)
				Values[propertyName] = value;
			RaisePropertyChanged(propertyName);
		}

		protected string GetStringValue(string propertyName) => (string)GetRaw(propertyName);

		protected void SetStringValue(string propertyName, string value) => SetRaw(propertyName, value);

		protected bool GetBooleanValue(string propertyName) => GetRaw(propertyName) is bool value && value;

		protected void SetBooleanValue(string propertyName, bool value) => SetRaw(propertyName, value);

		protected double GetDoubleValue(string propertyName) => GetRaw(propertyName) is object value ? Convert.ToDouble(value) : 0d;

		protected void SetDoubleValue(string propertyName, double value) => SetRaw(propertyName, value);

		protected byte[] GetByteArrayValue(string propertyName) => (byte[])GetRaw(propertyName);

		protected void SetByteArrayValue(string propertyName, byte[] value) => SetRaw(propertyName, value);

		protected DateTimeOffset GetDateTimeOffsetValue(string propertyName) => GetNullableDateTimeOffsetValue(propertyName) ?? default(DateTimeOffset);

		// Stored in UTC, so values read back with offset zero.
		protected void SetDateTimeOffsetValue(string propertyName, DateTimeOffset value) => SetRaw(propertyName, value.ToUniversalTime());

		protected DateTimeOffset? GetNullableDateTimeOffsetValue(string propertyName) => (DateTimeOffset?)GetRaw(propertyName);

		protected void SetNullableDateTimeOffsetValue(string propertyName, DateTimeOffset? value) => SetRaw(propertyName, value?.ToUniversalTime());

		protected RealmInteger<T> GetRealmIntegerValue<T>(string propertyName) where T : struct
		{
			return GetNullableRealmIntegerValue<T>(propertyName) ?? default(RealmInteger<T>);
		}

		protected void SetRealmIntegerValue<T>(string propertyName, RealmInteger<T> value) where T : struct
		{
			SetRaw(propertyName, (T)value);
		}

		protected RealmInteger<T>? GetNullableRealmIntegerValue<T>(string propertyName) where T : struct
		{
			object value = GetRaw(propertyName);
			if (value == null)
				return null;
			return new RealmInteger<T>((T)Convert.ChangeType(value, typeof(T)));
		}

		protected void SetNullableRealmIntegerValue<T>(string propertyName, RealmInteger<T>? value) where T : struct
		{
			SetRaw(propertyName, value.HasValue ? (object)(T)value.Value : null);
		}

		protected T GetObjectValue<T>(string propertyName) where T : RealmObject => (T)GetRaw(propertyName);

		// Linking an unmanaged object adds it to the realm first.
		protected void SetObjectValue<T>(string propertyName, T value) where T : RealmObject
		{
			if (value != null && !value.IsManaged)
				Store.Add(value, OwnerRealm);
			SetRaw(propertyName, value);
		}

		protected IList<T> GetListValue<T>(string propertyName) where T : RealmObject
		{
			lock (Store.Sync)
			{
				if (!Values.TryGetValue(propertyName, out object list) || list == null)
					Values[propertyName] = list = new RealmList<T>(this);
				return (IList<T>)list;
			}
		}
	}
}
