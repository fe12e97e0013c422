/*
 * Defines a Realm-stored work tag with an id, a number, a name, a sale price and an optional
 * delete_journal link. Each property uses its backing field while unmanaged and its stored column
 * once managed. The nested RealmHelper creates instances and copies the fields into storage after
 * the object becomes managed.
 */
using DorveRio.BaseObjects.Base;
using System;
using Realms;
using Calnotor.TableObjects; using Realms.Weaving;
// ReSharper disable once CheckNamespace
namespace DorveRio.Do
{
	[Preserve(AllMembers = true)]
    [Woven(typeof(RealmHelper))]
	public class article_work_tag : RealmObject, IPublicTable
	{
/// <summary>
/// Ignored by storage and settable only inside this assembly.
/// </summary>
[Ignored] public ITableRepository Repository { get; internal set; }


       /// <summary>
       /// Indexed, not a primary key; TryGetPrimaryKeyValue reports none.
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
        [Indexed]
        [Preserve]
        [WovenProperty]
        public String number
        { 
        get { return IsManaged ? this.GetStringValue("number") : _number; }
        set { if (!IsManaged) { _number = value; RaisePropertyChanged("number"); } else { this.SetStringValue("number", value); } }
}
/// <summary>
/// Starts as an empty string rather than null. So even with skipDefaults true, CopyToRealm writes
/// number unless it was explicitly set to null.
/// </summary>
String _number = string.Empty;
        /// <summary>
        /// name, number and id are all indexed for lookups.
        /// </summary>
        [Indexed]
        [Preserve]
        [WovenProperty]
        public String name
        { 
        get { return IsManaged ? this.GetStringValue("name") : _name; }
        set { if (!IsManaged) { _name = value; RaisePropertyChanged("name"); } else { this.SetStringValue("name", value); } }
}
String _name;
        [Preserve]
        [WovenProperty]
        public double sale_price
        { 
        get { return IsManaged ? this.GetDoubleValue("sale_price") : _sale_price; }
        set { if (!IsManaged) { _sale_price = value; RaisePropertyChanged("sale_price"); } else { this.SetDoubleValue("sale_price", value); } }
}
double _sale_price;
        [Preserve]
        [WovenProperty]
        public delete_journal delete_journal_id
        { 
        get { return IsManaged ? this.GetObjectValue<delete_journal>("delete_journal_id") : _delete_journal_id; }
        set { if (!IsManaged) { _delete_journal_id = value; RaisePropertyChanged("delete_journal_id"); } else { this.SetObjectValue<delete_journal>("delete_journal_id", value); } }
}
delete_journal _delete_journal_id;

        [Preserve]
        public article_work_tag()
        {
        }

        private class RealmHelper : IRealmObjectHelper
        {
            public RealmObject CreateInstance()
            {
                return new article_work_tag();
            }

            /// <summary>
            /// The object must already be managed so these setters write to storage rather than
            /// back to the fields.
            /// </summary>
            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                var item = (article_work_tag)instance;
                if (!skipDefaults || item._id != 0L) { item.id = item._id; }
                if (!skipDefaults || item._number != null) { item.number = item._number; }
                if (!skipDefaults || item._name != null) { item.name = item._name; }
                // A sale price of exactly 0.0 counts as the default: with skipDefaults true it is
                // skipped, while 12.5 would be written.
                if (!skipDefaults || item._sale_price != 0d) { item.sale_price = item._sale_price; }
                // The linked delete_journal is added to the same Realm first, with update passed
                // along, before the link is set.
                if (item._delete_journal_id != null) { item.Realm.Add<delete_journal>(item._delete_journal_id, update); }
                item.delete_journal_id = item._delete_journal_id;
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                // Reports no primary key for this type.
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
