/*
 * Defines `device_feature`, a Realm-stored row pairing an indexed `name` with an optional
 * `expires` date. Properties keep values in backing fields until the object is managed, then read
 * and write Realm columns. The nested `RealmHelper` copies both fields in when the object is
 * added, and the class reports no primary key.
 */
namespace DorveRio.Do
{
  using System;
  using System.Runtime.CompilerServices;
  using Realms;
  using Realms.Weaving;
  using Calnotor;
  using Calnotor.TableObjects;

  [Preserve(AllMembers = true)]
  [Woven(typeof(RealmHelper))]
  public class device_feature : RealmObject, ITableObject
  {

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
    /// `expires` is nullable, so the column can hold no date. When managed, reads and writes use
    /// the nullable `DateTimeOffset` accessors.
    /// </summary>
    [Preserve]
    [WovenProperty()]
    public DateTimeOffset? expires {
      get {
        if (this.IsManaged) return this.GetNullableDateTimeOffsetValue("expires");
        return this._expires;
      }
      set {
        if (!this.IsManaged) {
          this._expires = value;
          this.RaisePropertyChanged("expires");
          return;
        }
        this.SetNullableDateTimeOffsetValue("expires", value);
      }
    }
    private DateTimeOffset? _expires;

    [Ignored]
    public ITableRepository Repository { get; internal set; }

    [Preserve]
    public device_feature()
    {
    }
    
    private class RealmHelper : IRealmObjectHelper
    {
      public RealmObject CreateInstance()
      {
        return new device_feature();
      }

      [Preserve]
      public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
      {
        var typedInstance = (device_feature)instance;
        if (!skipDefaults || typedInstance._name != null) {
          typedInstance.name = typedInstance._name;
        }
        // `expires` is written regardless of `skipDefaults`, so a null backing value always stores
        // null. `name` is skipped only when it is null and `skipDefaults` is set.
        typedInstance.expires = typedInstance._expires;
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
