/*
 * Maps an offer position record onto a Realm object. While unmanaged, each persisted property uses
 * its private backing field; once managed, it uses the Realm accessors. A position links to its
 * parent c_offer and to a boq_pos, and carries a quantity, a final_sale_price_sum and an integer
 * price_unit. The nested RealmHelper creates blank instances and, when an unmanaged position is
 * added to a realm, copies the backing fields into the managed object, adding linked objects
 * (including the parent offer) first.
 */
using System;
using Realms;
using Realms.Weaving;
using Calnotor.TableObjects;
using Calnotor.ERP.Shared;
using DorveRio.BaseObjects.Base;
#pragma warning disable 612, 618

namespace DorveRio.Do
{
    /// <summary>
    /// Woven binds the class to its nested RealmHelper. Preserve with AllMembers keeps every member
    /// through linking.
    /// </summary>
    [Preserve(AllMembers = true)]
    [Woven(typeof(RealmHelper))]
    public class c_offer_pos:
    RealmObject,
    ICompanyTable,
    ITableWithID,
    ITableObject
    {
        #region microRaptor
        /// <summary>
        /// Ignored keeps this property out of the database, so it is set only on the in-memory
        /// instance and only by code in the same assembly.
        /// </summary>
        [Ignored]
        public ITableRepository Repository { get; internal set; }
        #endregion
        #region Backing Fields
        /// <summary>
        /// These fields hold values while the object is unmanaged; CopyToRealm reads them when the
        /// position is added to a realm.
        /// </summary>
        long _id;
        string _uid;
     company _company_id;
     c_offer _c_offer_id;
     boq_pos _boq_pos_id;
     double _quantity;
     double _final_sale_price_sum;
     int _price_unit;
     DateTimeOffset _create_date;
     user _creator_user_id;
     delete_journal _delete_journal_id;
        #endregion
        
        #region Realm Properties
    /// <summary>
    /// Stored as an indexed RealmInteger&lt;long&gt;; the getter casts it back to long and the
    /// setter converts the long to a RealmInteger.
    /// </summary>
    [Indexed][Preserve][WovenProperty] // RealmInteger<long>
    public long id
        {
            get { return IsManaged ? (long)GetRealmIntegerValue<long>("id") : this._id; }
            set {
                switch(IsManaged) {
                    case false:
                        _id = value;
                        RaisePropertyChanged ("id");
                        break;
                    default: SetRealmIntegerValue<long>("id", (RealmInteger<long>)value); break;
                }
            }
        }
    [Indexed][Preserve][WovenProperty]
    public string uid
        {
            get { return IsManaged ? GetStringValue("uid") : this._uid; }
            set {
                switch(IsManaged) {
                    case false:
                        _uid = value;
                        RaisePropertyChanged ("uid");
                        break;
                    default: SetStringValue("uid", value); break;
                }
            }
        }
    [Preserve][WovenProperty]
    public company company_id
        {
            get { return IsManaged ? GetObjectValue<company>("company_id") : this._company_id; }
            set {
                switch(IsManaged) {
                    case false:
                        _company_id = value;
                        RaisePropertyChanged ("company_id");
                        break;
                    default: SetObjectValue<company>("company_id", value); break;
                }
            }
        }
    /// <summary>
    /// Link from the position to its parent offer. c_offer holds no list of positions, so finding
    /// an offer's positions means querying on this link.
    /// </summary>
    [Preserve][WovenProperty]
    public c_offer c_offer_id
        {
            get { return IsManaged ? GetObjectValue<c_offer>("c_offer_id") : this._c_offer_id; }
            set {
                switch(IsManaged) {
                    case false:
                        _c_offer_id = value;
                        RaisePropertyChanged ("c_offer_id");
                        break;
                    default: SetObjectValue<c_offer>("c_offer_id", value); break;
                }
            }
        }
    [Preserve][WovenProperty]
    public boq_pos boq_pos_id
        {
            get { return IsManaged ? GetObjectValue<boq_pos>("boq_pos_id") : this._boq_pos_id; }
            set {
                switch(IsManaged) {
                    case false:
                        _boq_pos_id = value;
                        RaisePropertyChanged ("boq_pos_id");
                        break;
                    default: SetObjectValue<boq_pos>("boq_pos_id", value); break;
                }
            }
        }
    /// <summary>
    /// Plain double quantity; nothing here checks its sign or range.
    /// </summary>
    [Preserve][WovenProperty]
    public double quantity
        {
            get { return IsManaged ? GetDoubleValue("quantity") : this._quantity; }
            set {
                switch(IsManaged) {
                    case false:
                        _quantity = value;
                        RaisePropertyChanged ("quantity");
                        break;
                    default: SetDoubleValue("quantity", value); break;
                }
            }
        }
    /// <summary>
    /// Stored exactly as assigned; nothing in this class computes it from quantity or price_unit.
    /// </summary>
    [Preserve][WovenProperty]
    public double final_sale_price_sum
        {
            get { return IsManaged ? GetDoubleValue("final_sale_price_sum") : this._final_sale_price_sum; }
            set {
                switch(IsManaged) {
                    case false:
                        _final_sale_price_sum = value;
                        RaisePropertyChanged ("final_sale_price_sum");
                        break;
                    default: SetDoubleValue("final_sale_price_sum", value); break;
                }
            }
        }
    /// <summary>
    /// Stored as a RealmInteger&lt;int&gt;; the getter casts it back to int and the setter converts
    /// it the other way.
    /// </summary>
    [Preserve][WovenProperty] // RealmInteger<int>
    public int price_unit
        {
            get { return IsManaged ? (int)GetRealmIntegerValue<int>("price_unit") : this._price_unit; }
            set {
                switch(IsManaged) {
                    case false:
                        _price_unit = value;
                        RaisePropertyChanged ("price_unit");
                        break;
                    default: SetRealmIntegerValue<int>("price_unit", (RealmInteger<int>)value); break;
                }
            }
        }
    /// <summary>
    /// Not nullable, so a position that was never given a date holds default(DateTimeOffset), and
    /// CopyToRealm writes that value regardless of skipDefaults.
    /// </summary>
    [Preserve][WovenProperty]
    public DateTimeOffset create_date
        {
            get { return IsManaged ? GetDateTimeOffsetValue("create_date") : this._create_date; }
            set {
                switch(IsManaged) {
                    case false:
                        _create_date = value;
                        RaisePropertyChanged ("create_date");
                        break;
                    default: SetDateTimeOffsetValue("create_date", value); break;
                }
            }
        }
    [Preserve][WovenProperty]
    public user creator_user_id
        {
            get { return IsManaged ? GetObjectValue<user>("creator_user_id") : this._creator_user_id; }
            set {
                switch(IsManaged) {
                    case false:
                        _creator_user_id = value;
                        RaisePropertyChanged ("creator_user_id");
                        break;
                    default: SetObjectValue<user>("creator_user_id", value); break;
                }
            }
        }
    [Preserve][WovenProperty]
    public delete_journal delete_journal_id
        {
            get { return IsManaged ? GetObjectValue<delete_journal>("delete_journal_id") : this._delete_journal_id; }
            set {
                switch(IsManaged) {
                    case false:
                        _delete_journal_id = value;
                        RaisePropertyChanged ("delete_journal_id");
                        break;
                    default: SetObjectValue<delete_journal>("delete_journal_id", value); break;
                }
            }
        }
        
        #endregion
        
    /// <summary>
    /// Public parameterless constructor; RealmHelper.CreateInstance calls it.
    /// </summary>
    [Preserve]
    public c_offer_pos()
        { }
        
        
        /// <summary>
        /// Helper bound through the Woven attribute; it creates instances, copies unmanaged state,
        /// and reports no primary key.
        /// </summary>
        class RealmHelper : IRealmObjectHelper
        {
            #region Standalone
           public RealmObject CreateInstance() => new c_offer_pos();
            #endregion
            #region Standalone
/// <summary>
/// Expects the instance to be managed already and writes each backing field through its setter.
/// With skipDefaults, id, uid, quantity, final_sale_price_sum and price_unit are skipped while they
/// hold their defaults. create_date and every link are always written, and each non-null linked
/// object is added with the same update flag before the link is set.
/// </summary>
[Preserve]
public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                var typedInstance = (c_offer_pos)instance;
                if (!skipDefaults || typedInstance._id != default(long))
                {
                    typedInstance.id = typedInstance._id;
                }
                if (!skipDefaults || typedInstance._uid != default(string))
                {
                    typedInstance.uid = typedInstance._uid;
                }
                if (typedInstance._company_id != null)
                {
                    instance.Realm.Add(typedInstance._company_id, update);
                }
                typedInstance.company_id = typedInstance._company_id;
                // Adding an unmanaged parent offer here stores it, and the objects it links to,
                // along with the position before the link is set.
                if (typedInstance._c_offer_id != null)
                {
                    instance.Realm.Add(typedInstance._c_offer_id, update);
                }
                typedInstance.c_offer_id = typedInstance._c_offer_id;
                if (typedInstance._boq_pos_id != null)
                {
                    instance.Realm.Add(typedInstance._boq_pos_id, update);
                }
                typedInstance.boq_pos_id = typedInstance._boq_pos_id;
                // The default for a double is 0.0. With skipDefaults, a quantity of 0 (or -0.0,
                // which compares equal) is not written, while 2.5 is.
                if (!skipDefaults || typedInstance._quantity != default(double))
                {
                    typedInstance.quantity = typedInstance._quantity;
                }
                if (!skipDefaults || typedInstance._final_sale_price_sum != default(double))
                {
                    typedInstance.final_sale_price_sum = typedInstance._final_sale_price_sum;
                }
                // With skipDefaults, a price_unit of 0 is not written, while 1 is.
                if (!skipDefaults || typedInstance._price_unit != default(int))
                {
                    typedInstance.price_unit = typedInstance._price_unit;
                }
                typedInstance.create_date = typedInstance._create_date;
                if (typedInstance._creator_user_id != null)
                {
                    instance.Realm.Add(typedInstance._creator_user_id, update);
                }
                typedInstance.creator_user_id = typedInstance._creator_user_id;
                if (typedInstance._delete_journal_id != null)
                {
                    instance.Realm.Add(typedInstance._delete_journal_id, update);
                }
                typedInstance.delete_journal_id = typedInstance._delete_journal_id;
            }
/// <summary>
/// Returns false with a null value, so positions expose no primary key; id and uid are only
/// indexed.
/// </summary>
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
        #endregion
    }
}
}
        #pragma warning restore 612, 618
