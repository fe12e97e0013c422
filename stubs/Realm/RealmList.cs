// Stand-in for the managed list of the Realm .NET database (what GetListValue hands out).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Realms
{
	internal interface IRealmList
	{
		RealmObject[] Items();

		void Reset(IEnumerable<RealmObject> items);

		void RemoveRows(HashSet<RealmObject> rows);
	}

	/// <summary>A list owned by a managed row; items added to it are added to the realm.</summary>
	internal sealed class RealmList<T> : IList<T>, IRealmList where T : RealmObject
	{
		private readonly RealmObject m_Owner;
		private readonly List<T> m_Items = new List<T>();

		public RealmList(RealmObject owner)
		{
			m_Owner = owner;
		}

		private object Sync => m_Owner.Store.Sync;

		private T Manage(T item)
		{
			if (!item.IsManaged)
				m_Owner.Store.Add(item, m_Owner.OwnerRealm);
			return item;
		}

		public T this[int index]
		{
			get { lock (Sync) return m_Items[index]; }
			set { Manage(value); lock (Sync) m_Items[index] = value; }
		}

		public int Count { get { lock (Sync) return m_Items.Count; } }

		public bool IsReadOnly => false;

		public void Add(T item)
		{
			Manage(item);
			lock (Sync)
				m_Items.Add(item);
		}

		public void Insert(int index, T item)
		{
			Manage(item);
			lock (Sync)
				m_Items.Insert(index, item);
		}

		public void Clear()
		{
			lock (Sync)
				m_Items.Clear();
		}

		public bool Contains(T item)
		{
			lock (Sync)
				return m_Items.Contains(item);
		}

		public int IndexOf(T item)
		{
			lock (Sync)
				return m_Items.IndexOf(item);
		}

		public bool Remove(T item)
		{
			lock (Sync)
				return m_Items.Remove(item);
		}

		public void RemoveAt(int index)
		{
			lock (Sync)
				m_Items.RemoveAt(index);
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			lock (Sync)
				m_Items.CopyTo(array, arrayIndex);
		}

		// Enumerates a copy, so the list may change while it is iterated.
		public IEnumerator<T> GetEnumerator()
		{
			T[] items;
			lock (Sync)
				items = m_Items.ToArray();
			return ((IEnumerable<T>)items).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		RealmObject[] IRealmList.Items() => m_Items.ToArray();

		void IRealmList.Reset(IEnumerable<RealmObject> items)
		{
			m_Items.Clear();
			m_Items.AddRange(items.Cast<T>());
		}

		void IRealmList.RemoveRows(HashSet<RealmObject> rows) => m_Items.RemoveAll(rows.Contains);
	}
}
