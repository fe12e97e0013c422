/*
 * Stores one link between a time_flow_pos and an article_work_tag as a Realm object. The link also
 * holds an optional duration, a free description text, creation and app-modification dates, the
 * creating user, an optional company and a delete_journal link. Every persisted property has two
 * modes chosen by IsManaged. Once the object belongs to a Realm, reads and writes go through the
 * Realm accessors under the column name; before that they use a private backing field and raise a
 * change notification. The nested RealmHelper builds empty instances and, when an unmanaged
 * instance is added, copies those backing fields into storage, adding referenced objects first.
 */
using System;
using Calnotor.TableObjects;
using Realms;
using Realms.Weaving;
using DorveRio.BaseObjects.Base;
namespace DorveRio.Do
{
    /// <summary>
    /// Work_tag zu Einsatzstelle zugeordnet
    /// </summary>
    [Preserve(AllMembers = true)]
    [Woven(typeof(time_flow_pos_work_tag.RealmHelper))]
    public class time_flow_pos_work_tag : RealmObject,ICompanyTable, ITableWithID
    {
        /// <summary>
        /// Tabellen-Repository
        /// </summary>
        [Ignored]
        public ITableRepository Repository { get; internal set; }
        /// <summary>
        /// ID (Primärschlüssel)
        /// </summary>
        [Indexed]
        [Preserve]
        [WovenProperty]
        public long id
        {
            // Reads from the Realm row when managed; a new, unmanaged object answers from _id,
            // which is 0 until it is set.
            get
            {
                if (IsManaged)
                {
                    return GetRealmIntegerValue<long>("id");
                }
                return _id;
            }
            // Only the unmanaged branch calls RaisePropertyChanged; a managed write just stores
            // the value in the id column.
            set
            {
                if (IsManaged)
                {
                    SetRealmIntegerValue<long>("id", value);
                }
                else
                {
                    _id = value;
                    RaisePropertyChanged();
                }
            }
        }
        /// <summary>
        /// Holds id only while the object is unmanaged; CopyToRealm writes it out, except that a
        /// value of 0 is skipped when skipDefaults is true.
        /// </summary>
        private  long _id;


