/*
 * Defines an employee record stored through Realm. Every persisted property reads and writes its
 * private backing field while the object is unmanaged, and the Realm storage once IsManaged is
 * true. The nested RealmHelper, tied to the class by the Woven attribute, creates blank instances.
 * When the object is attached, its CopyToRealm pushes the backing-field values into storage,
 * adding any linked company, address, file_ref or delete_journal objects before the link is set.
 * The helper reports no primary key, so id is only an indexed column.
 */
using System;
using Realms;
using Realms.Weaving;

namespace DorveRio.Do
{
    [Woven(typeof(RealmHelper))]
    [Preserve(AllMembers = true)]
    public class employee : RealmObject, DorveRio.BaseObjects.Base.ICompanyTable, DorveRio.BaseObjects.Base.ITableWithID, Calnotor.TableObjects.ITableObject
    {
        /// <summary>
        /// These fields hold the values only while the object is unmanaged. Once IsManaged is true
        /// the getters read Realm storage and the setters no longer touch them.
        /// </summary>
        private long _id;
        private company _companyId;
        private address _addressId;
        private string _number;
        private System.DateTimeOffset? _joinDate;
        private System.DateTimeOffset? _leaveDate;
        private byte[] _image;
        private file_ref _imageFileRefId;
        private bool _isArchived;
        private System.DateTimeOffset _createDate;
        private address _creatorAddressId;
        private delete_journal _deleteJournalId;

        /// <summary>
        /// Ignored keeps this reference out of the stored schema, so it lives only on this
        /// in-memory instance and is never copied by CopyToRealm.
        /// </summary>
        [Ignored]
        public Calnotor.TableObjects.ITableRepository Repository { get; internal set; }

