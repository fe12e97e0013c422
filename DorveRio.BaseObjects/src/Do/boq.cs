/*
 * Defines a Realm-stored record that belongs to a company. It carries an id, a uid, a number, a
 * commissions text, creation and app-modified dates, a creator user and an optional delete_journal
 * link. Unlike the other tables it implements ICompanyTable and IEditableTable. Properties read
 * and write backing fields while unmanaged and stored columns once managed. The nested RealmHelper
 * creates instances and, once the object is managed, copies the fields into storage, adding the
 * linked company, user and delete_journal first.
 */
using Realms;
using DorveRio.BaseObjects.Base;
using System; using System.Collections.Generic; using System.Linq; using System.Text; using Calnotor.TableObjects; using Realms.Weaving;
// ReSharper disable once CheckNamespace
namespace DorveRio.Do
{
    [Preserve(AllMembers = true)]
    [Woven(typeof(RealmHelper))]
    public class boq : RealmObject, ICompanyTable, IEditableTable
    {
/// <summary>
/// Ignored by storage; only this assembly can set it.
/// </summary>
[Ignored] public ITableRepository Repository { get; internal set; }


       /// <summary>
       /// Indexed but not a primary key, as TryGetPrimaryKeyValue reports none.
       /// </summary>
       [Indexed]
        [Preserve]
        [WovenProperty]
        public Int64 id
        { 
        get { return IsManaged ? (Int64)this.GetRealmIntegerValue<Int64>("id") : _id; }
        set { if (!IsManaged) { _id = value; RaisePropertyChanged("id"); } else { this.SetRealmIntegerValue<Int64>("id", value); } }
}
Int64 _id;
        /// <summary>
        /// uid is a plain indexed string; no code here makes it unique.
        /// </summary>
        [Indexed]
        [Preserve]
        [WovenProperty]
        public String uid
        { 
        get { return IsManaged ? this.GetStringValue("uid") : _uid; }
        set { if (!IsManaged) { _uid = value; RaisePropertyChanged("uid"); } else { this.SetStringValue("uid", value); } }
}
String _uid;
        [Preserve]
        [WovenProperty]
        public company company_id
        { 
        get { return IsManaged ? this.GetObjectValue<company>("company_id") : _company_id; }
        set { if (!IsManaged) { _company_id = value; RaisePropertyChanged("company_id"); } else { this.SetObjectValue<company>("company_id", value); } }
}
company _company_id;
        [Indexed]
        [Preserve]
        [WovenProperty]
        public String number
        { 
        get { return IsManaged ? this.GetStringValue("number") : _number; }
        set { if (!IsManaged) { _number = value; RaisePropertyChanged("number"); } else { this.SetStringValue("number", value); } }
}
String _number;
        [Preserve]
        [WovenProperty]
        public String commissions
        { 
        get { return IsManaged ? this.GetStringValue("commissions") : _commissions; }
        set { if (!IsManaged) { _commissions = value; RaisePropertyChanged("commissions"); } else { this.SetStringValue("commissions", value); } }
}
String _commissions;
        [Preserve]
        [WovenProperty]
        public DateTimeOffset create_date
        { 
        get { return IsManaged ? this.GetDateTimeOffsetValue("create_date") : _create_date; }
        set { if (!IsManaged) { _create_date = value; RaisePropertyChanged("create_date"); } else { this.SetDateTimeOffsetValue("create_date", value); } }
}
DateTimeOffset _create_date;
        [Preserve]
        [WovenProperty]
        public user creator_user_id
        { 
        get { return IsManaged ? this.GetObjectValue<user>("creator_user_id") : _creator_user_id; }
        set { if (!IsManaged) { _creator_user_id = value; RaisePropertyChanged("creator_user_id"); } else { this.SetObjectValue<user>("creator_user_id", value); } }
}
user _creator_user_id;
        /// <summary>
        /// Not nullable, so an unset value reads back as default(DateTimeOffset) when unmanaged.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public DateTimeOffset app_modified_date
        { 
        get { return IsManaged ? this.GetDateTimeOffsetValue("app_modified_date") : _app_modified_date; }
        set { if (!IsManaged) { _app_modified_date = value; RaisePropertyChanged("app_modified_date"); } else { this.SetDateTimeOffsetValue("app_modified_date", value); } }
}
DateTimeOffset _app_modified_date;
        [Preserve]
        [WovenProperty]
        public delete_journal delete_journal_id
        { 
        get { return IsManaged ? this.GetObjectValue<delete_journal>("delete_journal_id") : _delete_journal_id; }
        set { if (!IsManaged) { _delete_journal_id = value; RaisePropertyChanged("delete_journal_id"); } else { this.SetObjectValue<delete_journal>("delete_journal_id", value); } }
}
delete_journal _delete_journal_id;

        [Preserve]
        public boq()
        {
        }

        private class RealmHelper : IRealmObjectHelper
        {
            public RealmObject CreateInstance()
            {
                return new boq();
            }

            /// <summary>
            /// Expects the object to be managed already, so every setter below writes the backing
            /// field into storage.
            /// </summary>
            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                var item = (boq)instance;
                // skipDefaults skips an id of 0 and null strings, leaving those columns at their
                // defaults.
                if (!skipDefaults || item._id != 0L) { item.id = item._id; }
                if (!skipDefaults || item._uid != null) { item.uid = item._uid; }
                // The company is added before the link is set so the link targets a stored object;
                // a null company is written as a null link.
                if (item._company_id != null) { item.Realm.Add<company>(item._company_id, update); }
                item.company_id = item._company_id;
                if (!skipDefaults || item._number != null) { item.number = item._number; }
                if (!skipDefaults || item._commissions != null) { item.commissions = item._commissions; }
                // Both dates ignore skipDefaults and are always written, even when never assigned.
                item.create_date = item._create_date;
                // The creator user is added the same way as the company, with the same update
                // flag.
                if (item._creator_user_id != null) { item.Realm.Add<user>(item._creator_user_id, update); }
                item.creator_user_id = item._creator_user_id;
                item.app_modified_date = item._app_modified_date;
                // The delete_journal link follows the same add-then-assign order.
                if (item._delete_journal_id != null) { item.Realm.Add<delete_journal>(item._delete_journal_id, update); }
                item.delete_journal_id = item._delete_journal_id;
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                // No primary key is reported for this type.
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
