/*
 * Defines a Realm-stored record that links an article_ident to a stock and a stock_pos, and may
 * link to another record of its own type; it also holds text fields, two dates, an address and a
 * delete_journal. While the object is unmanaged, each property reads and writes its private
 * backing field. Once IsManaged is true, it uses the stored column named by the string literal
 * instead. The nested RealmHelper creates blank instances and, once the object is managed, copies
 * the backing fields into storage, adding linked objects first.
 */
using Realms;
using DorveRio.BaseObjects.Base;
using System; using System.Collections.Generic; using System.Linq; using System.Text; using Calnotor.TableObjects; using Realms.Weaving;
// ReSharper disable once CheckNamespace
namespace DorveRio.Do
{
    /// <summary>
    /// Preserve with AllMembers keeps trimming from dropping members the persistence layer uses;
    /// Woven names the helper that builds and copies instances.
    /// </summary>
    [Preserve(AllMembers = true)]
    [Woven(typeof(RealmHelper))]
    public class article_ident_rel : RealmObject, IPublicTable
    {
/// <summary>
/// Marked Ignored, so it is never stored as a column and lives only on the in-memory instance; only
/// this assembly can set it.
/// </summary>
[Ignored] public ITableRepository Repository { get; internal set; }


       /// <summary>
       /// Indexed for lookups but not a primary key: TryGetPrimaryKeyValue below reports none, so
       /// nothing here keeps id values unique.
       /// </summary>
       [Indexed]
        [Preserve]
        [WovenProperty]
        public Int64 id
        { 
        // Each property follows this pattern: unmanaged returns the backing field, managed reads
        // the column named by the literal, which must match the stored property name.
        get { return IsManaged ? (Int64)this.GetRealmIntegerValue<Int64>("id") : _id; }
        // Only the unmanaged branch raises PropertyChanged here; the managed branch just writes to
        // storage.
        set { if (!IsManaged) { _id = value; RaisePropertyChanged("id"); } else { this.SetRealmIntegerValue<Int64>("id", value); } }
}
Int64 _id;
        [Preserve]
        [WovenProperty]
        public article_ident article_ident_id
        { 
        get { return IsManaged ? this.GetObjectValue<article_ident>("article_ident_id") : _article_ident_id; }
        set { if (!IsManaged) { _article_ident_id = value; RaisePropertyChanged("article_ident_id"); } else { this.SetObjectValue<article_ident>("article_ident_id", value); } }
}
article_ident _article_ident_id;
        [Preserve]
        [WovenProperty]
        public virtual stock stock_id
        { 
        get { return IsManaged ? this.GetObjectValue<stock>("stock_id") : _stock_id; }
        set { if (!IsManaged) { _stock_id = value; RaisePropertyChanged("stock_id"); } else { this.SetObjectValue<stock>("stock_id", value); } }
}
stock _stock_id;
        [Preserve]
        [WovenProperty]
        public article_ident_rel source_article_ident_rel
        { 
        // Links to another article_ident_rel, so records of this type can form a chain;
        // CopyToRealm adds that linked record before storing the link.
        get { return IsManaged ? this.GetObjectValue<article_ident_rel>("source_article_ident_rel") : _source_article_ident_rel; }
        set { if (!IsManaged) { _source_article_ident_rel = value; RaisePropertyChanged("source_article_ident_rel"); } else { this.SetObjectValue<article_ident_rel>("source_article_ident_rel", value); } }
}
article_ident_rel _source_article_ident_rel;
        [Preserve]
        [WovenProperty]
        public stock_pos ref_id
        { 
        get { return IsManaged ? this.GetObjectValue<stock_pos>("ref_id") : _ref_id; }
        set { if (!IsManaged) { _ref_id = value; RaisePropertyChanged("ref_id"); } else { this.SetObjectValue<stock_pos>("ref_id", value); } }
}
stock_pos _ref_id;
        [Preserve]
        [WovenProperty]
        public String ref_table
        { 
        get { return IsManaged ? this.GetStringValue("ref_table") : _ref_table; }
        set { if (!IsManaged) { _ref_table = value; RaisePropertyChanged("ref_table"); } else { this.SetStringValue("ref_table", value); } }
}
String _ref_table;

        [Preserve]
        [WovenProperty]
        public String ref_db
        { 
        get { return IsManaged ? this.GetStringValue("ref_db") : _ref_db; }
        set { if (!IsManaged) { _ref_db = value; RaisePropertyChanged("ref_db"); } else { this.SetStringValue("ref_db", value); } }
}
String _ref_db;

