/*
 * Defines a customer record that lives either as a plain in-memory object or bound to a Realm
 * database. Each stored property branches on IsManaged: unmanaged instances read and write private
 * backing fields and raise change notifications, while managed ones go through Realm's typed get
 * and set calls. When an unmanaged customer is added to a realm, the nested helper copies the
 * backing fields into storage and first adds the linked company, address, relation, user and
 * journal objects. The read-only display properties for number, name, city and state text and
 * color are computed from the stored fields and the linked address on each read.
 */
using Realms;
using Realms.Weaving;
using Calnotor.TableObjects;
using DorveRio.BaseObjects.Base;
using Calnotor.ERP.Shared;
using System;
using static DorveRio.BaseObjects.Translation.TranslationManager;
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Do
{
    /// <summary>
    /// The Woven attribute ties the class to the nested RealmHelper, which creates instances and
    /// copies their fields into a realm.
    /// </summary>
    [Preserve(AllMembers = true)]
    [Woven(typeof(customer.RealmHelper))]
    public class customer : RealmObject, ICompanyTable, ITableWithCreatorId
    {
        /// <summary>
        /// Marked Ignored, so it is not persisted; only code in this assembly can assign it, so
        /// outside callers see it as read-only.
        /// </summary>
        [Ignored]
        public ITableRepository Repository
        {
            get;
            internal set;
        }

        /// <summary>
        /// Used only while the object is unmanaged; once the object is managed, the getter and
        /// setter bypass this field, and it keeps its last unmanaged value.
        /// </summary>
        private long _id;
        [Indexed]
        [Preserve]
        [WovenProperty]
        public long id
        {
            // On an unmanaged object a set stores the field and raises PropertyChanged explicitly;
            // on a managed object it writes to the realm instead. Every stored property below
            // follows this same pattern.
            get => IsManaged ? (long)GetRealmIntegerValue<long>(nameof(id)) : _id;
            set { if (!IsManaged) { _id = value; RaisePropertyChanged(nameof(id)); } else { SetRealmIntegerValue<long>(nameof(id), value); } }
        }

        private string _uid;
        [Indexed]
        [Preserve]
        [WovenProperty]
        public string uid
        {
            get => IsManaged ? GetStringValue(nameof(uid)) : _uid;
            set { if (!IsManaged) { _uid = value; RaisePropertyChanged(nameof(uid)); } else { SetStringValue(nameof(uid), value); } }
        }

        /// <summary>
        /// Despite the _id suffix, this holds the linked company object itself rather than a key;
        /// the same holds for the other *_id references.
        /// </summary>
        private company _company_id;
        [Preserve]
        [WovenProperty]
        public company company_id
        {
            get => IsManaged ? GetObjectValue<company>(nameof(company_id)) : _company_id;
            set { if (!IsManaged) { _company_id = value; RaisePropertyChanged(nameof(company_id)); } else { SetObjectValue<company>(nameof(company_id), value); } }
        }

        private address _address_id;
        [Preserve]
        [WovenProperty]
        public address address_id
        {
            get => IsManaged ? GetObjectValue<address>(nameof(address_id)) : _address_id;
            set { if (!IsManaged) { _address_id = value; RaisePropertyChanged(nameof(address_id)); } else { SetObjectValue<address>(nameof(address_id), value); } }
        }

        private string _number;
        [Indexed]
        [Preserve]
        [WovenProperty]
        public string number
        {
            get => IsManaged ? GetStringValue(nameof(number)) : _number;
            set { if (!IsManaged) { _number = value; RaisePropertyChanged(nameof(number)); } else { SetStringValue(nameof(number), value); } }
        }

        /// <summary>
        /// Joins show_number and full_name with a space, so it shares full_name's need for a
        /// non-null address_id; for example, number "100" and name "Dr A B" give "100 Dr A B".
        /// </summary>
        public string number_name => $"{show_number} {full_name}";

        /// <summary>
        /// Unlike the other string fields, this starts as an empty string, so a new unmanaged
        /// customer reports "" rather than null until it is assigned.
        /// </summary>
        private string _sccmobil_number = string.Empty;
        [Indexed]
        [Preserve]
        [WovenProperty]
        public string sccmobil_number
        {
            get => IsManaged ? GetStringValue(nameof(sccmobil_number)) : _sccmobil_number;
            set { if (!IsManaged) { _sccmobil_number = value; RaisePropertyChanged(nameof(sccmobil_number)); } else { SetStringValue(nameof(sccmobil_number), value); } }
        }

        public string show_number
        {
            get
            {
                // An id of 0 together with a non-empty sccmobil_number selects that number. For
                // example, id 0 with sccmobil_number "M7" returns "M7". Id 12 returns number even
                // when sccmobil_number is set, and id 0 with an empty sccmobil_number also falls
                // back to number.
                if (id == 0 && !String.IsNullOrEmpty(sccmobil_number))
                {
                    return sccmobil_number;
                }
                else
                {
                    return number;
                }
            }

        }

        private bool _is_blocked;
        [Preserve]
        [WovenProperty]
        public bool is_blocked
        {
            get => IsManaged ? GetBooleanValue(nameof(is_blocked)) : _is_blocked;
            set { if (!IsManaged) { _is_blocked = value; RaisePropertyChanged(nameof(is_blocked)); } else { SetBooleanValue(nameof(is_blocked), value); } }
        }

        public string full_name
        {
            get
            {
                // Reads address_id directly, so a customer without an address throws here. For
                // example, title "Dr", type Person, forename "A" and name "B" give "Dr A" and then
                // "Dr A B". For a non-person the forename is skipped, and a null or empty title
                // leaves just "B" after the trim.
                string ret_val = address_id.title;
                if (address_id.type == AddressType.Person)
                {
                    // Trimming after each join drops the leading space when title is empty or
                    // null.
                    ret_val = (ret_val + " " + address_id.forename).Trim();
                }
                ret_val = (ret_val + " " + address_id.name).Trim();
                return ret_val;
            }
        }

        /// <summary>
        /// Not trimmed, so missing parts leave extra spaces; it also needs a non-null address_id.
        /// </summary>
        public string full_city => $"{address_id.street} {address_id.zipcode} {address_id.city}";

        public string interested_format
        {
            get
            {
                // Defaults to the customer label and switches to the interested label only when
                // is_interested holds; both labels come from GetTranslation.
                string ret_val = GetTranslation(TranslationType.Control_Output_Customer);
                if (is_interested)
                {
                    ret_val = GetTranslation(TranslationType.Control_Output_Interested);
                }
                return ret_val;
            }
        }

        public string interested_format_color
        {
            get
            {
                // Returns one fixed color string for interested customers and another for every
                // other state, matching the two cases of interested_format.
                if (is_interested)
                {
                    return "#4F8CC9";
                }
                return "#008000";
            }
        }

        private address_rel _counterpart_address_rel_id;
        [Preserve]
        [WovenProperty]
        public address_rel counterpart_address_rel_id
        {
            get => IsManaged ? GetObjectValue<address_rel>(nameof(counterpart_address_rel_id)) : _counterpart_address_rel_id;
            set { if (!IsManaged) { _counterpart_address_rel_id = value; RaisePropertyChanged(nameof(counterpart_address_rel_id)); } else { SetObjectValue<address_rel>(nameof(counterpart_address_rel_id), value); } }
        }

        private address _manager_address_id;
        [Preserve]
        [WovenProperty]
        public address manager_address_id
        {
            get => IsManaged ? GetObjectValue<address>(nameof(manager_address_id)) : _manager_address_id;
            set { if (!IsManaged) { _manager_address_id = value; RaisePropertyChanged(nameof(manager_address_id)); } else { SetObjectValue<address>(nameof(manager_address_id), value); } }
        }

        private bool _is_private;
        [Preserve]
        [WovenProperty]
        public bool is_private
        {
            get => IsManaged ? GetBooleanValue(nameof(is_private)) : _is_private;
            set { if (!IsManaged) { _is_private = value; RaisePropertyChanged(nameof(is_private)); } else { SetBooleanValue(nameof(is_private), value); } }
        }

        private bool _time_flow_signature_required;
        [Preserve]
        [WovenProperty]
        public bool time_flow_signature_required
        {
            get => IsManaged ? GetBooleanValue(nameof(time_flow_signature_required)) : _time_flow_signature_required;
            set { if (!IsManaged) { _time_flow_signature_required = value; RaisePropertyChanged(nameof(time_flow_signature_required)); } else { SetBooleanValue(nameof(time_flow_signature_required), value); } }
        }

        /// <summary>
        /// A case-sensitive comparison against the name "Interested", so a null or differently
        /// cased customer_state_helper yields false.
        /// </summary>
        public bool is_interested => customer_state_helper == nameof(CustomerStateType.Interested);
        public CustomerStateType customer_state
        {
            get
            {
                // The parse result is ignored: when customer_state_helper is null or matches no
                // name, the return is whatever the parser leaves in the out value.
                Calnotor.Common.Types.TryEnumParseName<CustomerStateType>(customer_state_helper, true, out CustomerStateType ret_val);
                return ret_val;
            }
            // Stores the enum as its name text, so setting customer_state writes through
            // customer_state_helper and notifies or persists via that property.
            set => customer_state_helper = value.ToString();
        }

        /// <summary>
        /// The persisted string form of the state; customer_state and is_interested both derive
        /// from it.
        /// </summary>
        private string _customer_state_helper;
        [Preserve]
        [WovenProperty]
        public string customer_state_helper
        {
            get => IsManaged ? GetStringValue(nameof(customer_state_helper)) : _customer_state_helper;
            set { if (!IsManaged) { _customer_state_helper = value; RaisePropertyChanged(nameof(customer_state_helper)); } else { SetStringValue(nameof(customer_state_helper), value); } }
        }

        private string _note;
        [Preserve]
        [WovenProperty]
        public string note
        {
            get => IsManaged ? GetStringValue(nameof(note)) : _note;
            set { if (!IsManaged) { _note = value; RaisePropertyChanged(nameof(note)); } else { SetStringValue(nameof(note), value); } }
        }

        // ITableWithCreatorId
        private DateTimeOffset _create_date;
        [Preserve]
        [WovenProperty]
        public DateTimeOffset create_date
        {
            // DateTimeOffset values go through Realm's own accessors, and CopyToRealm copies this
            // one even when skipDefaults is set.
            get => IsManaged ? GetDateTimeOffsetValue(nameof(create_date)) : _create_date;
            set { if (!IsManaged) { _create_date = value; RaisePropertyChanged(nameof(create_date)); } else { SetDateTimeOffsetValue(nameof(create_date), value); } }
        }

        private user _creator_user_id;
        [Preserve]
        [WovenProperty]
        public user creator_user_id
        {
            get => IsManaged ? GetObjectValue<user>(nameof(creator_user_id)) : _creator_user_id;
            set { if (!IsManaged) { _creator_user_id = value; RaisePropertyChanged(nameof(creator_user_id)); } else { SetObjectValue<user>(nameof(creator_user_id), value); } }
        }

        private address _creator_address_id;
        [Preserve]
        [WovenProperty]
        public address creator_address_id
        {
            get => IsManaged ? GetObjectValue<address>(nameof(creator_address_id)) : _creator_address_id;
            set { if (!IsManaged) { _creator_address_id = value; RaisePropertyChanged(nameof(creator_address_id)); } else { SetObjectValue<address>(nameof(creator_address_id), value); } }
        }

        // END ITableWithCreatorId

        private DateTimeOffset _app_modified_date;
        [Preserve]
        [WovenProperty]
        public DateTimeOffset app_modified_date
        {
            get => IsManaged ? GetDateTimeOffsetValue(nameof(app_modified_date)) : _app_modified_date;
            set { if (!IsManaged) { _app_modified_date = value; RaisePropertyChanged(nameof(app_modified_date)); } else { SetDateTimeOffsetValue(nameof(app_modified_date), value); } }
        }

        private delete_journal _delete_journal_id;
        [Preserve]
        [WovenProperty]
        public delete_journal delete_journal_id
        {
            get => IsManaged ? GetObjectValue<delete_journal>(nameof(delete_journal_id)) : _delete_journal_id;
            set { if (!IsManaged) { _delete_journal_id = value; RaisePropertyChanged(nameof(delete_journal_id)); } else { SetObjectValue<delete_journal>(nameof(delete_journal_id), value); } }
        }

        /// <summary>
        /// The parameterless constructor that RealmHelper.CreateInstance uses to build instances.
        /// </summary>
        [Preserve]
        public customer()
        {
        }

        private class RealmHelper : IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper()
            {
            }

            /// <summary>
            /// Returns a fresh, unmanaged customer.
            /// </summary>
            public RealmObject CreateInstance() => new customer();

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                // The code relies on obj.Realm already being set, so each setter below takes its
                // managed branch and writes the backing-field value into storage.
                customer obj = (customer)instance;
                // With skipDefaults, values equal to their type default (0, null or false) are not
                // written; for example, _id 0 skips id, while _id 5 writes 5. Without
                // skipDefaults, every scalar is written.
                if (!skipDefaults || obj._id != 0) { obj.id = obj._id; }
                if (!skipDefaults || obj._uid != null) { obj.uid = obj._uid; }
                // A linked object is added to the same realm first, using the caller's update
                // flag, before the reference is set. The reference assignment runs even when the
                // field is null, which stores a null link.
                if (obj._company_id != null) { obj.Realm.Add<company>(obj._company_id, update); }
                obj.company_id = obj._company_id;
                if (obj._address_id != null) { obj.Realm.Add<address>(obj._address_id, update); }
                obj.address_id = obj._address_id;
                if (!skipDefaults || obj._number != null) { obj.number = obj._number; }
                if (!skipDefaults || obj._sccmobil_number != null) { obj.sccmobil_number = obj._sccmobil_number; }
                if (!skipDefaults || obj._is_blocked) { obj.is_blocked = obj._is_blocked; }
                if (obj._counterpart_address_rel_id != null) { obj.Realm.Add<address_rel>(obj._counterpart_address_rel_id, update); }
                obj.counterpart_address_rel_id = obj._counterpart_address_rel_id;
                if (obj._manager_address_id != null) { obj.Realm.Add<address>(obj._manager_address_id, update); }
                obj.manager_address_id = obj._manager_address_id;
                if (!skipDefaults || obj._is_private) { obj.is_private = obj._is_private; }
                if (!skipDefaults || obj._time_flow_signature_required) { obj.time_flow_signature_required = obj._time_flow_signature_required; }
                if (!skipDefaults || obj._customer_state_helper != null) { obj.customer_state_helper = obj._customer_state_helper; }
                if (!skipDefaults || obj._note != null) { obj.note = obj._note; }
                // Dates are copied without a skipDefaults check, so a default DateTimeOffset is
                // written as it stands.
                obj.create_date = obj._create_date;
                if (obj._creator_user_id != null) { obj.Realm.Add<user>(obj._creator_user_id, update); }
                obj.creator_user_id = obj._creator_user_id;
                if (obj._creator_address_id != null) { obj.Realm.Add<address>(obj._creator_address_id, update); }
                obj.creator_address_id = obj._creator_address_id;
                obj.app_modified_date = obj._app_modified_date;
                if (obj._delete_journal_id != null) { obj.Realm.Add<delete_journal>(obj._delete_journal_id, update); }
                obj.delete_journal_id = obj._delete_journal_id;
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                value = null;
                return false;
            }
        }
    }
}
