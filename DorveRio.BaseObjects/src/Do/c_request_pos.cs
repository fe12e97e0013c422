/*
 * Defines the Realm-stored record `c_request_pos`. It holds one quantity linked to a parent
 * `c_request` and a `boq_pos`, plus a company, creator user, create date and `delete_journal`
 * link. Properties use the same two-path pattern as `c_request`: backing fields with change
 * notifications while unmanaged, and Realm columns once managed. The nested `RealmHelper` adds
 * linked objects to the same Realm and copies the backing values in when the row is added. The
 * class reports no primary key.
 */
namespace DorveRio.Do
{
  using System;
  using System.Runtime.CompilerServices;
  using Realms;
  using Realms.Weaving;
  using DorveRio.BaseObjects.Base;
  using Calnotor;
  using Calnotor.TableObjects;

  [Preserve(AllMembers = true)]
  [Woven(typeof(RealmHelper))]
  public class c_request_pos : RealmObject, ICompanyTable, ITableWithID, ITableObject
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

    /// <summary>
    /// This is the link back to the owning `c_request`. It is stored as an object link, not as the
    /// parent's id, so the parent becomes part of the same Realm when this row is copied in.
    /// </summary>
    [Preserve]
    [WovenProperty()]
    public c_request c_request_id {
      get {
        if (this.IsManaged) return this.GetObjectValue<c_request>("c_request_id");
        return this._c_request_id;
      }
      set {
        if (!this.IsManaged) {
          this._c_request_id = value;
          this.RaisePropertyChanged("c_request_id");
          return;
        }
        this.SetObjectValue("c_request_id", value);
      }
    }
    private c_request _c_request_id;

    [Preserve]
    [WovenProperty()]
    public boq_pos boq_pos_id {
      get {
        if (this.IsManaged) return this.GetObjectValue<boq_pos>("boq_pos_id");
        return this._boq_pos_id;
      }
      set {
        if (!this.IsManaged) {
          this._boq_pos_id = value;
          this.RaisePropertyChanged("boq_pos_id");
          return;
        }
        this.SetObjectValue("boq_pos_id", value);
      }
    }
    private boq_pos _boq_pos_id;

    /// <summary>
    /// `quantity` is stored as a double. An unmanaged object that never set it reads 0.
    /// </summary>
    [Preserve]
    [WovenProperty()]
    public double quantity {
      get {
        if (this.IsManaged) return this.GetDoubleValue("quantity");
        return this._quantity;
      }
      set {
        if (!this.IsManaged) {
          this._quantity = value;
          this.RaisePropertyChanged("quantity");
          return;
        }
        this.SetDoubleValue("quantity", value);
      }
    }
    private double _quantity;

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
    public c_request_pos()
    {
    }
    
    private class RealmHelper : IRealmObjectHelper
    {
      public RealmObject CreateInstance()
      {
        return new c_request_pos();
      }

      [Preserve]
      public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
      {
        var typedInstance = (c_request_pos)instance;
        if (!skipDefaults || typedInstance._id != 0) {
          typedInstance.id = typedInstance._id;
        }
        if (!skipDefaults || typedInstance._uid != null) {
          typedInstance.uid = typedInstance._uid;
        }
        if (typedInstance._company_id != null) {
          typedInstance.Realm.Add(typedInstance._company_id, update);
        }
        typedInstance.company_id = typedInstance._company_id;
        // The parent `c_request` is added with the same `update` flag, so adding a position also
        // adds its unmanaged parent, together with that parent's own links through the parent's
        // `CopyToRealm`.
        if (typedInstance._c_request_id != null) {
          typedInstance.Realm.Add(typedInstance._c_request_id, update);
        }
        typedInstance.c_request_id = typedInstance._c_request_id;
        if (typedInstance._boq_pos_id != null) {
          typedInstance.Realm.Add(typedInstance._boq_pos_id, update);
        }
        typedInstance.boq_pos_id = typedInstance._boq_pos_id;
        // With `skipDefaults` set, a quantity of exactly 0.0 is not written, so the column keeps
        // its existing value. A quantity of 2.5 is always written.
        if (!skipDefaults || typedInstance._quantity != 0) {
          typedInstance.quantity = typedInstance._quantity;
        }
        // `create_date` is written even under `skipDefaults`, so an unset date stores
        // `default(DateTimeOffset)`.
        typedInstance.create_date = typedInstance._create_date;
        if (typedInstance._creator_user_id != null) {
          typedInstance.Realm.Add(typedInstance._creator_user_id, update);
        }
        typedInstance.creator_user_id = typedInstance._creator_user_id;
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
