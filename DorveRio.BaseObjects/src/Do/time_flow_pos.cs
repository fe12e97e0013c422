/*
 * Defines a Realm-stored time entry that links to a company, employee, time and overtime types, an
 * article, an incident, a parent time_flow, a creator and a delete journal, and holds dates, start
 * and end times in seconds, and flags. Every stored property checks IsManaged: before the object
 * is added to a realm it reads and writes a private backing field and raises PropertyChanged, and
 * afterwards it goes through the Realm accessors. The nested RealmHelper creates instances, and
 * its CopyToRealm moves the backing-field values into the managed accessors when the object is
 * added. Three computed strings format the start, the end and the elapsed time for display.
 */
namespace DorveRio.Do
{
    using System;
    using Realms;
    using DorveRio.BaseObjects.Base;
    using DorveRio.BaseObjects.Translation;
    using Calnotor.TableObjects;

    /// <summary>
    /// Preserve with AllMembers keeps every member from being trimmed away. Woven ties the class to
    /// the nested RealmHelper, which creates instances and copies unmanaged values in.
    /// </summary>
    [Preserve(AllMembers = true)]
    [Woven(typeof(time_flow_pos.RealmHelper))]
    public class time_flow_pos : RealmObject, ICompanyTable, ITableWithID, ITableObject, ITableWithNew, IEditableTable
    {
        /// <summary>
        /// The backing fields hold values only while the object is unmanaged. Once it is in a realm
        /// the properties bypass them, and CopyToRealm reads them to fill the stored row.
        /// </summary>
        private long _id;
        private string _uid;
        private company _company_id;
        private employee _employee_id;
        private time_type _time_type_id;
        private overtime_type _employee_overtime_type_id;
        private bool _with_employee_overtime_type;
        private overtime_type _customer_overtime_type_id;
        private bool _with_customer_overtime_type;
        private time_article _time_article_id;
        private c_incident _c_incident_id;
        private time_flow _time_flow_id;
        private DateTimeOffset _end_date;
        private DateTimeOffset _work_date;
        private int? _work_start_time;
        private int? _work_end_time;
        private bool _is_all_day;
        private int? _duration;
        private bool _with_article_work_tag;
        private bool _use_work_value;
        private string _work_description_text;
        private DateTimeOffset _create_date;
        private user _creator_user_id;
        private DateTimeOffset _app_modified_date;
        private delete_journal _delete_journal_id;

        /// <summary>
        /// Ignored keeps this out of the stored schema, so it lives only on this instance. Only
        /// code inside the assembly can set it.
        /// </summary>
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        /// <summary>
        /// Indexed but not a primary key: TryGetPrimaryKeyValue reports none, so nothing here keeps
        /// id values unique. Managed reads return a RealmInteger&lt;long&gt;, which is cast to
        /// long.
        /// </summary>
        [Indexed, Preserve, WovenProperty]
        public long id { get => IsManaged ? (long)GetRealmIntegerValue<long>(nameof(id)) : _id; set { if (IsManaged) SetRealmIntegerValue(nameof(id), (RealmInteger<long>)value); else { _id = value; RaisePropertyChanged(nameof(id)); } } }

        /// <summary>
        /// Indexed string. When CopyToRealm runs with skipDefaults, a null uid is not assigned.
        /// </summary>
        [Indexed, Preserve, WovenProperty]
        public string uid { get => IsManaged ? GetStringValue(nameof(uid)) : _uid; set { if (IsManaged) SetStringValue(nameof(uid), value); else { _uid = value; RaisePropertyChanged(nameof(uid)); } } }

        /// <summary>
        /// Related-object properties store a link. When the object is added, CopyToRealm first adds
        /// a non-null related object to the same realm with the same update flag, then sets the
        /// link.
        /// </summary>
        [Preserve, WovenProperty]
        public company company_id { get => IsManaged ? GetObjectValue<company>(nameof(company_id)) : _company_id; set { if (IsManaged) SetObjectValue(nameof(company_id), value); else { _company_id = value; RaisePropertyChanged(nameof(company_id)); } } }

