/*
 * Defines `delete_journal`, a Realm-stored record with an indexed id and a link to a `user`.
 * `c_request`, `c_request_pos` and `device_config` point to it through their `delete_journal_id`
 * links. It follows the same pattern as those classes: backing fields while unmanaged, Realm
 * columns once managed, and a helper that copies values in on add.
 */
namespace DorveRio.Do
{
  using System.Runtime.CompilerServices;
  using Realms;
  using Realms.Weaving;
  using DorveRio.BaseObjects.Base;
  using Calnotor;
  using Calnotor.TableObjects;

  [Preserve(AllMembers = true)]
  [Woven(typeof(RealmHelper))]
  public class delete_journal : RealmObject, IPublicTable, ITableWithID, ITableObject
  {

    [Indexed]
    [Preserve]
    [WovenProperty()]
    public long id {
      get {
        if (this.IsManaged) return (long)this.GetRealmIntegerValue<long>("id");
        return this._id;
      }
      set {
        if (!this.IsManaged) {
          this._id = value;
          this.RaisePropertyChanged("id");
          return;
        }
        this.SetRealmIntegerValue<long>("id", (RealmInteger<long>)value);
      }
    }
    private long _id;

    [Preserve]
    [WovenProperty()]
    public user user_id {
      get {
        if (this.IsManaged) return this.GetObjectValue<user>("user_id");
        return this._user_id;
      }
      set {
        if (!this.IsManaged) {
          this._user_id = value;
          this.RaisePropertyChanged("user_id");
          return;
        }
        this.SetObjectValue("user_id", value);
      }
    }
    private user _user_id;

    [Ignored]
    public ITableRepository Repository { get; internal set; }

    [Preserve]
    public delete_journal()
    {
    }
    
    private class RealmHelper : IRealmObjectHelper
    {
      public RealmObject CreateInstance()
      {
        return new delete_journal();
      }

      [Preserve]
      public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
      {
        // The id is skipped when `skipDefaults` is set and `_id` is 0. The user link is always
        // assigned after the user has been added to the same Realm, which clears the column when
        // the link is null.
        var typedInstance = (delete_journal)instance;
        if (!skipDefaults || typedInstance._id != 0) {
          typedInstance.id = typedInstance._id;
        }
        if (typedInstance._user_id != null) {
          typedInstance.Realm.Add(typedInstance._user_id, update);
        }
        typedInstance.user_id = typedInstance._user_id;
      }

      [Preserve]
      public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
      {
        // Always reports no primary key, so `id` is only an indexed column.
        value = null;
        return false;
      }

      [Preserve]
      public RealmHelper()
      {
      }
    }
  }
}