        /// <summary>
        /// The index speeds lookups on id, but nothing in this class makes id unique, since
        /// TryGetPrimaryKeyValue declares no primary key.
        /// </summary>
        [Indexed]
        [Preserve]
        [WovenProperty]
        public long id
        {
            get
            {
                // The same branch on IsManaged appears in every persisted property, so a value set
                // before attaching is only visible in storage after CopyToRealm writes it across.
                if (IsManaged)
                    return(long)GetRealmIntegerValue<long>("id");
                else
                    return this._id;
            }
            set
            {
                // Only the unmanaged branch raises PropertyChanged here. The managed branch just
                // writes through the Realm accessor and raises nothing in this method.
                if (!IsManaged)
                {
                    this._id = value;
                    RaisePropertyChanged("id");
                }
                else
                {
                    SetRealmIntegerValue<long>("id", value);
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public Do.company company_id
        {
            // Links to other records are held as object references. When managed, the getter
            // returns the linked object fetched from Realm rather than the one stored in
            // _companyId.
            get
            {
                if (IsManaged)
                    return base.GetObjectValue<Do.company>("company_id");
                else
                    return this._companyId;
            }
            set
            {
                if (!IsManaged)
                {
                    this._companyId = value;
                    RaisePropertyChanged("company_id");
                }
                else
                {
                    base.SetObjectValue<Do.company>("company_id", value);
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public Do.address address_id
        {
            get
            {
                if (IsManaged)
                    return base.GetObjectValue<Do.address>("address_id");
                else
                    return this._addressId;
            }
            set
            {
                if (!IsManaged)
                {
                    this._addressId = value;
                    RaisePropertyChanged("address_id");
                }
                else
                {
                    base.SetObjectValue<Do.address>("address_id", value);
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public string number
        {
            get
            {
                // A null number is a valid value in both branches; CopyToRealm only skips writing
                // it when skipDefaults is set.
                if (IsManaged)
                    return base.GetStringValue("number");
                else
                    return this._number;
            }
            set
            {
                if (!IsManaged)
                {
                    this._number = value;
                    RaisePropertyChanged("number");
                }
                else
                {
                    base.SetStringValue("number", value);
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public System.DateTimeOffset? join_date
        {
            // Nullable dates round-trip null, so an employee with no join or leave date stores no
            // value rather than a default date.
            get
            {
                if (IsManaged)
                    return base.GetNullableDateTimeOffsetValue("join_date");
                else
                    return this._joinDate;
            }
            set
            {
                if (!IsManaged)
                {
                    this._joinDate = value;
                    RaisePropertyChanged("join_date");
                }
                else
                {
                    base.SetNullableDateTimeOffsetValue("join_date", value);
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public System.DateTimeOffset? leave_date
        {
            get
            {
                if (IsManaged)
                    return base.GetNullableDateTimeOffsetValue("leave_date");
                else
                    return this._leaveDate;
            }
            set
            {
                if (!IsManaged)
                {
                    this._leaveDate = value;
                    RaisePropertyChanged("leave_date");
                }
                else
                {
                    base.SetNullableDateTimeOffsetValue("leave_date", value);
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public byte[] image
        {
            get
            {
                // Unmanaged, this returns the same array held in _image, so changing its bytes
                // changes the field without raising PropertyChanged.
                if (IsManaged)
                    return base.GetByteArrayValue("image");
                else
                    return this._image;
            }
            set
            {
                if (!IsManaged)
                {
                    this._image = value;
                    RaisePropertyChanged("image");
                }
                else
                {
                    base.SetByteArrayValue("image", value);
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public Do.file_ref image_file_ref_id
        {
            get
            {
                if (IsManaged)
                    return base.GetObjectValue<Do.file_ref>("image_file_ref_id");
                else
                    return this._imageFileRefId;
            }
            set
            {
                if (!IsManaged)
                {
                    this._imageFileRefId = value;
                    RaisePropertyChanged("image_file_ref_id");
                }
                else
                {
                    base.SetObjectValue<Do.file_ref>("image_file_ref_id", value);
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public bool is_archived
        {
            get
            {
                // False is both the default and a real value. CopyToRealm cannot tell them apart
                // and skips writing false when skipDefaults is set.
                if (IsManaged)
                    return base.GetBooleanValue("is_archived");
                else
                    return this._isArchived;
            }
            set
            {
                if (!IsManaged)
                {
                    this._isArchived = value;
                    RaisePropertyChanged("is_archived");
                }
                else
                {
                    base.SetBooleanValue("is_archived", value);
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public System.DateTimeOffset create_date
        {
            // This property is not nullable, so an employee never given a date holds
            // default(DateTimeOffset), and CopyToRealm writes that value.
            get
            {
                if (IsManaged)
                    return base.GetDateTimeOffsetValue("create_date");
                else
                    return this._createDate;
            }
            set
            {
                if (!IsManaged)
                {
                    this._createDate = value;
                    RaisePropertyChanged("create_date");
                }
                else
                {
                    base.SetDateTimeOffsetValue("create_date", value);
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public Do.address creator_address_id
        {
            get
            {
                if (IsManaged)
                    return base.GetObjectValue<Do.address>("creator_address_id");
                else
                    return this._creatorAddressId;
            }
            set
            {
                if (!IsManaged)
                {
                    this._creatorAddressId = value;
                    RaisePropertyChanged("creator_address_id");
                }
                else
                {
                    base.SetObjectValue<Do.address>("creator_address_id", value);
                }
            }
        }

        [Preserve]
        [WovenProperty]
        public Do.delete_journal delete_journal_id
        {
            get
            {
                if (IsManaged)
                    return base.GetObjectValue<Do.delete_journal>("delete_journal_id");
                else
                    return this._deleteJournalId;
            }
            set
            {
                if (!IsManaged)
                {
                    this._deleteJournalId = value;
                    RaisePropertyChanged("delete_journal_id");
                }
                else
                {
                    base.SetObjectValue<Do.delete_journal>("delete_journal_id", value);
                }
            }
        }

        /// <summary>
        /// CreateInstance relies on this parameterless constructor to make blank instances.
        /// </summary>
        [Preserve]
        public employee ()
        {
        }

        /// <summary>
        /// Serves as the per-class helper named in the Woven attribute, giving Realm a way to
        /// create, copy and key employee objects.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            /// <summary>
            /// Returns an unmanaged object whose fields are all defaults.
            /// </summary>
            public RealmObject CreateInstance()
            {
                return new employee();
            }

            /// <summary>
            /// Assumes the instance is already attached: it calls typedInstance.Realm, and the
            /// public setters only reach storage while IsManaged is true. Otherwise each assignment
            /// would just copy a field onto itself.
            /// </summary>
            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                var typedInstance = (employee)instance;
                // With skipDefaults set, a scalar is written only when it differs from its type
                // default. For example, _id 0 is skipped, while _id 42 writes 42; without
                // skipDefaults both are written.
                if(!skipDefaults || typedInstance._id != 0L)
                {
                    typedInstance.id = typedInstance._id;
                }
                // A linked object is added to the same Realm with the caller's update flag before
                // it is assigned, so the link points at a stored object. The assignment on the
                // next line runs even when the field is null, writing an empty link.
                if(typedInstance._companyId != null)
                {
                    typedInstance.Realm.Add<company>(typedInstance._companyId, update);
                }
                typedInstance.company_id = typedInstance._companyId;
                if(typedInstance._addressId != null)
                {
                    typedInstance.Realm.Add<address>(typedInstance._addressId, update);
                }
                typedInstance.address_id = typedInstance._addressId;
                if(!skipDefaults || typedInstance._number != null)
                {
                    typedInstance.number = typedInstance._number;
                }
                // Nullable dates have no skipDefaults check and are always written, null included.
                typedInstance.join_date = typedInstance._joinDate;
                typedInstance.leave_date = typedInstance._leaveDate;
                if(!skipDefaults || typedInstance._image != null)
                {
                    typedInstance.image = typedInstance._image;
                }
                if(typedInstance._imageFileRefId != null)
                {
                    typedInstance.Realm.Add<file_ref>(typedInstance._imageFileRefId, update);
                }
                typedInstance.image_file_ref_id = typedInstance._imageFileRefId;
                // Only true passes this test when skipDefaults is set, since false is the default.
                if(!skipDefaults || typedInstance._isArchived)
                {
                    typedInstance.is_archived = typedInstance._isArchived;
                }
                // create_date is written unconditionally, even when it still holds
                // default(DateTimeOffset).
                typedInstance.create_date = typedInstance._createDate;
                // Both address links go through Realm.Add, so the same address object may be added
                // twice when address_id and creator_address_id refer to it.
                if(typedInstance._creatorAddressId != null)
                {
                    typedInstance.Realm.Add<address>(typedInstance._creatorAddressId, update);
                }
                typedInstance.creator_address_id = typedInstance._creatorAddressId;
                if(typedInstance._deleteJournalId != null)
                {
                    typedInstance.Realm.Add<delete_journal>(typedInstance._deleteJournalId, update);
                }
                typedInstance.delete_journal_id = typedInstance._deleteJournalId;
            }

            /// <summary>
            /// Always sets value to null and returns false, reporting that employee has no primary
            /// key.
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
        }
    }
}