        [Preserve]
        [WovenProperty]
        public String remark
        { 
        get { return IsManaged ? this.GetStringValue("remark") : _remark; }
        set { if (!IsManaged) { _remark = value; RaisePropertyChanged("remark"); } else { this.SetStringValue("remark", value); } }
}
String _remark;
        [Preserve]
        [WovenProperty]
        public DateTimeOffset? discharge_date
        { 
        // Nullable, so an unset discharge date reads back as null rather than a default date.
        get { return IsManaged ? this.GetNullableDateTimeOffsetValue("discharge_date") : _discharge_date; }
        set { if (!IsManaged) { _discharge_date = value; RaisePropertyChanged("discharge_date"); } else { this.SetNullableDateTimeOffsetValue("discharge_date", value); } }
}
DateTimeOffset? _discharge_date;
        [Preserve]
        [WovenProperty]
        public DateTimeOffset create_date
        { 
        // Not nullable: if never assigned, CopyToRealm stores default(DateTimeOffset).
        get { return IsManaged ? this.GetDateTimeOffsetValue("create_date") : _create_date; }
        set { if (!IsManaged) { _create_date = value; RaisePropertyChanged("create_date"); } else { this.SetDateTimeOffsetValue("create_date", value); } }
}
DateTimeOffset _create_date;
        [Preserve]
        [WovenProperty]
        public address creator_address_id
        { 
        get { return IsManaged ? this.GetObjectValue<address>("creator_address_id") : _creator_address_id; }
        set { if (!IsManaged) { _creator_address_id = value; RaisePropertyChanged("creator_address_id"); } else { this.SetObjectValue<address>("creator_address_id", value); } }
}
address _creator_address_id;
        [Preserve]
        [WovenProperty]
        public delete_journal delete_journal_id
        { 
        get { return IsManaged ? this.GetObjectValue<delete_journal>("delete_journal_id") : _delete_journal_id; }
        set { if (!IsManaged) { _delete_journal_id = value; RaisePropertyChanged("delete_journal_id"); } else { this.SetObjectValue<delete_journal>("delete_journal_id", value); } }
}
delete_journal _delete_journal_id;

        /// <summary>
        /// RealmHelper.CreateInstance uses this parameterless constructor to build blank instances.
        /// </summary>
        [Preserve]
        public article_ident_rel()
        {
        }

        /// <summary>
        /// Helper named in the Woven attribute; supplies the factory, the copy routine and the
        /// primary key lookup for this class.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            public RealmObject CreateInstance()
            {
                return new article_ident_rel();
            }

            /// <summary>
            /// Expects the object to be managed already. Each setter call below therefore takes the
            /// managed branch and writes the backing field, which still holds the unmanaged value,
            /// into storage.
            /// </summary>
            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                var item = (article_ident_rel)instance;
                // With skipDefaults true and _id equal to 0 the write is skipped and the column
                // keeps its default; with skipDefaults false, 0 is written explicitly.
                if (!skipDefaults || item._id != 0L) { item.id = item._id; }
                // A non-null linked object is added to the same Realm first, with update passed
                // along, so the link set next refers to a stored object; a null link is assigned
                // as null.
                if (item._article_ident_id != null) { item.Realm.Add<article_ident>(item._article_ident_id, update); }
                item.article_ident_id = item._article_ident_id;
                if (item._stock_id != null) { item.Realm.Add<stock>(item._stock_id, update); }
                item.stock_id = item._stock_id;
                if (item._source_article_ident_rel != null) { item.Realm.Add<article_ident_rel>(item._source_article_ident_rel, update); }
                item.source_article_ident_rel = item._source_article_ident_rel;
                if (item._ref_id != null) { item.Realm.Add<stock_pos>(item._ref_id, update); }
                item.ref_id = item._ref_id;
                if (!skipDefaults || item._ref_table != null) { item.ref_table = item._ref_table; }
                if (!skipDefaults || item._ref_db != null) { item.ref_db = item._ref_db; }
                if (!skipDefaults || item._remark != null) { item.remark = item._remark; }
                // Dates and links ignore skipDefaults and are always written.
                item.discharge_date = item._discharge_date;
                item.create_date = item._create_date;
                if (item._creator_address_id != null) { item.Realm.Add<address>(item._creator_address_id, update); }
                item.creator_address_id = item._creator_address_id;
                if (item._delete_journal_id != null) { item.Realm.Add<delete_journal>(item._delete_journal_id, update); }
                item.delete_journal_id = item._delete_journal_id;
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                // Reports no primary key, so an add of this type has no key to match an existing
                // record by.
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