        [Preserve, WovenProperty]
        public employee employee_id { get => IsManaged ? GetObjectValue<employee>(nameof(employee_id)) : _employee_id; set { if (IsManaged) SetObjectValue(nameof(employee_id), value); else { _employee_id = value; RaisePropertyChanged(nameof(employee_id)); } } }

        [Preserve, WovenProperty]
        public time_type time_type_id { get => IsManaged ? GetObjectValue<time_type>(nameof(time_type_id)) : _time_type_id; set { if (IsManaged) SetObjectValue(nameof(time_type_id), value); else { _time_type_id = value; RaisePropertyChanged(nameof(time_type_id)); } } }

        [Preserve, WovenProperty]
        public overtime_type employee_overtime_type_id { get => IsManaged ? GetObjectValue<overtime_type>(nameof(employee_overtime_type_id)) : _employee_overtime_type_id; set { if (IsManaged) SetObjectValue(nameof(employee_overtime_type_id), value); else { _employee_overtime_type_id = value; RaisePropertyChanged(nameof(employee_overtime_type_id)); } } }

        /// <summary>
        /// Stored separately from employee_overtime_type_id. Nothing in this class ties this flag
        /// to whether that link is set.
        /// </summary>
        [Preserve, WovenProperty]
        public bool with_employee_overtime_type { get => IsManaged ? GetBooleanValue(nameof(with_employee_overtime_type)) : _with_employee_overtime_type; set { if (IsManaged) SetBooleanValue(nameof(with_employee_overtime_type), value); else { _with_employee_overtime_type = value; RaisePropertyChanged(nameof(with_employee_overtime_type)); } } }

        [Preserve, WovenProperty]
        public overtime_type customer_overtime_type_id { get => IsManaged ? GetObjectValue<overtime_type>(nameof(customer_overtime_type_id)) : _customer_overtime_type_id; set { if (IsManaged) SetObjectValue(nameof(customer_overtime_type_id), value); else { _customer_overtime_type_id = value; RaisePropertyChanged(nameof(customer_overtime_type_id)); } } }

        [Preserve, WovenProperty]
        public bool with_customer_overtime_type { get => IsManaged ? GetBooleanValue(nameof(with_customer_overtime_type)) : _with_customer_overtime_type; set { if (IsManaged) SetBooleanValue(nameof(with_customer_overtime_type), value); else { _with_customer_overtime_type = value; RaisePropertyChanged(nameof(with_customer_overtime_type)); } } }

        [Preserve, WovenProperty]
        public time_article time_article_id { get => IsManaged ? GetObjectValue<time_article>(nameof(time_article_id)) : _time_article_id; set { if (IsManaged) SetObjectValue(nameof(time_article_id), value); else { _time_article_id = value; RaisePropertyChanged(nameof(time_article_id)); } } }

        [Preserve, WovenProperty]
        public c_incident c_incident_id { get => IsManaged ? GetObjectValue<c_incident>(nameof(c_incident_id)) : _c_incident_id; set { if (IsManaged) SetObjectValue(nameof(c_incident_id), value); else { _c_incident_id = value; RaisePropertyChanged(nameof(c_incident_id)); } } }

        [Preserve, WovenProperty]
        public time_flow time_flow_id { get => IsManaged ? GetObjectValue<time_flow>(nameof(time_flow_id)) : _time_flow_id; set { if (IsManaged) SetObjectValue(nameof(time_flow_id), value); else { _time_flow_id = value; RaisePropertyChanged(nameof(time_flow_id)); } } }

        [Preserve, WovenProperty]
        public DateTimeOffset end_date { get => IsManaged ? GetDateTimeOffsetValue(nameof(end_date)) : _end_date; set { if (IsManaged) SetDateTimeOffsetValue(nameof(end_date), value); else { _end_date = value; RaisePropertyChanged(nameof(end_date)); } } }

