/*
 * Defines `device_config`, a Realm-stored row of three strings, `section`, `name` and `value`,
 * with an optional `delete_journal` link. `name` is indexed for lookups. Unlike the company
 * tables, it implements only `ITableObject` and has no id or uid. Values sit in backing fields
 * until the object is added, when the nested `RealmHelper` writes them to their columns.
 */
namespace DorveRio.Do
{
  using System.Runtime.CompilerServices;
  using Realms;
  using Realms.Weaving;
  using Calnotor;
  using Calnotor.TableObjects;

  [Preserve(AllMembers = true)]
  [Woven(typeof(RealmHelper))]
  public class device_config : RealmObject, ITableObject
  {

    [Preserve]
    [WovenProperty()]
    public string section {
      get {
        if (this.IsManaged) return this.GetStringValue("section");
        return this._section;
      }
      set {
        if (!this.IsManaged) {
          this._section = value;
          this.RaisePropertyChanged("section");
          return;
        }
        this.SetStringValue("section", value);
      }
    }
    private string _section;

    /// <summary>
    /// `name` is indexed but not unique and not a primary key, so several rows may share a name,
    /// for example in different sections.
    /// </summary>
    [Indexed]
    [Preserve]
    [WovenProperty()]
    public string name {
      get {
        if (this.IsManaged) return this.GetStringValue("name");
        return this._name;
      }
      set {
        if (!this.IsManaged) {
          this._name = value;
          this.RaisePropertyChanged("name");
          return;
        }
        this.SetStringValue("name", value);
      }
    }
    private string _name;

    /// <summary>
    /// The property is itself called `value`. Inside its setter, `value` is the incoming setter
    /// argument, while `this._value` is the backing field and "value" is the column name.
    /// </summary>
    [Preserve]
    [WovenProperty()]
    public string value {
      get {
        if (this.IsManaged) return this.GetStringValue("value");
        return this._value;
      }
      set {
        if (!this.IsManaged) {
          this._value = value;
          this.RaisePropertyChanged("value");
          return;
        }
        this.SetStringValue("value", value);
      }
    }
    private string _value;

    [Preserve]
    [WovenProperty()]
    public delete_journal delete_journal_id {
      get {
        if (this.IsManaged) return this.GetObjectValue<delete_journal>("delete_journal_id");
        return this._delete_journal_id;
      }
      set {
        if (!this.IsManaged) {
          this._delete_journal_id = value;
          this.RaisePropertyChanged("delete_journal_id");
          return;
        }
        this.SetObjectValue("delete_journal_id", value);
      }
    }
    private delete_journal _delete_journal_id;

    [Ignored]
    public ITableRepository Repository { get; internal set; }

    [Preserve]
    public device_config()
    {
    }
    
    private class RealmHelper : IRealmObjectHelper
    {
      public RealmObject CreateInstance()
      {
        return new device_config();
      }

      [Preserve]
      public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
      {
        var typedInstance = (device_config)instance;
        if (!skipDefaults || typedInstance._section != null) {
          typedInstance.section = typedInstance._section;
        }
        if (!skipDefaults || typedInstance._name != null) {
          typedInstance.name = typedInstance._name;
        }
        if (!skipDefaults || typedInstance._value != null) {
          typedInstance.value = typedInstance._value;
        }
        if (typedInstance._delete_journal_id != null) {
          typedInstance.Realm.Add(typedInstance._delete_journal_id, update);
        }
        typedInstance.delete_journal_id = typedInstance._delete_journal_id;
      }

      [Preserve]
      public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
      {
        // Always reports no primary key, with `value` left null.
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
