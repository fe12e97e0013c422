using Realms;
using System;
using System.Globalization;
using Calnotor.Common;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;
using DorveRio.BaseObjects.Base;

namespace DorveRio.Do
{
    /// <summary>
    /// A task for an incident or a customer (ref_table names which), owned by a scheduler
    /// resource and possibly delegated to another.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class scheduler_task : RealmObject, IPublicTable, ITableWithID, ITableObject, ITableWithCreatorId, ITableWithNew, IEditableTable
    {
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        [Indexed]
        public long id { get; set; }

        [Indexed]
        public string uid { get; set; }

        public customer customer_id { get; set; }

        /// <summary>
        /// Number and name of the incident's customer, else of customer_id; null without either.
        /// </summary>
        public string customer_number_name => (c_incident_id?.customer_id ?? customer_id)?.number_name;

        public c_incident c_incident_id { get; set; }

        /// <summary>
        /// The incident the task is linked to, by its number; empty without an incident.
        /// </summary>
        public string linkup => c_incident_id == null ? string.Empty : c_incident_id.real_number;

        public long ref_id { get; set; }

        public string ref_db { get; set; }

        public string ref_table { get; set; }

        /// <summary>
        /// Street and city of the incident's delivery address, else of the customer's address;
        /// empty without either.
        /// </summary>
        public string task_address
        {
            get
            {
                var addr = c_incident_id?.delivery_address_rel_id?.sub_address_id ?? (c_incident_id?.customer_id ?? customer_id)?.address_id;
                if (addr == null)
                    return string.Empty;
                return (addr.street + " " + addr.full_city).Trim();
            }
        }

        /// <summary>
        /// Stored as its enum name in completion_status_helper, which is indexed for queries.
        /// </summary>
        [Ignored]
        public SchedulerCompletionStatusType completion_status
        {
            get
            {
                Types.TryEnumParseName(completion_status_helper, true, out SchedulerCompletionStatusType retval);
                return retval;
            }
            set
            {
                completion_status_helper = value.ToString();
            }
        }

        [Indexed]
        public string completion_status_helper { get; set; }

        public string task_status => AppointmentValues.GetAppointmentStatus(completion_status);

        public string task_status_color => AppointmentValues.GetCompletionStatusColor(completion_status);

        public DateTimeOffset? start_date { get; set; }

        /// <summary>
        /// Local date in the UI culture's short date pattern; empty without a date.
        /// </summary>
        public string start_date_string => start_date == null ? string.Empty : start_date.Value.ToLocalTime().ToString(CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern);

        public DateTimeOffset? due_date { get; set; }

        public string due_date_string => due_date == null ? string.Empty : due_date.Value.ToLocalTime().ToString(CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern);

        /// <summary>
        /// Stored as its enum name in importance_helper.
        /// </summary>
        [Ignored]
        public SchedulerTaskImportanceType importance
        {
            get
            {
                Types.TryEnumParseName(importance_helper, true, out SchedulerTaskImportanceType retval);
                return retval;
            }
            set
            {
                importance_helper = value.ToString();
            }
        }

        public string importance_helper { get; set; }

        public string subject { get; set; }

        public string description { get; set; }

        public scheduler_resource owner_scheduler_resource_id { get; set; }

        public scheduler_resource delegated_to_scheduler_resource_id { get; set; }

        public @file folder_file_id { get; set; }

        public DateTimeOffset create_date { get; set; }

        public user creator_user_id { get; set; }

        public address creator_address_id { get; set; }

        public DateTimeOffset app_modified_date { get; set; }

        public delete_journal delete_journal_id { get; set; }
    }
}
