/*
 * Stores one scheduler appointment as a Realm object and derives display values from its columns.
 * Enum-valued fields are stored as string helper columns, with ignored typed properties in front
 * of them. Customer and number come from the linked incident first, then from the direct customer.
 * Resource names are resolved through ResourceNames and its static repository. Dates, times and
 * durations are converted to local time and formatted with the current UI culture. The nested
 * helper writes each value into the Realm and adds each linked object to the same Realm before its
 * link is assigned.
 */
using System;
using System.Globalization;
using Realms;
using DorveRio.BaseObjects.Base;
using DorveRio.BaseObjects.Translation;
using Calnotor.Common;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
	public class scheduler_appointment: RealmObject, IPublicTable, ITableWithID, ITableObject, ITableWithCreatorId, ITableWithNew, IEditableTable
	{
		#region Variables

		[Ignored]
		public ITableRepository Repository { get; set; }

		#endregion

		#region PK

		/// <summary>
		/// Indexed for lookups. The helper's TryGetPrimaryKeyValue reports no key, so this is not
		/// passed to Realm as a primary key.
		/// </summary>
		[Indexed]
		[Preserve]
		public long id { get; set; }

		#endregion

		#region UID

		[Indexed]
		[Preserve]
		public string uid { get; set; }

		#endregion

		#region Appointment Type

		/// <summary>
		/// Only the enum name is stored, in the helper string. The getter parses it
		/// case-insensitively and returns the parse result whether or not parsing succeeded.
		/// </summary>
		[Ignored]
		public SchedulerAppointmentType appointment_type
		{
			get
			{
				Types.TryEnumParseName(appointment_type_helper, true, out SchedulerAppointmentType retval);
				return retval;
			}
			set
			{
				appointment_type_helper = value.ToString();
			}
		}

		#region Helper field

		/// <summary>
		/// Holds the enum name written by the appointment_type setter. Changing it directly changes
		/// what the typed property returns.
		/// </summary>
		[Preserve]
		public string appointment_type_helper { get; set; }

		#endregion

		#endregion

		#region Customer Id

		[Preserve]
		public customer customer_id { get; set; }

		#endregion

		#region C Incident Id

		[Preserve]
		public c_incident c_incident_id { get; set; }

		#endregion

		#region Real Customer Id
		/// <summary>
		/// The incident's customer takes precedence. If an incident is linked but its customer is
		/// null, the result is null even when customer_id is set.
		/// </summary>
		[Ignored]
		public customer real_customer_id
		{
			get
			{
				if(c_incident_id != null)
				{
					return c_incident_id.customer_id;
				}

				if(customer_id != null)
				{
					return customer_id;
				}

				return null;
			}
		}
		#endregion

		#region Real Number
		/// <summary>
		/// Uses the same precedence as real_customer_id: incident number, then customer number,
		/// otherwise an empty string rather than null.
		/// </summary>
		public string real_number
		{
			get
			{
				if (c_incident_id != null)
				{
					return c_incident_id.number; 
				}

				if (customer_id != null)
				{
					return customer_id.number;
				}

				return string.Empty;
			}
		}
		#endregion
		#region Project Number
		public string project_number
		{
			get
			{
				// Both the incident and its project link must be present; otherwise an empty
				// string is returned.
				if (c_incident_id != null && c_incident_id.project_id != null)
				{
					return c_incident_id.project_number;
				}

				return string.Empty;
			}
		}
		#endregion
		#region Real Number 2
		public string real_number2
		{
			get
			{
				// For example, with real_number "C-100" and project number "P-7", the result is
				// "C-100 (P-7)". Without a project number, only "C-100" is returned.
				var res = real_number;

				if(!string.IsNullOrEmpty(project_number))
				{
					res += $" ({c_incident_id.project_number})";
				}

				return res;
			}
		}
		#endregion

		#region service_object_info
		public string service_object_info
		{
			get
			{
				// Null when no incident is linked, which makes service_object_info_visible false.
				return c_incident_id?.service_object_info;
			}
		}

		public bool service_object_info_visible
		{
			get
			{
				return !string.IsNullOrEmpty(service_object_info);
			}
		}
		#endregion

		#region work_address_id
		[Ignored]
		public address work_address_id
		{
			get
			{
				// Follows incident, then delivery address relation, then sub address. Null if any
				// link in the chain is missing.
				return c_incident_id?.delivery_address_rel_id?.sub_address_id;
			}
		}

		#endregion

		#region Ref DB

		[Preserve]
		public string ref_db { get; set; }

		#endregion

		#region Ref Table

		[Preserve]
		public string ref_table { get; set; }

		#endregion

		#region Completion Status

		[Ignored]
		public SchedulerCompletionStatusType completion_status
		{
			get
			{
				// Parsed the same way as appointment_type, case-insensitively from the helper
				// string.
				Types.TryEnumParseName(completion_status_helper, true, out SchedulerCompletionStatusType retval);
				return retval;
			}
			set
			{
				completion_status_helper = value.ToString();
			}
		}

		#region Helper field

		/// <summary>
		/// Indexed so appointments can be queried by status name.
		/// </summary>
		[Indexed]
		[Preserve]
		public string completion_status_helper { get; set; }

		#endregion

		#endregion

		#region Appointment Status

		public string appointment_status
		{
			get
			{
				// Status text and colour both come from AppointmentValues, keyed by the parsed
				// completion status.
				return AppointmentValues.GetAppointmentStatus(completion_status);
			}
		}

		public string appointment_status_color
		{
			get
			{
				return AppointmentValues.GetCompletionStatusColor(completion_status);
			}
		}
		#endregion

		#region Start Date

		[Preserve]
		public DateTimeOffset start_date { get; set; }
		public string local_start_date {
			get
			{
				// DateTimeOffset.DateTime drops the offset and has Unspecified kind, which
				// ToLocalTime treats as UTC. The result is formatted with the current UI culture's
				// short date pattern.
				return start_date.DateTime.ToLocalTime().ToString(CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern);
			}
		}

		public string start_time
		{
			get
			{
				// Formats only the time of day as two-digit hours and minutes, for example 09:05.
				return start_date.DateTime.ToLocalTime().TimeOfDay.ToString(@"hh\:mm");
			}
		}
		#endregion

		#region End Date

		[Preserve]
		public DateTimeOffset end_date { get; set; }
		public string local_end_date
		{
			get
			{
				return end_date.DateTime.ToLocalTime().ToString(CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern);
			}
		}

		public string end_time
		{
			get
			{
				return end_date.DateTime.ToLocalTime().TimeOfDay.ToString(@"hh\:mm");
			}
		}

		public string sum_time
		{
			get
			{
				// All-day appointments always show a fixed 24:00, whatever the dates.
				if(is_all_day)
				{
					return "24:00 " + TranslationManager.GetTranslation(TranslationType.Common_Short_Hours);
				}
				else
				{
					// For example, 09:15 to 17:45 gives "08:30" followed by the translated hours
					// suffix. The hh format shows only the hours component, so any whole days in
					// the span are not shown.
					return (end_date.DateTime.ToLocalTime() - start_date.DateTime.ToLocalTime()).ToString(@"hh\:mm") + " " + TranslationManager.GetTranslation(TranslationType.Common_Short_Hours);
				}
			}
		}

		public bool show_datetime
		{
			get
			{
				return !is_all_day;
			}
		}

		public bool show_enddate
		{
			get
			{
				// Compares calendar dates in each value's own offset, not in local time.
				return (end_date.Date != start_date.Date);
			}
		}

		#endregion End Date

		#region All Day

		[Preserve]
		public bool is_all_day { get; set; }

		#endregion All Day

		#region Subject

		[Preserve]
		public string subject { get; set; }

		#endregion Subject

		#region Location

		[Preserve]
		public string location { get; set; }

		#endregion Location

		#region Description

		[Preserve]
		public string description { get; set; }

		#endregion Description

		#region Availability Status

		[Ignored]
		public SchedulerAvailabilityStatusType availability_status
		{
			get
			{
				Types.TryEnumParseName(availability_status_helper, true, out SchedulerAvailabilityStatusType retval);
				return retval;
			}
			set
			{
				availability_status_helper = value.ToString();
			}
		}

		#region Helper field

		[Preserve]
		public string availability_status_helper { get; set; }

		#endregion

		#endregion

		#region Scheduler Category Id

		[Preserve]
		public scheduler_category scheduler_category_id { get; set; }

		#endregion

		public string background_color
		{
			get
			{
				if(scheduler_category_id != null)
				{
					// The category colour is resolved with the same grey used when no category is
					// linked as its fallback.
					return AppointmentValues.GetCategoryColor(scheduler_category_id.color, "#E6E6E6");
				}
				else
				{
					return "#E6E6E6";
				}
			}
		}

		#region Resource Ids XML

		[Preserve]
		public string resource_ids_xml { get; set; }

		#endregion

		#region Resource Ids

		/// <summary>
		/// This id string is parsed by IdCommaTextList in ResourceNames to build resource_name and
		/// resource_full_name.
		/// </summary>
		[Preserve]
		public string resource_ids { get; set; }

		#endregion

		public string resource_name
		{
			get
			{
				// Each read runs one repository lookup per resource id, so the value is rebuilt on
				// every access.
				return ResourceNames.GetResourceNames(resource_ids);
			}
		}

		public string resource_full_name
		{
			get
			{
				// Names are newline-separated here, unlike the comma-separated resource_name.
				return ResourceNames.GetResourceFullNames(resource_ids);
			}
		}

		#region Original Start Date

		[Preserve]
		public DateTimeOffset original_start_date { get; set; }

		#endregion

		#region Original End Date

		[Preserve]
		public DateTimeOffset original_end_date { get; set; }

		#endregion

		#region Recurrence Info

		[Preserve]
		public string recurrence_info { get; set; }

		#endregion

		#region Reminder Info

		[Preserve]
		public string reminder_info { get; set; }

		#endregion

		#region Is Private

		[Preserve]
		public bool is_private { get; set; }

		#endregion

		#region iCalUID

		[Preserve]
		public string ical_uid { get; set; }

		#endregion

		#region Create Date

		[Preserve]
		public DateTimeOffset create_date { get; set; }

		#endregion

		#region Creator User ID

		[Preserve]
		public user creator_user_id { get; set; }

		#endregion

		#region Creator Address ID

		[Preserve]
		public address creator_address_id { get; set; }

		#endregion

		#region App Modified Date

		[Preserve]
		public DateTimeOffset app_modified_date { get; set; }

		#endregion

		#region Delete journal ID

		[Preserve]
		public delete_journal delete_journal_id { get; set; }

		#endregion

		class RealmHelper : Realms.Weaving.IRealmObjectHelper
		{
			public RealmObject CreateInstance() => new scheduler_appointment();

			[Preserve]
			public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
			{
				var typedInstance = (scheduler_appointment)instance;
				// With skipDefaults set, properties still at their default value are not written.
				// Otherwise each property is reassigned to itself, writing its current value
				// through the setter.
				if (!skipDefaults || typedInstance.id != default(long))
				{
					typedInstance.id = typedInstance.id;
				}
				if (!skipDefaults || typedInstance.uid != default(string))
				{
					typedInstance.uid = typedInstance.uid;
				}
				if (!skipDefaults || typedInstance.appointment_type_helper != default(string))
				{
					typedInstance.appointment_type_helper = typedInstance.appointment_type_helper;
				}
				// The linked object is first added to the same Realm, honouring the update flag.
				// The link is then assigned even when it is null.
				if (typedInstance.customer_id != null)
				{
					typedInstance.Realm.Add(typedInstance.customer_id, update: update);
				}
				typedInstance.customer_id = typedInstance.customer_id;
				if (typedInstance.c_incident_id != null)
				{
					typedInstance.Realm.Add(typedInstance.c_incident_id, update: update);
				}
				typedInstance.c_incident_id = typedInstance.c_incident_id;
				if (!skipDefaults || typedInstance.ref_db != default(string))
				{
					typedInstance.ref_db = typedInstance.ref_db;
				}
				if (!skipDefaults || typedInstance.ref_table != default(string))
				{
					typedInstance.ref_table = typedInstance.ref_table;
				}
				if (!skipDefaults || typedInstance.completion_status_helper != default(string))
				{
					typedInstance.completion_status_helper = typedInstance.completion_status_helper;
				}
				// Date values are written whether or not skipDefaults is set.
				typedInstance.start_date = typedInstance.start_date;
				typedInstance.end_date = typedInstance.end_date;
				if (!skipDefaults || typedInstance.is_all_day != default(bool))
				{
					typedInstance.is_all_day = typedInstance.is_all_day;
				}
				if (!skipDefaults || typedInstance.subject != default(string))
				{
					typedInstance.subject = typedInstance.subject;
				}
				if (!skipDefaults || typedInstance.location != default(string))
				{
					typedInstance.location = typedInstance.location;
				}
				if (!skipDefaults || typedInstance.description != default(string))
				{
					typedInstance.description = typedInstance.description;
				}
				if (!skipDefaults || typedInstance.availability_status_helper != default(string))
				{
					typedInstance.availability_status_helper = typedInstance.availability_status_helper;
				}
				if (typedInstance.scheduler_category_id != null)
				{
					typedInstance.Realm.Add(typedInstance.scheduler_category_id, update: update);
				}
				typedInstance.scheduler_category_id = typedInstance.scheduler_category_id;
				if (!skipDefaults || typedInstance.resource_ids_xml != default(string))
				{
					typedInstance.resource_ids_xml = typedInstance.resource_ids_xml;
				}
				if (!skipDefaults || typedInstance.resource_ids != default(string))
				{
					typedInstance.resource_ids = typedInstance.resource_ids;
				}
				// The original dates are likewise written unconditionally.
				typedInstance.original_start_date = typedInstance.original_start_date;
				typedInstance.original_end_date = typedInstance.original_end_date;
				if (!skipDefaults || typedInstance.recurrence_info != default(string))
				{
					typedInstance.recurrence_info = typedInstance.recurrence_info;
				}
				if (!skipDefaults || typedInstance.reminder_info != default(string))
				{
					typedInstance.reminder_info = typedInstance.reminder_info;
				}
				if (!skipDefaults || typedInstance.is_private != default(bool))
				{
					typedInstance.is_private = typedInstance.is_private;
				}
				if (!skipDefaults || typedInstance.ical_uid != default(string))
				{
					typedInstance.ical_uid = typedInstance.ical_uid;
				}
				typedInstance.create_date = typedInstance.create_date;
				// Creator and delete-journal links follow the same add-then-assign order as
				// customer and incident.
				if (typedInstance.creator_user_id != null)
				{
					typedInstance.Realm.Add(typedInstance.creator_user_id, update: update);
				}
				typedInstance.creator_user_id = typedInstance.creator_user_id;
				if (typedInstance.creator_address_id != null)
				{
					typedInstance.Realm.Add(typedInstance.creator_address_id, update: update);
				}
				typedInstance.creator_address_id = typedInstance.creator_address_id;
				typedInstance.app_modified_date = typedInstance.app_modified_date;
				if (typedInstance.delete_journal_id != null)
				{
					typedInstance.Realm.Add(typedInstance.delete_journal_id, update: update);
				}
				typedInstance.delete_journal_id = typedInstance.delete_journal_id;
			}

			[Preserve]
			public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
			{
				// Reports that the type has no primary key value, so the id is not used as one.
				value = null;
				return false;
			}
		}
	}
}
