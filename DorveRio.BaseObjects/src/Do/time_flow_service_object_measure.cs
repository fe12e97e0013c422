/*
 * Stores one measurement as a Realm object. It links to a time_flow, an optional
 * service_object_maintenance and an optional service_object_device, and holds a sort position. It
 * also keeps name, measured value, unit and note as text, creation and app-modification dates, the
 * creating user and address, and a delete_journal link. Each persisted property checks IsManaged:
 * managed objects read and write the Realm row by column name, while unmanaged ones use a private
 * backing field and raise a change notification on write. The nested RealmHelper creates empty
 * instances and, when an unmanaged instance is added, copies the backing fields into the row,
 * adding linked objects to the Realm before linking them.
 */
using System;
using Calnotor.TableObjects;
using Realms;
using Realms.Weaving;
using DorveRio.BaseObjects.Base;
namespace DorveRio.Do
{
    /// <summary>
    /// Erfasste Messung an Objekten
    /// </summary>
    [Preserve(AllMembers = true)]
    [Woven(typeof(time_flow_service_object_measure.RealmHelper))]
    public class time_flow_service_object_measure : RealmObject, ITableWithCreatorId, ITableWithID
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
            // While managed, id comes from the Realm row; before that it comes from _id, which
            // starts at 0.
            get
            {
                if (IsManaged)
                {
                    return GetRealmIntegerValue<long>("id");
                }
                return _id;
            }
            // A managed write stores straight into the id column with no RaisePropertyChanged call
            // in this setter; only the unmanaged branch raises it.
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
        /// Backing value for id before the object is added; CopyToRealm skips it when it is 0 and
        /// skipDefaults is true.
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
        /// null until it is set; with skipDefaults true, a null uid is not written on add.
        /// </summary>
        private  string _uid;


        /// <summary>
        /// Referenz auf die Einsatzstelle
        /// </summary>
        [Preserve]
        [WovenProperty]
        public time_flow time_flow_id
        {
            // Returns the linked time_flow object, or null when none is linked.
            get
            {
                if (IsManaged)
                {
                    return GetObjectValue<time_flow>("time_flow_id");
                }
                return _time_flow_id;
            }
            set
            {
                if (IsManaged)
                {
                    SetObjectValue("time_flow_id", value);
                }
                else
                {
                    _time_flow_id = value;
                    RaisePropertyChanged();
                }
            }
        }
        private  time_flow _time_flow_id;


        /// <summary>
        /// Referenz auf die Wartung. 
        /// Altfall: Leer = Standard-Wartung
        /// </summary>
        [Preserve]
        [WovenProperty]
        public service_object_maintenance service_object_maintenance_id
        {
            // Returns null both for a managed row without this link and for an unmanaged object
            // that never set it.
            get
            {
                if (IsManaged)
                {
                    return GetObjectValue<service_object_maintenance>("service_object_maintenance_id");
                }
                return _service_object_maintenance_id;
            }
            set
            {
                if (IsManaged)
                {
                    SetObjectValue("service_object_maintenance_id", value);
                }
                else
                {
                    _service_object_maintenance_id = value;
                    RaisePropertyChanged();
                }
            }
        }
        private  service_object_maintenance _service_object_maintenance_id;


        /// <summary>
        /// Referenz zur verwendeten "Messmethode/-art" für diese Messung.
        /// Optional
        /// </summary>
        [Preserve]
        [WovenProperty]
        public service_object_device service_object_device_id
        {
            get
            {
                if (IsManaged)
                {
                    return GetObjectValue<service_object_device>("service_object_device_id");
                }
                return _service_object_device_id;
            }
            set
            {
                if (IsManaged)
                {
                    SetObjectValue("service_object_device_id", value);
                }
                else
                {
                    _service_object_device_id = value;
                    RaisePropertyChanged();
                }
            }
        }
        private  service_object_device _service_object_device_id;


        /// <summary>
        /// Sortier-Reihenfolge der erfassten Messungen im Objektblatt
        /// </summary>
        [Preserve]
        [WovenProperty]
        public short sort_order_nr
        {
            // Stored as a 16-bit short, so the position ranges from -32768 to 32767; the getter
            // reads it back as that type.
            get
            {
                if (IsManaged)
                {
                    return GetRealmIntegerValue<short>("sort_order_nr");
                }
                return _sort_order_nr;
            }
            set
            {
                if (IsManaged)
                {
                    // The generic accessor is called with short, matching the column type the
                    // getter reads.
                    SetRealmIntegerValue<short>("sort_order_nr", value);
                }
                else
                {
                    _sort_order_nr = value;
                    RaisePropertyChanged();
                }
            }
        }
        /// <summary>
        /// With skipDefaults true, a sort position of 0 is left out of the copy, while any other
        /// number is written.
        /// </summary>
        private  short _sort_order_nr;


