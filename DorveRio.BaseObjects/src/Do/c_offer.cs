/*
 * Maps an offer record onto a Realm object. While the object is unmanaged, each persisted property
 * reads and writes its private backing field; once IsManaged is true, it goes through the Realm
 * accessors instead. The enum-typed accept_state and closed_state are not stored themselves but
 * are kept as name strings in accept_state_helper and closed_state_helper. The nested RealmHelper
 * creates blank instances and, when an unmanaged offer is added to a realm, copies the
 * backing-field values into the managed object, adding linked objects first. Writes to a managed
 * offer go through Realm setters and therefore need an open write transaction.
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
    /// Woven binds the class to its nested RealmHelper, which Realm uses to create and copy
    /// instances. Preserve with AllMembers keeps every member from being removed by a linker, even
    /// members reached only by reflection.
    /// </summary>
    [Preserve(AllMembers = true)]
    [Woven(typeof(RealmHelper))]
    public class c_offer:
    RealmObject,
    ICompanyTable,
    ITableWithID,
    ITableObject,
    ITableWithNew,
    IEditableTable
    {
        #region microRaptor
        /// <summary>
        /// Ignored keeps this property out of the database, so it exists only on this in-memory
        /// instance and is empty again when the offer is read back. Only code in the same assembly
        /// can assign it.
        /// </summary>
        [Ignored]
        public ITableRepository Repository { get; internal set; }
        #endregion
        #region Backing Fields
        /// <summary>
        /// These fields hold values only while the object is unmanaged. CopyToRealm reads them
        /// directly when the offer is added to a realm; after that the properties no longer consult
        /// them.
        /// </summary>
        long _id;
        string _uid;
     company _company_id;
     c_incident _c_incident_id;
     string _accept_state_helper;
     DateTimeOffset? _accept_date;
     address _accept_address_id;
     string _number;
     string _subject;
     string _note;
     boq _boq_id;
     string _closed_state_helper;
     DateTimeOffset _create_date;
     user _creator_user_id;
     DateTimeOffset _app_modified_date;
     delete_journal _delete_journal_id;
        #endregion
        
        #region Realm Properties
    /// <summary>
    /// Stored as a RealmInteger&lt;long&gt; and indexed. The getter casts the stored integer back
    /// to a plain long, and the setter converts the other way. An unmanaged write touches only _id
    /// and raises the change notification.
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
    /// <summary>
    /// Indexed string. Null is allowed, and when skipDefaults is set CopyToRealm leaves a null uid
    /// unwritten.
    /// </summary>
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
    /// <summary>
    /// Link to a company record; assigning null clears the link.
    /// </summary>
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
    [Preserve][WovenProperty]
    public c_incident c_incident_id
        {
            get { return IsManaged ? GetObjectValue<c_incident>("c_incident_id") : this._c_incident_id; }
            set {
                switch(IsManaged) {
                    case false:
                        _c_incident_id = value;
                        RaisePropertyChanged ("c_incident_id");
                        break;
                    default: SetObjectValue<c_incident>("c_incident_id", value); break;
                }
            }
        }
        
        /// <summary>
        /// Not persisted; it is derived on every read by parsing the name string in
        /// accept_state_helper. The parse's success flag is not used, so a null or unknown name
        /// yields whatever the parse leaves in its out value. Setting it stores value.ToString(),
        /// so AcceptanceType.accepted is saved as "accepted".
        /// </summary>
        [Ignored]
    public AcceptanceType accept_state
        {
            get {
                AcceptanceType accept_state;
                Calnotor.Common.Types.TryEnumParseName(accept_state_helper, true, out accept_state);
                return accept_state;
            }
            set { accept_state_helper = value.ToString(); }
        }
        /// <summary>
        /// The persisted string behind accept_state. Any string can be written here directly, and a
        /// value that is not an enum name only shows up when accept_state parses it.
        /// </summary>
        [Preserve]
        [WovenProperty]
    public string accept_state_helper
        {
            get { return IsManaged ? GetStringValue("accept_state_helper") : this._accept_state_helper; }
            set {
                switch(IsManaged) {
                    case false:
                        _accept_state_helper = value;
                        RaisePropertyChanged ("accept_state_helper");
                        break;
                    default: SetStringValue("accept_state_helper", value); break;
                }
            }
        }
        
        /// <summary>
        /// Read-only display text: the translated Control_Stat_Accept entry when accept_state is
        /// accepted, otherwise an empty string. Because it reparses accept_state_helper on each
        /// read, it always reflects the current stored value.
        /// </summary>
        public string state_helper {
            get { return this.accept_state == AcceptanceType.accepted ? DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(DorveRio.BaseObjects.Translation.TranslationType.Control_Stat_Accept) : string.Empty; }
        }
    /// <summary>
    /// Nullable timestamp; null means no acceptance date, and the managed setter passes null
    /// through as null.
    /// </summary>
    [Preserve][WovenProperty]
    public DateTimeOffset? accept_date
        {
            get { return IsManaged ? GetNullableDateTimeOffsetValue("accept_date") : this._accept_date; }
            set {
                switch(IsManaged) {
                    case false:
                        _accept_date = value;
                        RaisePropertyChanged ("accept_date");
                        break;
                    default: SetNullableDateTimeOffsetValue("accept_date", value.HasValue ? value: default(DateTimeOffset?)); break;
                }
            }
        }
    [Preserve][WovenProperty]
    public address accept_address_id
        {
            get { return IsManaged ? GetObjectValue<address>("accept_address_id") : this._accept_address_id; }
            set {
                switch(IsManaged) {
                    case false:
                        _accept_address_id = value;
                        RaisePropertyChanged ("accept_address_id");
                        break;
                    default: SetObjectValue<address>("accept_address_id", value); break;
                }
            }
        }
    /// <summary>
    /// Indexed string; as with uid, CopyToRealm does not write a null number when skipDefaults is
    /// set.
    /// </summary>
    [Indexed][Preserve][WovenProperty]
    public string number
        {
            get { return IsManaged ? GetStringValue("number") : this._number; }
            set {
                switch(IsManaged) {
                    case false:
                        _number = value;
                        RaisePropertyChanged ("number");
                        break;
                    default: SetStringValue("number", value); break;
                }
            }
        }
    [Preserve][WovenProperty]
    public string subject
        {
            get { return IsManaged ? GetStringValue("subject") : this._subject; }
            set {
                switch(IsManaged) {
                    case false:
                        _subject = value;
                        RaisePropertyChanged ("subject");
                        break;
                    default: SetStringValue("subject", value); break;
                }
            }
        }
    [Preserve][WovenProperty]
    public string note
        {
            get { return IsManaged ? GetStringValue("note") : this._note; }
            set {
                switch(IsManaged) {
                    case false:
                        _note = value;
                        RaisePropertyChanged ("note");
                        break;
                    default: SetStringValue("note", value); break;
                }
            }
        }
    [Preserve][WovenProperty]
    public boq boq_id
        {
            get { return IsManaged ? GetObjectValue<boq>("boq_id") : this._boq_id; }
            set {
                switch(IsManaged) {
                    case false:
                        _boq_id = value;
                        RaisePropertyChanged ("boq_id");
                        break;
                    default: SetObjectValue<boq>("boq_id", value); break;
                }
            }
        }
        
        /// <summary>
        /// Works like accept_state, but over closed_state_helper: it is parsed from the stored name
        /// on each read and saved as value.ToString() on write.
        /// </summary>
        [Ignored]
    public ClosedStateType closed_state
        {
            get {
                ClosedStateType closed_state;
                Calnotor.Common.Types.TryEnumParseName(closed_state_helper, true, out closed_state);
                return closed_state;
            }
            set { closed_state_helper = value.ToString(); }
        }
        [Preserve]
        [WovenProperty]
    public string closed_state_helper
        {
            get { return IsManaged ? GetStringValue("closed_state_helper") : this._closed_state_helper; }
            set {
                switch(IsManaged) {
                    case false:
                        _closed_state_helper = value;
                        RaisePropertyChanged ("closed_state_helper");
                        break;
                    default: SetStringValue("closed_state_helper", value); break;
                }
            }
        }
    /// <summary>
    /// Not nullable, so an offer that was never given a date carries default(DateTimeOffset).
    /// CopyToRealm writes this value even when skipDefaults is set.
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
    /// <summary>
    /// Like create_date, this is written unconditionally by CopyToRealm; nothing in this class
    /// updates it automatically when other properties change.
    /// </summary>
    [Preserve][WovenProperty]
    public DateTimeOffset app_modified_date
        {
            get { return IsManaged ? GetDateTimeOffsetValue("app_modified_date") : this._app_modified_date; }
            set {
                switch(IsManaged) {
                    case false:
                        _app_modified_date = value;
                        RaisePropertyChanged ("app_modified_date");
                        break;
                    default: SetDateTimeOffsetValue("app_modified_date", value); break;
                }
            }
        }
    /// <summary>
    /// Link to a delete_journal record. CopyToRealm adds a non-null journal to the realm before
    /// setting this link.
    /// </summary>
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
    /// Public parameterless constructor; RealmHelper.CreateInstance calls it to produce blank
    /// offers.
    /// </summary>
    [Preserve]
    public c_offer()
        { }
        
        
        /// <summary>
        /// Helper bound through the Woven attribute. It creates instances, copies unmanaged state
        /// into a realm, and reports no primary key.
        /// </summary>
        class RealmHelper : IRealmObjectHelper
        {
            #region Standalone
           public RealmObject CreateInstance() => new c_offer();
            #endregion
            #region Standalone
/// <summary>
/// Expects an instance that is already managed, since it uses instance.Realm and its setters must
/// take the managed path. It replays each backing field through the property setter so the value
/// reaches the database. With skipDefaults, id, uid, the two state helpers, number, subject and
/// note are skipped while they still hold 0 or null. The three date properties and every link are
/// always written.
/// </summary>
[Preserve]
public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                var typedInstance = (c_offer)instance;
                // Example: with skipDefaults true and _id equal to 0, this block is skipped; with
                // _id equal to 42, the setter stores 42.
                if (!skipDefaults || typedInstance._id != default(long))
                {
                    typedInstance.id = typedInstance._id;
                }
                if (!skipDefaults || typedInstance._uid != default(string))
                {
                    typedInstance.uid = typedInstance._uid;
                }
                // Adding the linked company first puts it into this realm. The assignment below
                // runs whether or not _company_id is null, so a missing company is stored as a
                // null link.
                if (typedInstance._company_id != null)
                {
                    instance.Realm.Add(typedInstance._company_id, update);
                }
                typedInstance.company_id = typedInstance._company_id;
                if (typedInstance._c_incident_id != null)
                {
                    instance.Realm.Add(typedInstance._c_incident_id, update);
                }
                typedInstance.c_incident_id = typedInstance._c_incident_id;
                if (!skipDefaults || typedInstance._accept_state_helper != default(string))
                {
                    typedInstance.accept_state_helper = typedInstance._accept_state_helper;
                }
                // No skipDefaults check here, so a null accept_date is written as null.
                typedInstance.accept_date = typedInstance._accept_date;
                if (typedInstance._accept_address_id != null)
                {
                    instance.Realm.Add(typedInstance._accept_address_id, update);
                }
                typedInstance.accept_address_id = typedInstance._accept_address_id;
                if (!skipDefaults || typedInstance._number != default(string))
                {
                    typedInstance.number = typedInstance._number;
                }
                if (!skipDefaults || typedInstance._subject != default(string))
                {
                    typedInstance.subject = typedInstance._subject;
                }
                if (!skipDefaults || typedInstance._note != default(string))
                {
                    typedInstance.note = typedInstance._note;
                }
                if (typedInstance._boq_id != null)
                {
                    instance.Realm.Add(typedInstance._boq_id, update);
                }
                typedInstance.boq_id = typedInstance._boq_id;
                if (!skipDefaults || typedInstance._closed_state_helper != default(string))
                {
                    typedInstance.closed_state_helper = typedInstance._closed_state_helper;
                }
                typedInstance.create_date = typedInstance._create_date;
                if (typedInstance._creator_user_id != null)
                {
                    instance.Realm.Add(typedInstance._creator_user_id, update);
                }
                typedInstance.creator_user_id = typedInstance._creator_user_id;
                typedInstance.app_modified_date = typedInstance._app_modified_date;
                if (typedInstance._delete_journal_id != null)
                {
                    instance.Realm.Add(typedInstance._delete_journal_id, update);
                }
                typedInstance.delete_journal_id = typedInstance._delete_journal_id;
            }
/// <summary>
/// Returns false with a null value, so no primary key is offered for offers. id and uid are indexed
/// but are not keys.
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