        [Preserve, WovenProperty]
        public DateTimeOffset work_date { get => IsManaged ? GetDateTimeOffsetValue(nameof(work_date)) : _work_date; set { if (IsManaged) SetDateTimeOffsetValue(nameof(work_date), value); else { _work_date = value; RaisePropertyChanged(nameof(work_date)); } } }

        /// <summary>
        /// Time of day in seconds, since full_start_format and sum_time pass it to
        /// TimeSpan.FromSeconds. Null means no start time, and then both of those strings are
        /// empty.
        /// </summary>
        [Preserve, WovenProperty]
        public int? work_start_time { get => IsManaged ? (int?)GetNullableRealmIntegerValue<int>(nameof(work_start_time)) : _work_start_time; set { if (IsManaged) SetNullableRealmIntegerValue(nameof(work_start_time), (RealmInteger<int>?)value); else { _work_start_time = value; RaisePropertyChanged(nameof(work_start_time)); } } }

        /// <summary>
        /// End time in seconds. It is shown with end_date rather than work_date, so an entry can
        /// end on a later day than it starts.
        /// </summary>
        [Preserve, WovenProperty]
        public int? work_end_time { get => IsManaged ? (int?)GetNullableRealmIntegerValue<int>(nameof(work_end_time)) : _work_end_time; set { if (IsManaged) SetNullableRealmIntegerValue(nameof(work_end_time), (RealmInteger<int>?)value); else { _work_end_time = value; RaisePropertyChanged(nameof(work_end_time)); } } }

        /// <summary>
        /// Empty when no start time is set; otherwise work_date as dd.MM.yyyy, a dash, then the
        /// default TimeSpan form. Example: work_start_time 30600 gives a time part of 08:30:00, and
        /// a value of 86400 or more adds a day count, as in 1.00:00:00.
        /// </summary>
        public string full_start_format => work_start_time == null ? "" : work_date.ToString("dd.MM.yyyy") + " - " + TimeSpan.FromSeconds((double)work_start_time).ToString();

        /// <summary>
        /// Mirrors full_start_format for the end. It is empty when work_end_time is null; otherwise
        /// it shows end_date and the end time, so 61200 seconds shows as 17:00:00.
        /// </summary>
        public string full_end_format => work_end_time == null ? "" : end_date.ToString("dd.MM.yyyy") + " - " + TimeSpan.FromSeconds((double)work_end_time).ToString();

        /// <summary>
        /// Empty unless both times are set. It subtracts start from end without using either date,
        /// then puts the hours, minutes and seconds of the difference after a translated label.
        /// Example: start 30600 and end 45000 give 14400 seconds, shown as the label followed by ":
        /// 04:00:00".
        /// </summary>
        public string sum_time => work_start_time != null && work_end_time != null ? TranslationManager.GetTranslation(TranslationType.Common_Short_Hours) + ": " + (TimeSpan.FromSeconds((double)work_end_time) - TimeSpan.FromSeconds((double)work_start_time)).ToString("hh':'mm':'ss") : "";

        /// <summary>
        /// Stored flag. The format properties above do not read it; they depend only on whether the
        /// times are null.
        /// </summary>
        [Preserve, WovenProperty]
        public bool is_all_day { get => IsManaged ? GetBooleanValue(nameof(is_all_day)) : _is_all_day; set { if (IsManaged) SetBooleanValue(nameof(is_all_day), value); else { _is_all_day = value; RaisePropertyChanged(nameof(is_all_day)); } } }

        /// <summary>
        /// Nullable integer, like the times. CopyToRealm writes it even when skipDefaults is set,
        /// so a null is stored explicitly.
        /// </summary>
        [Preserve, WovenProperty]
        public int? duration { get => IsManaged ? (int?)GetNullableRealmIntegerValue<int>(nameof(duration)) : _duration; set { if (IsManaged) SetNullableRealmIntegerValue(nameof(duration), (RealmInteger<int>?)value); else { _duration = value; RaisePropertyChanged(nameof(duration)); } } }

