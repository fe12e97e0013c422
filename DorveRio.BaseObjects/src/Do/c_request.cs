/*
 * Defines the Realm-stored record `c_request`. It holds an id, uid, number, subject and note, a
 * closed state, create and modified dates, and links to `company`, `c_incident`, `boq`, `user` and
 * `delete_journal` objects. Each stored property has two paths. While the object is unmanaged,
 * values live in private backing fields and raise property-changed notifications. Once it is
 * managed, reads and writes go straight to the Realm column of the same name. The nested
 * `RealmHelper` creates instances and, when the object is added, copies the backing-field values
 * into the Realm.
 */
namespace DorveRio.Do
{
  using System;
  using System.Runtime.CompilerServices;
  using Realms;
  using Realms.Weaving;
  using DorveRio.BaseObjects.Base;
  using Calnotor;
  using Calnotor.Common;
  using Calnotor.ERP.Shared;
  using Calnotor.TableObjects;

  /// <summary>
  /// `Preserve(AllMembers = true)` keeps every member from being removed by linker trimming, since
  /// Realm reaches them by reflection. `Woven` ties the class to the nested `RealmHelper`, which
  /// Realm uses to build and populate instances.
  /// </summary>
  [Preserve(AllMembers = true)]
  [Woven(typeof(RealmHelper))]
  public class c_request : RealmObject, ICompanyTable, ITableWithID, ITableObject, ITableWithNew, IEditableTable
  {

    /// <summary>
    /// `id` is indexed for lookups but is not a primary key, because
    /// `RealmHelper.TryGetPrimaryKeyValue` reports none.
    /// </summary>
    [Indexed]
    [Preserve]
    [WovenProperty()]
    public long id {
      // A managed object reads the "id" column as a `RealmInteger<long>` and casts it to a plain
      // long. An unmanaged object returns the backing field.
      get {
        if (this.IsManaged) return (long)this.GetRealmIntegerValue<long>("id");
        return this._id;
      }
      // Unmanaged writes only touch `_id` and raise "id" here. Managed writes go to the column and
      // do not call `RaisePropertyChanged` in this setter.
      set {
        if (!this.IsManaged) {
          this._id = value;
          this.RaisePropertyChanged("id");
          return;
        }
        this.SetRealmIntegerValue<long>("id", (RealmInteger<long>)value);
      }
    }
    /// <summary>
    /// The backing field is read only while the object is unmanaged. After it is added, the getter
    /// ignores this field, and `CopyToRealm` uses it as the source value.
    /// </summary>
    private long _id;

    [Indexed]
    [Preserve]
    [WovenProperty()]
    public string uid {
      get {
        if (this.IsManaged) return this.GetStringValue("uid");
        return this._uid;
      }
      set {
        if (!this.IsManaged) {
          this._uid = value;
          this.RaisePropertyChanged("uid");
          return;
        }
        this.SetStringValue("uid", value);
      }
    }
    private string _uid;

    /// <summary>
    /// This is a link to another Realm object. When managed, the getter returns whatever object the
    /// "company_id" column points to, or null when there is none. Every link property below follows
    /// the same pattern.
    /// </summary>
    [Preserve]
    [WovenProperty()]
    public company company_id {
      get {
        if (this.IsManaged) return this.GetObjectValue<company>("company_id");
        return this._company_id;
      }
      set {
        if (!this.IsManaged) {
          this._company_id = value;
          this.RaisePropertyChanged("company_id");
          return;
        }
        this.SetObjectValue("company_id", value);
      }
    }
    private company _company_id;

    [Preserve]
    [WovenProperty()]
    public c_incident c_incident_id {
      get {
        if (this.IsManaged) return this.GetObjectValue<c_incident>("c_incident_id");
        return this._c_incident_id;
      }
      set {
        if (!this.IsManaged) {
          this._c_incident_id = value;
          this.RaisePropertyChanged("c_incident_id");
          return;
        }
        this.SetObjectValue("c_incident_id", value);
      }
    }
    private c_incident _c_incident_id;

