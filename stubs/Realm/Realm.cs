// Stand-in for the Realm .NET database: Realm, its configuration, transactions and migration.
// Every Realm of one database file works on the same shared store (see RealmStore).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Realms.Schema;

namespace Realms
{
	public delegate void MigrationCallbackDelegate(Migration migration, ulong oldSchemaVersion);

	public abstract class RealmConfigurationBase
	{
		public string DatabasePath { get; protected set; }

		public ulong SchemaVersion { get; set; }
	}

	public class RealmConfiguration : RealmConfigurationBase
	{
		/// <summary>A relative path or file name is taken from the personal folder; null means default.realm there.</summary>
		public RealmConfiguration(string optionalPath = null)
		{
			string folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			DatabasePath = Path.GetFullPath(Path.Combine(folder, optionalPath ?? "default.realm"));
		}

		public static RealmConfigurationBase DefaultConfiguration { get; set; } = new RealmConfiguration();

		public MigrationCallbackDelegate MigrationCallback { get; set; }
	}

	public class Migration
	{
		internal Migration(Realm oldRealm, Realm newRealm)
		{
			OldRealm = oldRealm;
			NewRealm = newRealm;
		}

		public Realm OldRealm { get; }

		public Realm NewRealm { get; }
	}

	public class Transaction : IDisposable
	{
		private RealmStore m_Store;

		internal Transaction(RealmStore store)
		{
			m_Store = store;
			store.BeginWrite();
		}

		public void Commit()
		{
			var store = m_Store;
			m_Store = null;
			store.Commit();
		}

		public void Rollback()
		{
			var store = m_Store;
			m_Store = null;
			store.Rollback();
		}

		/// <summary>A transaction neither committed nor rolled back is rolled back.</summary>
		public void Dispose()
		{
			if (m_Store != null)
				Rollback();
		}
	}

	public class Realm : IDisposable
	{
		internal readonly RealmStore Store;

		private Realm(RealmConfigurationBase config, RealmStore store)
		{
			Config = config;
			Store = store;
		}

		private Realm(RealmConfigurationBase config)
		{
			Config = config;
			Store = RealmStore.Open(config.DatabasePath, this);
			if (!Store.Loaded)
				Store.SchemaVersion = Math.Max(Store.SchemaVersion, config.SchemaVersion);
			else if (Store.SchemaVersion < config.SchemaVersion)
				Migrate();
		}

		/// <summary>Opening a file stored with a lower schema version runs the migration callback in a write.</summary>
		private void Migrate()
		{
			var callback = (Config as RealmConfiguration)?.MigrationCallback;
			using (var transaction = BeginWrite())
			{
				ulong oldVersion = Store.SchemaVersion;
				if (callback != null)
				{
					using (var oldRealm = new Realm(Config, RealmStore.Open(Config.DatabasePath, null)))
						callback(new Migration(oldRealm, this), oldVersion);
				}
				Store.SchemaVersion = Config.SchemaVersion;
				transaction.Commit();
			}
		}

		private static readonly object s_OpenLock = new object();

		public static Realm GetInstance(RealmConfigurationBase config)
		{
			// One opener at a time, so a migration runs once.
			lock (s_OpenLock)
				return new Realm(config);
		}

		public static void DeleteRealm(RealmConfigurationBase configuration)
		{
			RealmStore.Delete(configuration.DatabasePath);
		}

		public RealmConfigurationBase Config { get; }

		public RealmSchema Schema => RealmSchema.Current;

		public bool IsClosed { get; private set; }

		public void Dispose()
		{
			if (IsClosed)
				return;
			IsClosed = true;
			Store.Close();
		}

		public Transaction BeginWrite()
		{
			return new Transaction(Store);
		}

		/// <summary>The live rows of a class in insertion order.</summary>
		public IQueryable<T> All<T>() where T : RealmObject
		{
			return new RealmResults<T>(Store, typeof(T));
		}

		/// <summary>The rows of a class given by name, typed dynamic.</summary>
		public IQueryable<dynamic> All(string className)
		{
			return new RealmResults<object>(Store, RealmTypeInfo.FindByName(className));
		}

		/// <summary>No stored class declares a primary key, so a lookup by key is refused.</summary>
		public RealmObject Find(string className, long? primaryKey)
		{
			throw new InvalidOperationException("The class " + RealmTypeInfo.FindByName(className).Name + " has no primary key.");
		}

		/// <summary>Adds an unmanaged object and the unmanaged objects it links to; a managed one is returned as is.</summary>
		public T Add<T>(T obj, bool update = false) where T : RealmObject
		{
			return Store.Add(obj, this, update);
		}

		public void Remove(RealmObject obj)
		{
			Store.Remove(obj);
		}

		public void RemoveAll(string className)
		{
			Store.RemoveAll(RealmTypeInfo.FindByName(className));
		}
	}
}

namespace Realms.Schema
{
	/// <summary>The stored classes: those registered with AddDefaultTypes, or else every RealmObject class loaded.</summary>
	public class RealmSchema
	{
		private static readonly List<Type> s_DefaultTypes = new List<Type>();

		private readonly List<Type> m_Types;

		private RealmSchema(List<Type> types)
		{
			m_Types = types;
		}

		internal static RealmSchema Current
		{
			get
			{
				lock (s_DefaultTypes)
					return new RealmSchema(s_DefaultTypes.Count > 0 ? s_DefaultTypes.ToList() : RealmTypeInfo.AllTypes());
			}
		}

		public static void AddDefaultTypes(IEnumerable<Type> types)
		{
			lock (s_DefaultTypes)
				s_DefaultTypes.AddRange(types.Except(s_DefaultTypes).ToList());
		}

		public int Count => m_Types.Count;
	}
}
