/*
 * Defines how an article_booking_pos record is stored in a Realm database. Each stored property
 * reads and writes through Realm's typed accessors while the object is managed, and through a
 * private backing field plus a change notification while it is not. Scalar values such as ids,
 * text, quantity, image bytes, flags and dates sit beside links to company, article_booking,
 * stock_pos, c_incident, article, user and delete_journal objects. An instance made with the empty
 * constructor keeps its values in the backing fields until it is added to a realm; from then on
 * reads and writes go to the stored record, and writes need an open write transaction.
 */
using System;
using DorveRio.BaseObjects.Base;
using Realms;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
    /// <summary>
    /// Preserve with AllMembers set applies the attribute to every member, so a trimming linker
    /// keeps the accessors and the constructor even though app code may never call them directly.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class article_booking_pos : RealmObject, ICompanyTable, ITableWithID, ITableObject, ITableWithNew, IEditableTable
    {
        #region CalnotorErp
        /// <summary>
        /// Ignored stops Realm from persisting this property, so it is never stored or synced. The
        /// internal setter means only code in the same assembly can attach a repository.
        /// </summary>
        [Ignored]
        public ITableRepository Repository { get; internal set; }
        #endregion

        /// <summary>
        /// Indexed makes Realm keep an index on id, which speeds up equality queries on it at the
        /// cost of slightly slower writes.
        /// </summary>
        [Indexed]
        [Preserve]
        public long id
        {
            // GetRealmIntegerValue returns a RealmInteger wrapper, and the explicit cast unwraps
            // it to a plain long so callers never see the wrapper type.
            get => IsManaged ? (long)GetRealmIntegerValue<long>("id") : _id;
            set
            {
                // In the managed branch the setter raises no event itself; it only writes the
                // value into the stored record through Realm.
                if (IsManaged)
                {
                    SetRealmIntegerValue<long>("id", value);
                }
                else
                {
                    _id = value;
                    // RaisePropertyChanged runs only for unmanaged objects, so data binding on a
                    // detached instance still sees each change.
                    RaisePropertyChanged("id");
                }
            }
        }
        /// <summary>
        /// Holds id only while the object is unmanaged. Once the object is managed, the getter
        /// ignores this field.
        /// </summary>
        private long _id;

        [Indexed]
        [Preserve]
        public string uid
        {
            // uid is also indexed. An unmanaged instance returns null here until it is assigned.
            get => IsManaged ? GetStringValue("uid") : _uid;
            set
            {
                if (IsManaged)
                {
                    SetStringValue("uid", value);
                }
                else
                {
                    _uid = value;
                    RaisePropertyChanged("uid");
                }
            }
        }
        private string _uid;

        [Preserve]
        public company company_id
        {
            // A link to another Realm object rather than a key value: the managed getter returns
            // the linked company object, or null if no link is set.
            get => IsManaged ? GetObjectValue<company>("company_id") : _company_id;
            set
            {
                if (IsManaged)
                {
                    SetObjectValue<company>("company_id", value);
                }
                else
                {
                    _company_id = value;
                    RaisePropertyChanged("company_id");
                }
            }
        }
        private company _company_id;

        [Preserve]
        public article_booking article_booking_id
        {
            // Links this line to its article_booking header object in the same way company_id
            // links to its company.
            get => IsManaged ? GetObjectValue<article_booking>("article_booking_id") : _article_booking_id;
            set
            {
                if (IsManaged)
                {
                    SetObjectValue<article_booking>("article_booking_id", value);
                }
                else
                {
                    _article_booking_id = value;
                    RaisePropertyChanged("article_booking_id");
                }
            }
        }
        private article_booking _article_booking_id;

        [Preserve]
        public string src_pos_ref_db
        {
            // src_pos_ref_db and src_pos_ref_table are free text. Nothing here checks them against
            // src_pos_ref_id.
            get => IsManaged ? GetStringValue("src_pos_ref_db") : _src_pos_ref_db;
            set
            {
                if (IsManaged)
                {
                    SetStringValue("src_pos_ref_db", value);
                }
                else
                {
                    _src_pos_ref_db = value;
                    RaisePropertyChanged("src_pos_ref_db");
                }
            }
        }
        private string _src_pos_ref_db;

        [Preserve]
        public string src_pos_ref_table
        {
            // Stored as a plain string beside src_pos_ref_db; neither value changes what object
            // src_pos_ref_id may point at.
            get => IsManaged ? GetStringValue("src_pos_ref_table") : _src_pos_ref_table;
            set
            {
                if (IsManaged)
                {
                    SetStringValue("src_pos_ref_table", value);
                }
                else
                {
                    _src_pos_ref_table = value;
                    RaisePropertyChanged("src_pos_ref_table");
                }
            }
        }
        private string _src_pos_ref_table;

        [Preserve]
        public stock_pos src_pos_ref_id
        {
            // The source reference is a typed link, so it can only point at a stock_pos object,
            // whatever the db and table strings say.
            get => IsManaged ? GetObjectValue<stock_pos>("src_pos_ref_id") : _src_pos_ref_id;
            set
            {
                if (IsManaged)
                {
                    SetObjectValue<stock_pos>("src_pos_ref_id", value);
                }
                else
                {
                    _src_pos_ref_id = value;
                    RaisePropertyChanged("src_pos_ref_id");
                }
            }
        }
        private stock_pos _src_pos_ref_id;

        [Preserve]
        public string dest_ref_db
        {
            // Mirrors src_pos_ref_db on the destination side; it is text only and is not checked
            // against dest_ref_id.
            get => IsManaged ? GetStringValue("dest_ref_db") : _dest_ref_db;
            set
            {
                if (IsManaged)
                {
                    SetStringValue("dest_ref_db", value);
                }
                else
                {
                    _dest_ref_db = value;
                    RaisePropertyChanged("dest_ref_db");
                }
            }
        }
        private string _dest_ref_db;

        [Preserve]
        public string dest_ref_table
        {
            get => IsManaged ? GetStringValue("dest_ref_table") : _dest_ref_table;
            set
            {
                if (IsManaged)
                {
                    SetStringValue("dest_ref_table", value);
                }
                else
                {
                    _dest_ref_table = value;
                    RaisePropertyChanged("dest_ref_table");
                }
            }
        }
        private string _dest_ref_table;

        [Preserve]
        public c_incident dest_ref_id
        {
            // The destination reference is typed to c_incident, so only c_incident objects can be
            // linked here.
            get => IsManaged ? GetObjectValue<c_incident>("dest_ref_id") : _dest_ref_id;
            set
            {
                if (IsManaged)
                {
                    SetObjectValue<c_incident>("dest_ref_id", value);
                }
                else
                {
                    _dest_ref_id = value;
                    RaisePropertyChanged("dest_ref_id");
                }
            }
        }
        private c_incident _dest_ref_id;

        [Preserve]
        public article article_id
        {
            // Links the booked article. Unlike a raw id, assigning it requires an article object.
            get => IsManaged ? GetObjectValue<article>("article_id") : _article_id;
            set
            {
                if (IsManaged)
                {
                    SetObjectValue<article>("article_id", value);
                }
                else
                {
                    _article_id = value;
                    RaisePropertyChanged("article_id");
                }
            }
        }
        private article _article_id;

        [Preserve]
        public double quantity
        {
            // quantity is a double, so it can hold fractions. An unmanaged instance reads 0 until
            // it is set.
            get => IsManaged ? GetDoubleValue("quantity") : _quantity;
            set
            {
                if (IsManaged)
                {
                    SetDoubleValue("quantity", value);
                }
                else
                {
                    _quantity = value;
                    RaisePropertyChanged("quantity");
                }
            }
        }
        private double _quantity;

        [Preserve]
        public byte[] image_data
        {
            // Stores the raw image bytes inline on the record. In the unmanaged branch the field
            // keeps whatever array reference the caller passes in.
            get => IsManaged ? GetByteArrayValue("image_data") : _image_data;
            set
            {
                if (IsManaged)
                {
                    SetByteArrayValue("image_data", value);
                }
                else
                {
                    _image_data = value;
                    RaisePropertyChanged("image_data");
                }
            }
        }
        private byte[] _image_data;

        [Preserve]
        public bool is_scanned
        {
            // Defaults to false on an unmanaged instance, so a new line counts as not scanned
            // until it is set.
            get => IsManaged ? GetBooleanValue("is_scanned") : _is_scanned;
            set
            {
                if (IsManaged)
                {
                    SetBooleanValue("is_scanned", value);
                }
                else
                {
                    _is_scanned = value;
                    RaisePropertyChanged("is_scanned");
                }
            }
        }
        private bool _is_scanned;

        #region ScanInput
        /// <summary>
        /// Count of remaining quantity not yet removed from stock 
        /// </summary>
        public double remaining_quantity { get; }

        /// <summary>
        /// Comma separated list of ident number ids
        /// </summary>
        [Preserve]
        public string article_ident_numbers
        {
            // The property stores the whole comma-separated list as one string; nothing here
            // splits, trims or validates the entries.
            get => IsManaged ? GetStringValue("article_ident_numbers") : _article_ident_numbers;
            set
            {
                if (IsManaged)
                {
                    SetStringValue("article_ident_numbers", value);
                }
                else
                {
                    _article_ident_numbers = value;
                    RaisePropertyChanged("article_ident_numbers");
                }
            }
        }
        private string _article_ident_numbers;

        [Preserve]
        public DateTimeOffset create_date
        {
            // Nothing in this class fills create_date. An unmanaged instance holds
            // default(DateTimeOffset) until a caller assigns a value.
            get => IsManaged ? GetDateTimeOffsetValue("create_date") : _create_date;
            set
            {
                if (IsManaged)
                {
                    SetDateTimeOffsetValue("create_date", value);
                }
                else
                {
                    _create_date = value;
                    RaisePropertyChanged("create_date");
                }
            }
        }
        private DateTimeOffset _create_date;

        [Preserve]
        public user creator_user_id
        {
            // Links the user object that created the line; it stays null unless a caller sets it.
            get => IsManaged ? GetObjectValue<user>("creator_user_id") : _creator_user_id;
            set
            {
                if (IsManaged)
                {
                    SetObjectValue<user>("creator_user_id", value);
                }
                else
                {
                    _creator_user_id = value;
                    RaisePropertyChanged("creator_user_id");
                }
            }
        }
        private user _creator_user_id;

        [Preserve]
        public DateTimeOffset app_modified_date
        {
            // Setting other properties does not update app_modified_date; callers must set it
            // themselves.
            get => IsManaged ? GetDateTimeOffsetValue("app_modified_date") : _app_modified_date;
            set
            {
                if (IsManaged)
                {
                    SetDateTimeOffsetValue("app_modified_date", value);
                }
                else
                {
                    _app_modified_date = value;
                    RaisePropertyChanged("app_modified_date");
                }
            }
        }
        private DateTimeOffset _app_modified_date;

        [Preserve]
        public delete_journal delete_journal_id
        {
            // Links to a delete_journal object. Whether a record counts as deleted depends on
            // callers that read this link.
            get => IsManaged ? GetObjectValue<delete_journal>("delete_journal_id") : _delete_journal_id;
            set
            {
                if (IsManaged)
                {
                    SetObjectValue<delete_journal>("delete_journal_id", value);
                }
                else
                {
                    _delete_journal_id = value;
                    RaisePropertyChanged("delete_journal_id");
                }
            }
        }
        private delete_journal _delete_journal_id;
        #endregion

        /// <summary>
        /// Realm needs a public parameterless constructor to build objects it reads back, and
        /// Preserve keeps this empty one from being trimmed.
        /// </summary>
        [Preserve]
        public article_booking_pos()
        {
        }
    }
}
