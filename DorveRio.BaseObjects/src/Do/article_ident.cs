/*
 * Defines the stored shape of an article_ident record in Realm: an id, a link to its article, an
 * ident_number string, a note, a creation date, and links to an address and to a delete_journal
 * entry. Each stored property uses the same managed and unmanaged switch as article_booking_pos:
 * Realm accessors once the object is stored, and a backing field plus a change notification before
 * that. Repository is excluded from storage.
 */
using System;
using DorveRio.BaseObjects.Base;
using Realms;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
    /// <summary>
    /// Keeps all members of this class from being removed by a trimming linker, in the same way as
    /// for article_booking_pos.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class article_ident : RealmObject, IPublicTable, ITableWithID, ITableObject
    {
        #region CalnotorErp
        /// <summary>
        /// Ignored keeps the repository reference out of the stored schema, and only code in the
        /// same assembly can set it.
        /// </summary>
        [Ignored]
        public ITableRepository Repository { get; internal set;  }
        #endregion

        /// <summary>
        /// Of the properties here, only id is indexed; ident_number and note have no index, so
        /// queries on them scan the records.
        /// </summary>
        [Indexed]
        [Preserve]
        public long id
        {
            // The cast unwraps Realm's RealmInteger wrapper into a plain long.
            get => IsManaged ? (long)GetRealmIntegerValue<long>("id") : _id;
            set
            {
                if (IsManaged)
                {
                    SetRealmIntegerValue<long>("id", value);
                }
                else
                {
                    _id = value;
                    RaisePropertyChanged("id");
                }
            }
        }
        private long _id;

        [Preserve]
        public article article_id
        {
            // Links each ident entry to one article object; many ident rows may point at the same
            // article.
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
        public string ident_number
        {
            // Stored as free text with no index and no uniqueness check in this class.
            get => IsManaged ? GetStringValue("ident_number") : _ident_number;
            set
            {
                if (IsManaged)
                {
                    SetStringValue("ident_number", value);
                }
                else
                {
                    _ident_number = value;
                    RaisePropertyChanged("ident_number");
                }
            }
        }
        private string _ident_number;

        [Preserve]
        public string note
        {
            // An optional text field; an unmanaged instance returns null until a caller sets it.
            get => IsManaged ? GetStringValue("note") : _note;
            set
            {
                if (IsManaged)
                {
                    SetStringValue("note", value);
                }
                else
                {
                    _note = value;
                    RaisePropertyChanged("note");
                }
            }
        }
        private string _note;

        #region ScanInput
        [Preserve]
        public DateTimeOffset create_date
        {
            // Not set automatically; an unmanaged instance holds default(DateTimeOffset) until it
            // is assigned.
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

        /// <summary>
        /// creator_address_id is the only member here declared virtual, so a subclass can override
        /// how it is read and written.
        /// </summary>
        [Preserve]
        public virtual address creator_address_id
        {
            get => IsManaged ? GetObjectValue<address>("creator_address_id") : _creator_address_id;
            set
            {
                if (IsManaged)
                {
                    SetObjectValue<address>("creator_address_id", value);
                }
                else
                {
                    _creator_address_id = value;
                    RaisePropertyChanged("creator_address_id");
                }
            }
        }
        private address _creator_address_id;

        [Preserve]
        public delete_journal delete_journal_id
        {
            // Links a delete_journal object. This class does not act on it.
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
        /// The parameterless constructor lets Realm build instances when it reads records, and
        /// Preserve keeps it from being trimmed.
        /// </summary>
        [Preserve]
        public article_ident()
        {
        }
    }
}