    [Preserve]
    [WovenProperty()]
    public string number {
      get {
        if (this.IsManaged) return this.GetStringValue("number");
        return this._number;
      }
      set {
        if (!this.IsManaged) {
          this._number = value;
          this.RaisePropertyChanged("number");
          return;
        }
        this.SetStringValue("number", value);
      }
    }
    private string _number;

    [Preserve]
    [WovenProperty()]
    public string subject {
      get {
        if (this.IsManaged) return this.GetStringValue("subject");
        return this._subject;
      }
      set {
        if (!this.IsManaged) {
          this._subject = value;
          this.RaisePropertyChanged("subject");
          return;
        }
        this.SetStringValue("subject", value);
      }
    }
    private string _subject;

    [Preserve]
    [WovenProperty()]
    public string note {
      get {
        if (this.IsManaged) return this.GetStringValue("note");
        return this._note;
      }
      set {
        if (!this.IsManaged) {
          this._note = value;
          this.RaisePropertyChanged("note");
          return;
        }
        this.SetStringValue("note", value);
      }
    }
    private string _note;

    [Preserve]
    [WovenProperty()]
    public boq boq_id {
      get {
        if (this.IsManaged) return this.GetObjectValue<boq>("boq_id");
        return this._boq_id;
      }
      set {
        if (!this.IsManaged) {
          this._boq_id = value;
          this.RaisePropertyChanged("boq_id");
          return;
        }
        this.SetObjectValue("boq_id", value);
      }
    }
    private boq _boq_id;

    /// <summary>
    /// `closed_state` is marked `Ignored`, so it has no column of its own. It is a typed view over
    /// the string stored in `closed_state_helper`, and reading or writing it always goes through
    /// that string.
    /// </summary>
    [Ignored]
    public ClosedStateType closed_state {
      get {
        ClosedStateType closedStateTypeT;
        // The boolean result of the parse is not checked. Whatever `TryEnumParseName` leaves in
        // the out value is returned, including when the helper string is null or does not match a
        // name.
        Types.TryEnumParseName(this.closed_state_helper, true, out closedStateTypeT);
        return closedStateTypeT;
      }
      set {
        // `ToString` on an enum stores the member's name, for example a member called `Open` is
        // stored as "Open". For a value that is not a defined member, it stores the number as text
        // instead.
        this.closed_state_helper = value.ToString();
      }
    }

    /// <summary>
    /// This is the column that actually persists the closed state. Setting it directly to text that
    /// is not a member name makes `closed_state` return whatever the parse produces for it.
    /// </summary>
    [Preserve]
    [WovenProperty()]
    public string closed_state_helper {
      get {
        if (this.IsManaged) return this.GetStringValue("closed_state_helper");
        return this._closed_state_helper;
      }
      set {
        if (!this.IsManaged) {
          this._closed_state_helper = value;
          this.RaisePropertyChanged("closed_state_helper");
          return;
        }
        this.SetStringValue("closed_state_helper", value);
      }
    }
    private string _closed_state_helper;

    /// <summary>
    /// `create_date` is a non-nullable `DateTimeOffset`, so an unmanaged object that never set it
    /// holds `default(DateTimeOffset)`. `CopyToRealm` writes that value without checking
    /// `skipDefaults`.
    /// </summary>
    [Preserve]
    [WovenProperty()]
    public DateTimeOffset create_date {
      get {
        if (this.IsManaged) return this.GetDateTimeOffsetValue("create_date");
        return this._create_date;
      }
      set {
        if (!this.IsManaged) {
          this._create_date = value;
          this.RaisePropertyChanged("create_date");
          return;
        }
        this.SetDateTimeOffsetValue("create_date", value);
      }
    }
    private DateTimeOffset _create_date;

