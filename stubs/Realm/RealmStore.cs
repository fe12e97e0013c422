// Part of the Realm .NET database stand-in: the object store behind one database file, shared by
// every Realm instance and thread that opens that file. Rows keep insertion order, one object per
// row; one write transaction at a time; each commit saves the file (JSON) and, if it changed
// anything, notifies the live results; each rollback restores the last committed state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Realms
{
	internal sealed partial class RealmStore
	{
		private static readonly Dictionary<string, RealmStore> s_Stores = new Dictionary<string, RealmStore>();

		public readonly object Sync = new object();
		public readonly string Path;
		public ulong SchemaVersion;
		/// <summary>The file existed when the store was opened.</summary>
		public bool Loaded;

		private readonly Dictionary<Type, List<RealmObject>> m_Tables = new Dictionary<Type, List<RealmObject>>();
		private readonly SemaphoreSlim m_WriteGate = new SemaphoreSlim(1, 1);
		private int m_WriteThread;
		private int m_Users;
		private Snapshot m_Committed;
		/// <summary>The results with CollectionChanged handlers, held weakly: one no longer referenced is not notified, as in Realm.</summary>
		private readonly List<WeakReference<IRealmListener>> m_Listeners = new List<WeakReference<IRealmListener>>();

		private RealmStore(string path)
		{
			Path = path;
		}

		/// <summary>Opens the store of a file, loading it on first use; every Open needs a Close.</summary>
		public static RealmStore Open(string path, Realm realm)
		{
			path = System.IO.Path.GetFullPath(path);
			lock (s_Stores)
			{
				if (!s_Stores.TryGetValue(path, out RealmStore store))
				{
					store = new RealmStore(path);
					store.Load(realm);
					s_Stores.Add(path, store);
				}
				store.m_Users++;
				return store;
			}
		}

		/// <summary>The last Realm of a file to close releases its store; the next open reads the file again.</summary>
		public void Close()
		{
			lock (s_Stores)
			{
				if (--m_Users == 0)
					s_Stores.Remove(Path);
			}
		}

		public static void Delete(string path)
		{
			path = System.IO.Path.GetFullPath(path);
			lock (s_Stores)
			{
				s_Stores.Remove(path);
				File.Delete(path);
			}
		}

		private List<RealmObject> Table(Type type)
		{
			if (!m_Tables.TryGetValue(type, out List<RealmObject> rows))
				m_Tables.Add(type, rows = new List<RealmObject>());
			return rows;
		}

		/// <summary>A copy of the current rows of a class, in insertion order.</summary>
		public List<T> Rows<T>(Type type)
		{
			lock (Sync)
				return m_Tables.TryGetValue(type, out List<RealmObject> rows) ? rows.Cast<T>().ToList() : new List<T>();
		}

		public int IndexOf(RealmObject obj)
		{
			lock (Sync)
				return m_Tables.TryGetValue(obj.GetType(), out List<RealmObject> rows) ? rows.IndexOf(obj) : -1;
		}

		public IEnumerable<Type> Types()
		{
			lock (Sync)
				return m_Tables.Keys.ToList();
		}

		#region Transactions

		public bool InWrite => m_WriteThread == Environment.CurrentManagedThreadId;

		/// <summary>Waits until no other thread writes; a second write on the same thread throws.</summary>
		public void BeginWrite()
		{
			if (InWrite)
				throw new InvalidOperationException("The Realm is already in a write transaction on this thread.");
			m_WriteGate.Wait();
			m_WriteThread = Environment.CurrentManagedThreadId;
		}

		private void EndWrite()
		{
			m_WriteThread = 0;
			m_WriteGate.Release();
		}

		public void Commit()
		{
			bool changed;
			try
			{
				Snapshot snapshot;
				lock (Sync)
				{
					AddLinkedRows();
					snapshot = TakeSnapshot();
				}
				Save(snapshot);
				changed = Differs(m_Committed, snapshot);
				m_Committed = snapshot;
			}
			finally
			{
				EndWrite();
			}
			if (changed)
				foreach (var listener in Listeners())
					listener.StoreChanged();
		}

		public void Listen(IRealmListener listener)
		{
			lock (m_Listeners)
			{
				m_Listeners.RemoveAll(l => !l.TryGetTarget(out _));
				m_Listeners.Add(new WeakReference<IRealmListener>(listener));
			}
		}

		private List<IRealmListener> Listeners()
		{
			lock (m_Listeners)
				return m_Listeners.Select(l => l.TryGetTarget(out IRealmListener listener) ? listener : null).Where(l => l != null).ToList();
		}

		public void Rollback()
		{
			try
			{
				lock (Sync)
					Restore(m_Committed);
			}
			finally
			{
				EndWrite();
			}
		}

		private void RequireWrite()
		{
			if (!InWrite)
				throw new InvalidOperationException("Cannot modify managed objects outside of a write transaction.");
		}

		#endregion

		#region Add and remove

		public T Add<T>(T obj, Realm realm, bool update = false) where T : RealmObject
		{
			if (obj == null)
				throw new ArgumentNullException(nameof(obj));
			if (obj.IsManaged)
			{
				if (obj.Store != this)
					throw new InvalidOperationException("The object is already managed by another Realm.");
				return obj;
			}
			RequireWrite();
			var info = RealmTypeInfo.Get(obj.GetType());

			// A woven class without a helper: its values are read while unmanaged, then stored.
			object[] values = null;
			if (info.Helper == null && info.Woven)
				values = info.Properties.Select(p => p.Info.GetValue(obj)).ToArray();

			lock (Sync)
			{
				obj.Store = this;
				obj.OwnerRealm = realm;
				obj.Values = new Dictionary<string, object>();
				Table(obj.GetType()).Add(obj);
			}

			if (info.Helper != null)
			{
				info.Helper.CopyToRealm(obj, update, false);
				return obj;
			}
			for (int i = 0; i < info.Properties.Length; i++)
			{
				var property = info.Properties[i];
				object value = values != null && property.Woven ? values[i] : property.Get(obj);
				if (property.IsList)
				{
					if (!property.Woven)
						continue;
					var list = Activator.CreateInstance(typeof(RealmList<>).MakeGenericType(property.LinkType), obj);
					lock (Sync)
						obj.Values[property.Name] = list;
					if (value != null)
						foreach (var item in ((System.Collections.IEnumerable)value).Cast<RealmObject>().ToList())
							((System.Collections.IList)list).Add(item);
					continue;
				}
				if (value is RealmObject linked && !linked.IsManaged)
					Add(linked, realm);
				else if (value is DateTimeOffset date)
					value = date.ToUniversalTime();
				if (property.Woven || value is DateTimeOffset)
					lock (Sync)
						property.Set(obj, value);
			}
			return obj;
		}

		public void Remove(RealmObject obj)
		{
			if (obj == null)
				throw new ArgumentNullException(nameof(obj));
			if (obj.Store != this)
				throw new InvalidOperationException("The object is not managed by this Realm.");
			RequireWrite();
			lock (Sync)
			{
				Table(obj.GetType()).Remove(obj);
				ClearLinks(obj.GetType(), new HashSet<RealmObject> { obj });
			}
		}

		public void RemoveAll(Type type)
		{
			RequireWrite();
			lock (Sync)
			{
				var rows = Table(type);
				var removed = new HashSet<RealmObject>(rows);
				rows.Clear();
				ClearLinks(type, removed);
			}
		}

		/// <summary>Links to removed rows become null and lists drop them.</summary>
		private void ClearLinks(Type removedType, HashSet<RealmObject> removed)
		{
			foreach (var table in m_Tables)
			{
				var properties = RealmTypeInfo.Get(table.Key).Properties.Where(p => p.LinkType != null && p.LinkType.IsAssignableFrom(removedType)).ToArray();
				if (properties.Length == 0)
					continue;
				foreach (var row in table.Value)
				{
					foreach (var property in properties)
					{
						object value = property.Get(row);
						if (value is IRealmList list)
							list.RemoveRows(removed);
						else if (value is RealmObject linked && removed.Contains(linked))
							property.Set(row, null);
					}
				}
			}
		}

		/// <summary>
		/// Plain classes keep links in auto-properties, so an unmanaged object linked to a managed row
		/// is added when the write commits.
		/// </summary>
		private void AddLinkedRows()
		{
			for (bool added = true; added;)
			{
				added = false;
				foreach (var table in m_Tables.ToList())
				{
					var properties = RealmTypeInfo.Get(table.Key).Properties.Where(p => p.LinkType != null && !p.Woven && !p.IsList).ToArray();
					if (properties.Length == 0)
						continue;
					foreach (var row in table.Value.ToList())
					{
						foreach (var property in properties)
						{
							if (property.Get(row) is RealmObject linked && !linked.IsManaged)
							{
								Add(linked, row.OwnerRealm);
								added = true;
							}
						}
					}
				}
			}
		}

		#endregion
	}
}