        /// <summary>
        /// Eindeutige ID (Alternativer Schlüssel)
        /// </summary>
        [Indexed]
        [Preserve]
        [WovenProperty]
        public string uid
        {
            // Returns null for an unmanaged object whose uid was never set.
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("uid");
                }
                return _uid;
            }
            set
            {
                if (IsManaged)
                {
                    SetStringValue("uid", value);
                }
                else
                {
                    _uid = value;
                    RaisePropertyChanged();
                }
            }
        }
        /// <summary>
        /// Copied into the Realm by CopyToRealm unless it is null and skipDefaults is true.
        /// </summary>
        private  string _uid;


        /// <summary>
        /// Verweis auf Details, zu welcher Firma dieser Datensatz gehört.
        /// Wird gesetzt wenn, der Mandant mehrfachnorganisationen in seinem System hat, sonst NULL .
        /// </summary>
        [Preserve]
        [WovenProperty]
        public company company_id
        {
            // Yields the linked company object, or null when no company is linked.
            get
            {
                if (IsManaged)
                {
                    return GetObjectValue<company>("company_id");
                }
                return _company_id;
            }
            set
            {
                // During CopyToRealm a non-null company has already been passed to Realm.Add
                // before this setter runs, so the link is written after its target object.
                if (IsManaged)
                {
                    SetObjectValue("company_id", value);
                }
                else
                {
                    _company_id = value;
                    RaisePropertyChanged();
                }
            }
        }
        private  company _company_id;


        /// <summary>
        /// Referenz zur Einsatzstelle
        /// </summary>
        [Preserve]
        [WovenProperty]
        public time_flow_pos time_flow_pos_id
        {
            get
            {
                if (IsManaged)
                {
                    return GetObjectValue<time_flow_pos>("time_flow_pos_id");
                }
                return _time_flow_pos_id;
            }
            set
            {
                if (IsManaged)
                {
                    SetObjectValue("time_flow_pos_id", value);
                }
                else
                {
                    _time_flow_pos_id = value;
                    RaisePropertyChanged();
                }
            }
        }
        /// <summary>
        /// Like the other object links, this field is copied even when null, so an unset reference
        /// is stored as a null link on add.
        /// </summary>
        private  time_flow_pos _time_flow_pos_id;


        /// <summary>
        /// Referenz zur WorkTag-Chip
        /// </summary>
        [Preserve]
        [WovenProperty]
        public article_work_tag article_work_tag_id
        {
            get
            {
                if (IsManaged)
                {
                    return GetObjectValue<article_work_tag>("article_work_tag_id");
                }
                return _article_work_tag_id;
            }
            set
            {
                if (IsManaged)
                {
                    SetObjectValue("article_work_tag_id", value);
                }
                else
                {
                    _article_work_tag_id = value;
                    RaisePropertyChanged();
                }
            }
        }
        private  article_work_tag _article_work_tag_id;


        /// <summary>
        /// Dauer
        /// </summary>
        [Preserve]
        [WovenProperty]
        public int? duration
        {
            get
            {
                if (IsManaged)
                {
                    // The Realm value comes back as a nullable RealmInteger<int> and is unwrapped
                    // to a plain int?, so a stored 45 reads as 45 and an empty column reads as
                    // null.
                    var val = GetNullableRealmIntegerValue<int>("duration");
                    return val.HasValue ? (int?)val.Value : null;
                }
                return _duration;
            }
            set
            {
                if (IsManaged)
                {
                    // The reverse conversion: null is written as null, and 45 is wrapped as
                    // RealmInteger<int> 45 before it is stored.
                    SetNullableRealmIntegerValue("duration", value != null ? (RealmInteger<int>?)value.Value : null);
                }
                else
                {
                    _duration = value;
                    RaisePropertyChanged();
                }
            }
        }
        /// <summary>
        /// null means no duration is recorded; CopyToRealm copies this field unconditionally, so
        /// skipDefaults has no effect on it.
        /// </summary>
        private  int? _duration;


        /// <summary>
        /// Kundenspezifischer Arbeitsbeschreibungstext
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string custom_work_description_text
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("custom_work_description_text");
                }
                return _custom_work_description_text;
            }
            set
            {
                if (IsManaged)
                {
                    SetStringValue("custom_work_description_text", value);
                }
                else
                {
                    _custom_work_description_text = value;
                    RaisePropertyChanged();
                }
            }
        }
        private  string _custom_work_description_text;


        /// <summary>
        /// Datum und Zeit
        /// </summary>
        [Preserve]
        [WovenProperty]
        public System.DateTimeOffset create_date
        {
            // An unmanaged object that never had create_date set returns default(DateTimeOffset)
            // here, and that is the value CopyToRealm writes.
            get
            {
                if (IsManaged)
                {
                    return GetDateTimeOffsetValue("create_date");
                }
                return _create_date;
            }
            set
            {
                if (IsManaged)
                {
                    SetDateTimeOffsetValue("create_date", value);
                }
                else
                {
                    _create_date = value;
                    RaisePropertyChanged();
                }
            }
        }
        private  System.DateTimeOffset _create_date;


        /// <summary>
        /// Verweis auf den Benutzer
        /// </summary>
        [Preserve]
        [WovenProperty]
        public user creator_user_id
        {
            get
            {
                if (IsManaged)
                {
                    return GetObjectValue<user>("creator_user_id");
                }
                return _creator_user_id;
            }
            set
            {
                if (IsManaged)
                {
                    SetObjectValue("creator_user_id", value);
                }
                else
                {
                    _creator_user_id = value;
                    RaisePropertyChanged();
                }
            }
        }
        private  user _creator_user_id;


        /// <summary>
        /// App-Modifizierungsdatum
        /// </summary>
        [Preserve]
        [WovenProperty]
        public System.DateTimeOffset app_modified_date
        {
            get
            {
                if (IsManaged)
                {
                    return GetDateTimeOffsetValue("app_modified_date");
                }
                return _app_modified_date;
            }
            set
            {
                if (IsManaged)
                {
                    SetDateTimeOffsetValue("app_modified_date", value);
                }
                else
                {
                    _app_modified_date = value;
                    RaisePropertyChanged();
                }
            }
        }
        private  System.DateTimeOffset _app_modified_date;


        /// <summary>
        /// Verweis auf den Index des Elements im App-Lösch-Journal
        /// </summary>
        [Preserve]
        [WovenProperty]
        public delete_journal delete_journal_id
        {
            get
            {
                if (IsManaged)
                {
                    return GetObjectValue<delete_journal>("delete_journal_id");
                }
                return _delete_journal_id;
            }
            set
            {
                if (IsManaged)
                {
                    SetObjectValue("delete_journal_id", value);
                }
                else
                {
                    _delete_journal_id = value;
                    RaisePropertyChanged();
                }
            }
        }
        private  delete_journal _delete_journal_id;


        /// <summary>
        /// Parameterless constructor that CreateInstance calls; it sets nothing, so every backing
        /// field starts at its type default.
        /// </summary>
        [Preserve]
        public time_flow_pos_work_tag()
        {
        }

        /// <summary>
        /// Helper that Realm reaches for this type through the Woven attribute: it creates
        /// instances, copies unmanaged data into storage and reports the primary key.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper()
            {
            }

            public RealmObject CreateInstance()
            {
                return new time_flow_pos_work_tag();
            }

            /// <summary>
            /// The assignments below only reach storage if the instance is already managed when
            /// this runs, since an unmanaged setter would just write the backing field back to
            /// itself.
            /// </summary>
            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                var item = (time_flow_pos_work_tag)instance;
                // With skipDefaults true, scalar fields still at their default are left out: _id 0
                // or _uid null writes nothing, while _id 12 writes 12. With skipDefaults false,
                // every field is written.
                if (!skipDefaults || item._id != 0L)
                {
                    item.id = item._id;
                }
                if (!skipDefaults || item._uid != null)
                {
                    item.uid = item._uid;
                }
                // Each non-null referenced object is added with the same update flag before the
                // link is assigned; the assignment itself runs even when the field is null.
                if (item._company_id != null)
                {
                    item.Realm.Add(item._company_id, update);
                }
                item.company_id = item._company_id;
                if (item._time_flow_pos_id != null)
                {
                    item.Realm.Add(item._time_flow_pos_id, update);
                }
                item.time_flow_pos_id = item._time_flow_pos_id;
                if (item._article_work_tag_id != null)
                {
                    item.Realm.Add(item._article_work_tag_id, update);
                }
                item.article_work_tag_id = item._article_work_tag_id;
                // duration, create_date and app_modified_date are written whatever skipDefaults
                // says, so a null duration or a default date is stored as it is.
                item.duration = item._duration;
                if (!skipDefaults || item._custom_work_description_text != null)
                {
                    item.custom_work_description_text = item._custom_work_description_text;
                }
                item.create_date = item._create_date;
                if (item._creator_user_id != null)
                {
                    item.Realm.Add(item._creator_user_id, update);
                }
                item.creator_user_id = item._creator_user_id;
                item.app_modified_date = item._app_modified_date;
                if (item._delete_journal_id != null)
                {
                    item.Realm.Add(item._delete_journal_id, update);
                }
                item.delete_journal_id = item._delete_journal_id;
            }

            /// <summary>
            /// Reports no primary key for every instance: value is set to null and false is
            /// returned, whatever id holds.
            /// </summary>
            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                value = null;
                return false;
            }
        }
    }
}
