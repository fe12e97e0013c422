/*
 * Defines a Realm-stored unit record with an id, a unit text and an optional delete_journal link.
 * Properties use backing fields while unmanaged and stored columns once managed. The nested helper
 * creates instances and copies the fields into storage.
 */
using Realms;
using DorveRio.BaseObjects.Base;
using System; using System.Collections.Generic; using System.Linq; using System.Text; using Calnotor.TableObjects; using Realms.Weaving;
// ReSharper disable once CheckNamespace
namespace DorveRio.Do
{
    [Preserve(AllMembers = true)]
    [Woven(typeof(RealmHelper))]
    public class article_unit : RealmObject, IPublicTable
    {
/// <summary>
/// Ignored by storage; only this assembly can set it.
/// </summary>
[Ignored] public ITableRepository Repository { get; internal set; }


       /// <summary>
       /// Indexed but not a primary key, since TryGetPrimaryKeyValue reports none.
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
        /// Indexed as well, so lookups by unit text use the index.
        /// </summary>
        [Indexed]
        [Preserve]
        [WovenProperty]
        public String unit_text
        { 
        get { return IsManaged ? this.GetStringValue("unit_text") : _unit_text; }
        set { if (!IsManaged) { _unit_text = value; RaisePropertyChanged("unit_text"); } else { this.SetStringValue("unit_text", value); } }
}
String _unit_text;
        [Preserve]
        [WovenProperty]
        public delete_journal delete_journal_id
        { 
        get { return IsManaged ? this.GetObjectValue<delete_journal>("delete_journal_id") : _delete_journal_id; }
        set { if (!IsManaged) { _delete_journal_id = value; RaisePropertyChanged("delete_journal_id"); } else { this.SetObjectValue<delete_journal>("delete_journal_id", value); } }
}
delete_journal _delete_journal_id;

        [Preserve]
        public article_unit()
        {
        }

        private class RealmHelper : IRealmObjectHelper
        {
            public RealmObject CreateInstance()
            {
                return new article_unit();
            }

            /// <summary>
            /// Writes the backing fields through the setters once the object is managed.
            /// </summary>
            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                var item = (article_unit)instance;
                // With skipDefaults true, an id of 0 and a null unit_text are left unwritten, so
                // the columns keep their defaults.
                if (!skipDefaults || item._id != 0L) { item.id = item._id; }
                if (!skipDefaults || item._unit_text != null) { item.unit_text = item._unit_text; }
                // The delete_journal is added before linking so the link points at a stored
                // object.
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