        [Preserve, WovenProperty]
        public bool with_article_work_tag { get => IsManaged ? GetBooleanValue(nameof(with_article_work_tag)) : _with_article_work_tag; set { if (IsManaged) SetBooleanValue(nameof(with_article_work_tag), value); else { _with_article_work_tag = value; RaisePropertyChanged(nameof(with_article_work_tag)); } } }

        [Preserve, WovenProperty]
        public bool use_work_value { get => IsManaged ? GetBooleanValue(nameof(use_work_value)) : _use_work_value; set { if (IsManaged) SetBooleanValue(nameof(use_work_value), value); else { _use_work_value = value; RaisePropertyChanged(nameof(use_work_value)); } } }

        /// <summary>
        /// Free text. When skipDefaults is set, a null value is not assigned during CopyToRealm.
        /// </summary>
        [Preserve, WovenProperty]
        public string work_description_text { get => IsManaged ? GetStringValue(nameof(work_description_text)) : _work_description_text; set { if (IsManaged) SetStringValue(nameof(work_description_text), value); else { _work_description_text = value; RaisePropertyChanged(nameof(work_description_text)); } } }

        public double day_worked_time { get; }

        [Preserve, WovenProperty]
        public DateTimeOffset create_date { get => IsManaged ? GetDateTimeOffsetValue(nameof(create_date)) : _create_date; set { if (IsManaged) SetDateTimeOffsetValue(nameof(create_date), value); else { _create_date = value; RaisePropertyChanged(nameof(create_date)); } } }

        [Preserve, WovenProperty]
        public user creator_user_id { get => IsManaged ? GetObjectValue<user>(nameof(creator_user_id)) : _creator_user_id; set { if (IsManaged) SetObjectValue(nameof(creator_user_id), value); else { _creator_user_id = value; RaisePropertyChanged(nameof(creator_user_id)); } } }

        /// <summary>
        /// No setter in this class updates this timestamp; it changes only when it is assigned
        /// directly.
        /// </summary>
        [Preserve, WovenProperty]
        public DateTimeOffset app_modified_date { get => IsManaged ? GetDateTimeOffsetValue(nameof(app_modified_date)) : _app_modified_date; set { if (IsManaged) SetDateTimeOffsetValue(nameof(app_modified_date), value); else { _app_modified_date = value; RaisePropertyChanged(nameof(app_modified_date)); } } }

        [Preserve, WovenProperty]
        public delete_journal delete_journal_id { get => IsManaged ? GetObjectValue<delete_journal>(nameof(delete_journal_id)) : _delete_journal_id; set { if (IsManaged) SetObjectValue(nameof(delete_journal_id), value); else { _delete_journal_id = value; RaisePropertyChanged(nameof(delete_journal_id)); } } }

        /// <summary>
        /// RealmHelper.CreateInstance calls this parameterless constructor, and Preserve keeps it
        /// from being trimmed.
        /// </summary>
        [Preserve]
        public time_flow_pos() { }