        /// <summary>
        /// Bezeichnung der Messung.
        /// Wird eigentlich nur verwendet, wenn dieses Prüfbuch kein Physikalisches von der Firma - Prüfmöbel ist, sondern ein virtuelles für den Termin erstelltes Prüfmöbel.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string name
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("name");
                }
                return _name;
            }
            set
            {
                if (IsManaged)
                {
                    SetStringValue("name", value);
                }
                else
                {
                    _name = value;
                    RaisePropertyChanged();
                }
            }
        }
        private  string _name;


        /// <summary>
        /// Gemessener Wert
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string value
        {
            // The measured value is kept as text: a reading such as 12.5 is stored and returned as
            // a string, and its unit lives separately in unit.
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("value");
                }
                return _value;
            }
            set
            {
                if (IsManaged)
                {
                    // Inside this setter, value is the C# setter parameter and the string "value"
                    // is the column name, so the call writes the incoming value into the value
                    // column.
                    SetStringValue("value", value);
                }
                else
                {
                    // Here too value is the setter parameter, assigned to the backing field of the
                    // property that shares its name.
                    _value = value;
                    RaisePropertyChanged();
                }
            }
        }
        private  string _value;


        /// <summary>
        /// Einheit des gemessenen Werts
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string unit
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("unit");
                }
                return _unit;
            }
            set
            {
                if (IsManaged)
                {
                    SetStringValue("unit", value);
                }
                else
                {
                    _unit = value;
                    RaisePropertyChanged();
                }
            }
        }
        /// <summary>
        /// null until it is set; it is skipped on add when it is null and skipDefaults is true.
        /// </summary>
        private  string _unit;


        /// <summary>
        /// Notiz für diesen Messwert
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string note
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("note");
                }
                return _note;
            }
            set
            {
                if (IsManaged)
                {
                    SetStringValue("note", value);
                }
                else
                {
                    _note = value;
                    RaisePropertyChanged();
                }
            }
        }
        private  string _note;


        /// <summary>
        /// Datum und Zeit
        /// </summary>
        [Preserve]
        [WovenProperty]
        public System.DateTimeOffset create_date
        {
            // An unmanaged object that never set create_date returns default(DateTimeOffset),
            // which CopyToRealm then stores.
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
        /// Verweis auf die verantwortliche Firmenadresse
        /// </summary>
        [Preserve]
        [WovenProperty]
        public address creator_address_id
        {
            // Returns the linked address object, or null when none is linked.
            get
            {
                if (IsManaged)
                {
                    return GetObjectValue<address>("creator_address_id");
                }
                return _creator_address_id;
            }
            set
            {
                // During CopyToRealm, a non-null address has already been added to the Realm when
                // this setter runs.
                if (IsManaged)
                {
                    SetObjectValue("creator_address_id", value);
                }
                else
                {
                    _creator_address_id = value;
                    RaisePropertyChanged();
                }
            }
        }
        private  address _creator_address_id;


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
        /// Parameterless constructor used by CreateInstance; every backing field starts at its type
        /// default.
        /// </summary>
        [Preserve]
        public time_flow_service_object_measure()
        {
        }

        /// <summary>
        /// Helper that Realm reaches for this type through the Woven attribute, used to create
        /// instances, copy unmanaged data into storage and report the primary key.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper()
            {
            }

            public RealmObject CreateInstance()
            {
                return new time_flow_service_object_measure();
            }

            /// <summary>
            /// Writes each backing field through its property; this only reaches storage if the
            /// instance is already managed, otherwise each setter would just rewrite its own
            /// backing field.
            /// </summary>
            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                var item = (time_flow_service_object_measure)instance;
                // With skipDefaults true, id is skipped when it is 0 and uid when it is null; for
                // example, _id 7 is still written. With skipDefaults false, both are written
                // whatever they hold.
                if (!skipDefaults || item._id != 0L)
                {
                    item.id = item._id;
                }
                if (!skipDefaults || item._uid != null)
                {
                    item.uid = item._uid;
                }
                // Every non-null linked object is added with the same update flag before its link
                // is set; the link assignment runs even when the field is null, storing a null
                // link.
                if (item._time_flow_id != null)
                {
                    item.Realm.Add(item._time_flow_id, update);
                }
                item.time_flow_id = item._time_flow_id;
                if (item._service_object_maintenance_id != null)
                {
                    item.Realm.Add(item._service_object_maintenance_id, update);
                }
                item.service_object_maintenance_id = item._service_object_maintenance_id;
                if (item._service_object_device_id != null)
                {
                    item.Realm.Add(item._service_object_device_id, update);
                }
                item.service_object_device_id = item._service_object_device_id;
                // sort_order_nr follows the same rule with 0 as its default: with skipDefaults
                // true, 0 is skipped and 3 is written.
                if (!skipDefaults || item._sort_order_nr != 0)
                {
                    item.sort_order_nr = item._sort_order_nr;
                }
                // The four text fields name, value, unit and note are each skipped only when null
                // and skipDefaults is true; an empty string is not null and is still written.
                if (!skipDefaults || item._name != null)
                {
                    item.name = item._name;
                }
                if (!skipDefaults || item._value != null)
                {
                    item.value = item._value;
                }
                if (!skipDefaults || item._unit != null)
                {
                    item.unit = item._unit;
                }
                if (!skipDefaults || item._note != null)
                {
                    item.note = item._note;
                }
                // create_date, like app_modified_date below, is copied unconditionally, so
                // default(DateTimeOffset) is stored if it was never set.
                item.create_date = item._create_date;
                if (item._creator_user_id != null)
                {
                    item.Realm.Add(item._creator_user_id, update);
                }
                item.creator_user_id = item._creator_user_id;
                if (item._creator_address_id != null)
                {
                    item.Realm.Add(item._creator_address_id, update);
                }
                item.creator_address_id = item._creator_address_id;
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
