/*
 * Wraps a single Realm instance behind ITableRepository. The instance is opened once in the
 * constructor with schema version 46 and a migration callback that hands upgrades to RealmUpdate.
 * Queries call Realm's generic All method by reflection, so one repository can serve any table
 * type given at runtime. Writes through SaveObj, Remove and RemoveAll change the Realm directly
 * and need a transaction from BeginWrite to be open, which callers commit through the returned
 * RealmTableTransaction. SaveObj also stamps identity, creation and source data onto objects added
 * for the first time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DorveRio.BaseObjects.Base;
using Realms;
using DorveRio.Common;
using DorveRio.Do;
using Calnotor.Common;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;

namespace DorveRio.Repository
{
    public class RealmTableRepository : ITableRepository
    {
        #region Private Fields

        public RealmTableRepository()
        {
            var configuration = CommonSettings.IsUWP
                ? new RealmConfiguration(null)
                : new RealmConfiguration(null);


            // The version must be set before GetInstance. When the stored file has a lower
            // version, Realm calls the callback with that old version: a file at 44 reaches
            // RealmMigration with 44 and runs its steps for versions below 45.
            configuration.SchemaVersion = m_DBSchemaVersion;
            configuration.MigrationCallback = (migration, oldSchemaVersion) => RealmUpdate.RealmMigration(migration, oldSchemaVersion);

            try
            {
                m_Realm = Realm.GetInstance(configuration);
                // The open generic definition of Realm.All is looked up once here. All<T> only
                // closes it over T on each call.
                m_AllMethod = RuntimeReflectionExtensions.GetRuntimeMethod(typeof(Realm), "All", new Type[0]);
            }
            catch (Exception e)
            {
                // The error is shown to the user, a failing dialog is ignored, and the original
                // exception is rethrown. As a result, no repository is constructed without an open
                // Realm.
                try
                {
                    UserDialogs.Error(e);
                }
                catch
                {

                }

                throw;
            }
        }


        #endregion

        public T SaveObj<T>(T obj)
            where T : class, ITableObject
        {
            return SaveObj(obj, true);
        }

        /// <summary>
        /// Objects that are not a RealmObject are rejected with ArgumentException. The modified
        /// date is set on managed objects too, so even updates to existing objects need an open
        /// write transaction.
        /// </summary>
        public T SaveObj<T>(T obj, bool updateModifiedDate)
            where T : class, ITableObject
        {
            var objInt = obj as RealmObject;

            if (objInt == null)
            {
                throw new ArgumentException("RealmObject required.", "obj");
            }

            if (updateModifiedDate)
            {
                var usableobj = obj as IEditableTable;

                if (usableobj != null)
                {
                    usableobj.app_modified_date = DateTime.Now;
                }
            }
            // Only objects not yet in the Realm are added, and Add is called without update. The
            // defaults below are filled in after Add, on the now managed object, and they keep any
            // uid, create_date or creator value a caller set beforehand.
            if (!objInt.IsManaged)
            {
                m_Realm.Add(obj as RealmObject, false);

                if (obj is ITableWithNew withNew)
                {
                    if (withNew.uid.IsNullOrEmpty())
                    {
                        withNew.uid = Guid.NewGuid().ToString();
                    }

                    if (withNew.create_date == DateTimeOffset.MinValue)
                    {
                        withNew.create_date = DateTimeOffset.Now;
                    }

                    // The creator comes from the last logged user. When that is null too,
                    // creator_user_id and creator_address_id both stay unset.
                    if (withNew.creator_user_id == null)
                    {
                        withNew.creator_user_id = DeviceConfig.LastLoggedUser;

                        if (obj is ITableWithCreatorId withCreator && withNew.creator_user_id != null)
                        {
                            withCreator.creator_address_id = withNew.creator_user_id.address_id;
                        }
                    }

                    // external_source is set to TELRIRIX only for new objects that carry a source type;
                    // saving an existing object never changes it.
                    if (!(obj is ITableWithSourceType objC)) return obj;

                    objC.external_source = ExternalSourceType.TELRIRIX;
                }
            }

            return obj;
        }

        public IQueryable<T> All<T>()
            where T : class, ITableObject
        {
            return (IQueryable<T>)this.m_AllMethod.MakeGenericMethod(new Type[1]
            {
                typeof (T)
            }).Invoke((object)this.m_Realm, (object[])null);
        }

        /// <summary>
        /// The non-generic variants check that the type derives from RealmObject and look up All by
        /// reflection on each call. They then cast the result to a query of the interface, which
        /// only succeeds when the class implements that interface.
        /// </summary>
        public IQueryable<ITableObject> All(Type classType)
        {
            if (classType == null)
                throw new ArgumentNullException(nameof(classType));

            if (!(classType.GetTypeInfo()).IsSubclassOf(typeof(RealmObject)))
            {
                throw new ArgumentException("T doesn't implement RealmObject.");
            }

            return (IQueryable<ITableObject>)RuntimeReflectionExtensions.GetRuntimeMethod(typeof (Realm), "All", new Type[0]).MakeGenericMethod(new Type[1]
            {
                classType
            }).Invoke((object)this.m_Realm, (object[])null);
        }

        public IQueryable<ITableWithID> AllWithId(Type classType)
        {
            if (classType == null)
                throw new ArgumentNullException(nameof(classType));

            if (!(classType.GetTypeInfo()).IsSubclassOf(typeof(RealmObject)))
            {
                throw new ArgumentException("T doesn't implement RealmObject.");
            }

            return (IQueryable<ITableWithID>)RuntimeReflectionExtensions.GetRuntimeMethod(typeof (Realm), "All", new Type[0]).MakeGenericMethod(new Type[1]
            {
                classType
            }).Invoke((object)this.m_Realm, (object[])null);
        }

        public IQueryable<ITableWithNew> AllWithNew(Type classType)
        {
            if (classType == null)
                throw new ArgumentNullException(nameof(classType));

            if (!(classType.GetTypeInfo()).IsSubclassOf(typeof(RealmObject)))
            {
                throw new ArgumentException("T doesn't implement RealmObject.");
            }

            return (IQueryable<ITableWithNew>)RuntimeReflectionExtensions.GetRuntimeMethod(typeof (Realm), "All", new Type[0]).MakeGenericMethod(new Type[1]
            {
                classType
            }).Invoke((object)this.m_Realm, (object[])null);
        }

        public IQueryable<IEditableTable> AllWithEditable(Type classType)
        {
            if (classType == null)
                throw new ArgumentNullException(nameof(classType));

            if (!(classType.GetTypeInfo()).IsSubclassOf(typeof(RealmObject)))
            {
                throw new ArgumentException("T doesn't implement RealmObject.");
            }

            return (IQueryable<IEditableTable>)RuntimeReflectionExtensions.GetRuntimeMethod(typeof (Realm), "All", new Type[0]).MakeGenericMethod(new Type[1]
            {
                classType
            }).Invoke((object)this.m_Realm, (object[])null);
        }

        public ITableTransaction BeginWrite()
        {
            return new RealmTableTransaction(m_Realm.BeginWrite());
        }

        /// <summary>
        /// The type's class name serves as the Realm object name for the primary key lookup.
        /// </summary>
        public T Find<T>(long? primaryKey)
            where T : RealmObject, ITableObject
        {
            return (T)m_Realm.Find(typeof(T).Name, primaryKey);
        }

        public ITableObject Find(string tableName, long? primaryKey)
        {
            return (ITableObject)m_Realm.Find(tableName, primaryKey);
        }

        public void Remove(ITableObject obj)
        {
            m_Realm.Remove(obj as RealmObject);
        }

        /// <summary>
        /// Failures are logged by message through SaveErrorJournal and not rethrown, so callers
        /// cannot tell whether the table was cleared.
        /// </summary>
        public void RemoveAll(string objName)
        {
            try
            {
                m_Realm.RemoveAll(objName);
            }
            catch (Exception e)
            {
                SaveErrorJournal.SaveError(e.Message);
            }
        }

        public void UpdateSchemaVersion()
        {
            m_Realm.Config.SchemaVersion += 1;
        }

        /// <summary>
        /// Deletes the file of Realm's default configuration, not the one built in the constructor.
        /// </summary>
        public void DeleteDatabase()
        {
            Realm.DeleteRealm(RealmConfiguration.DefaultConfiguration);
        }

        public void Dispose()
        {
            m_Realm?.Dispose();
        }

        /// <summary>
        /// Also reports closed when no Realm was ever opened.
        /// </summary>
        public bool GetRealmCloseStatus()
        {
            return m_Realm == null || m_Realm.IsClosed;
        }

        #region Private Members

        protected Realm GetRealm()
        {
            return m_Realm;
        }

        public string GetSchemaVersion()
        {
            return GetRealm().Config.SchemaVersion.ToString();
        }

        public string GetSchemaCount()
        {
            return GetRealm().Schema.Count.ToString();
        }

        #endregion

        private readonly Realm m_Realm;
        private readonly MethodInfo m_AllMethod;
        /// <summary>
        /// Raising this value together with a new step in RealmUpdate triggers the migration on
        /// devices whose file has a lower version.
        /// </summary>
        private readonly ulong m_DBSchemaVersion = 46;
    }
}