    [Preserve]
    [WovenProperty()]
    public user creator_user_id {
      get {
        if (this.IsManaged) return this.GetObjectValue<user>("creator_user_id");
        return this._creator_user_id;
      }
      set {
        if (!this.IsManaged) {
          this._creator_user_id = value;
          this.RaisePropertyChanged("creator_user_id");
          return;
        }
        this.SetObjectValue("creator_user_id", value);
      }
    }
    private user _creator_user_id;

    [Preserve]
    [WovenProperty()]
    public DateTimeOffset app_modified_date {
      get {
        if (this.IsManaged) return this.GetDateTimeOffsetValue("app_modified_date");
        return this._app_modified_date;
      }
      set {
        if (!this.IsManaged) {
          this._app_modified_date = value;
          this.RaisePropertyChanged("app_modified_date");
          return;
        }
        this.SetDateTimeOffsetValue("app_modified_date", value);
      }
    }
    private DateTimeOffset _app_modified_date;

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

    /// <summary>
    /// `Repository` is not stored in Realm. It is assigned only from inside this assembly.
    /// </summary>
    [Ignored]
    public ITableRepository Repository { get; internal set; }

    [Preserve]
    public c_request()
    {
    }
    
    /// <summary>
    /// `RealmHelper` is the per-class helper named in the `Woven` attribute. Realm calls
    /// `CreateInstance` to materialise objects and `CopyToRealm` when an unmanaged instance is
    /// added.
    /// </summary>
    private class RealmHelper : IRealmObjectHelper
    {
      public RealmObject CreateInstance()
      {
        return new c_request();
      }

      [Preserve]
      public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
      {
        var typedInstance = (c_request)instance;
        // When `skipDefaults` is true, a field still at its type default is not written, so its
        // column keeps whatever it already had. For example, `_id` equal to 0 is skipped, while
        // `_id` equal to 7 writes 7. When `skipDefaults` is false, every field is written.
        if (!skipDefaults || typedInstance._id != 0) {
          typedInstance.id = typedInstance._id;
        }
        if (!skipDefaults || typedInstance._uid != null) {
          typedInstance.uid = typedInstance._uid;
        }
        // A linked object is added to the same Realm before the link is set, so the column points
        // to a managed object. `update` is passed through unchanged to that add.
        if (typedInstance._company_id != null) {
          typedInstance.Realm.Add(typedInstance._company_id, update);
        }
        // The link is assigned even when the backing field is null, and regardless of
        // `skipDefaults`, so a null link clears the column.
        typedInstance.company_id = typedInstance._company_id;
        if (typedInstance._c_incident_id != null) {
          typedInstance.Realm.Add(typedInstance._c_incident_id, update);
        }
        typedInstance.c_incident_id = typedInstance._c_incident_id;
        if (!skipDefaults || typedInstance._number != null) {
          typedInstance.number = typedInstance._number;
        }
        if (!skipDefaults || typedInstance._subject != null) {
          typedInstance.subject = typedInstance._subject;
        }
        if (!skipDefaults || typedInstance._note != null) {
          typedInstance.note = typedInstance._note;
        }
        if (typedInstance._boq_id != null) {
          typedInstance.Realm.Add(typedInstance._boq_id, update);
        }
        typedInstance.boq_id = typedInstance._boq_id;
        if (!skipDefaults || typedInstance._closed_state_helper != null) {
          typedInstance.closed_state_helper = typedInstance._closed_state_helper;
        }
        // Both date fields are written unconditionally. The default check applies only to the id,
        // string and link-add steps.
        typedInstance.create_date = typedInstance._create_date;
        if (typedInstance._creator_user_id != null) {
          typedInstance.Realm.Add(typedInstance._creator_user_id, update);
        }
        typedInstance.creator_user_id = typedInstance._creator_user_id;
        typedInstance.app_modified_date = typedInstance._app_modified_date;
        if (typedInstance._delete_journal_id != null) {
          typedInstance.Realm.Add(typedInstance._delete_journal_id, update);
        }
        typedInstance.delete_journal_id = typedInstance._delete_journal_id;
      }

      [Preserve]
      public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
      {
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