        /// <summary>
        /// Must run after the instance is attached to a realm, because it reads typedInstance.Realm
        /// and relies on the setters taking the managed path. When skipDefaults is set, id, uid,
        /// work_description_text and the boolean flags are written only if they differ from their
        /// defaults; dates, nullable integers and links are always written. A null related field is
        /// assigned directly, which leaves the link empty.
        /// </summary>
        private class RealmHelper : global::Realms.Weaving.IRealmObjectHelper { public global::Realms.RealmObject CreateInstance() => new time_flow_pos(); [global::Realms.Preserve] public void CopyToRealm(global::Realms.RealmObject instance, bool update, bool skipDefaults) { var typedInstance = (time_flow_pos)instance; if (!skipDefaults || typedInstance._id != default(long)) { typedInstance.id = typedInstance._id; } if (!skipDefaults || typedInstance._uid != default(string)) { typedInstance.uid = typedInstance._uid; } if (typedInstance._company_id != null) {typedInstance.Realm.Add(typedInstance._company_id, update);} typedInstance.company_id = typedInstance._company_id; if (typedInstance._employee_id != null) {typedInstance.Realm.Add(typedInstance._employee_id, update);} typedInstance.employee_id = typedInstance._employee_id; if (typedInstance._time_type_id != null) {typedInstance.Realm.Add(typedInstance._time_type_id, update);} typedInstance.time_type_id = typedInstance._time_type_id; if (typedInstance._employee_overtime_type_id != null) {typedInstance.Realm.Add(typedInstance._employee_overtime_type_id, update);} typedInstance.employee_overtime_type_id = typedInstance._employee_overtime_type_id; if (!skipDefaults || typedInstance._with_employee_overtime_type != default(bool)) { typedInstance.with_employee_overtime_type = typedInstance._with_employee_overtime_type; } if (typedInstance._customer_overtime_type_id != null) {typedInstance.Realm.Add(typedInstance._customer_overtime_type_id, update);} typedInstance.customer_overtime_type_id = typedInstance._customer_overtime_type_id; if (!skipDefaults || typedInstance._with_customer_overtime_type != default(bool)) { typedInstance.with_customer_overtime_type = typedInstance._with_customer_overtime_type; } if (typedInstance._time_article_id != null) {typedInstance.Realm.Add(typedInstance._time_article_id, update);} typedInstance.time_article_id = typedInstance._time_article_id; if (typedInstance._c_incident_id != null) {typedInstance.Realm.Add(typedInstance._c_incident_id, update);} typedInstance.c_incident_id = typedInstance._c_incident_id; if (typedInstance._time_flow_id != null) {typedInstance.Realm.Add(typedInstance._time_flow_id, update);} typedInstance.time_flow_id = typedInstance._time_flow_id; typedInstance.end_date = typedInstance._end_date; typedInstance.work_date = typedInstance._work_date; typedInstance.work_start_time = typedInstance._work_start_time; typedInstance.work_end_time = typedInstance._work_end_time; if (!skipDefaults || typedInstance._is_all_day != default(bool)) { typedInstance.is_all_day = typedInstance._is_all_day; } typedInstance.duration = typedInstance._duration; if (!skipDefaults || typedInstance._with_article_work_tag != default(bool)) { typedInstance.with_article_work_tag = typedInstance._with_article_work_tag; } if (!skipDefaults || typedInstance._use_work_value != default(bool)) { typedInstance.use_work_value = typedInstance._use_work_value; } if (!skipDefaults || typedInstance._work_description_text != default(string)) { typedInstance.work_description_text = typedInstance._work_description_text; } typedInstance.create_date = typedInstance._create_date; if (typedInstance._creator_user_id != null) {typedInstance.Realm.Add(typedInstance._creator_user_id, update);} typedInstance.creator_user_id = typedInstance._creator_user_id; typedInstance.app_modified_date = typedInstance._app_modified_date; if (typedInstance._delete_journal_id != null) {typedInstance.Realm.Add(typedInstance._delete_journal_id, update);} typedInstance.delete_journal_id = typedInstance._delete_journal_id;
        }

        /// <summary>
        /// Always returns false with a null value, so this type exposes no primary key to Realm.
        /// </summary>
        [global::Realms.Preserve]
        public global::System.Boolean TryGetPrimaryKeyValue(Realms.RealmObject instance, out object value) { value = null;return false; }

        /// <summary>
        /// Preserve keeps this constructor so Realm can create the helper.
        /// </summary>
        [global::Realms.Preserve]
        public RealmHelper() { }    }
    }
}
