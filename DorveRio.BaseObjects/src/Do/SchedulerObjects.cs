using System;
using System.Linq;
using Realms;
using DorveRio.BaseObjects.Base;
using Calnotor.ERP.Shared;
using DorveRio.BaseObjects.Translation;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
	/// <summary>
	/// Helper class for Appointment.
	/// </summary>
	public static class AppointmentValues
	{
		/// <summary>
		/// Gets the translated text for the appointment status.
		/// </summary>
		public static string GetAppointmentStatus(SchedulerCompletionStatusType completion_status)
		{
			switch (completion_status)
			{
				case SchedulerCompletionStatusType.Done:
					return TranslationManager.GetTranslation(TranslationType.SchedulerAppointment_Done);

				case SchedulerCompletionStatusType.Cancelled:
					return TranslationManager.GetTranslation(TranslationType.SchedulerAppointment_Canceled);

				case SchedulerCompletionStatusType.Open:
				// Open and any unlisted status share the "undone" text.
				default:
					return TranslationManager.GetTranslation(TranslationType.SchedulerAppointment_Undone);
			}
		}

		/// <summary>
		/// Gets the color for the completion status.
		/// </summary>
		public static string GetCompletionStatusColor(SchedulerCompletionStatusType completion_status)
		{
			// Open, Done and Cancelled each map to a fixed hex colour here.
			switch (completion_status)
			{
				case SchedulerCompletionStatusType.Open:
					return "#4F8CC9";

				case SchedulerCompletionStatusType.Done:
					return "#008000";

				case SchedulerCompletionStatusType.Cancelled:
					return "#999999";

				// Any status not listed above gets the same green as Done.
				default:
					return "#008000";
			}
		}

		/// <summary>
		/// Gets the color from a category integer. (Example: -2182477)
		/// Returned as e.g. #7081b3
		/// </summary>
		public static string GetCategoryColor(int categoryColor, string defaultValue = "#FFFFFF")
		{
			// Zero is treated as "no colour" and returns defaultValue, so a stored black with zero
			// top byte cannot be shown.
			if (categoryColor == default(int))
				return defaultValue;

			// Get formatted hex coded string from int
			uint uintColor = (uint)categoryColor;
			// The cast keeps the bit pattern and "X" adds no zero padding, so negative values give
			// eight digits with the top byte first (-2182477 becomes #FFDEB2B3), while small
			// positive values give fewer than six (255 becomes #FF).
			string hexString = $"#{uintColor:X}";
			return hexString;
		}
	}

	public class scheduler_category : RealmObject, IPublicTable
	{
		[Indexed]
		public long id { get; set; }

		/// <summary>
		/// Relational repository to load all related objects faster
		/// </summary>
		[Ignored]
		public ITableRepository Repository { get; set; }

		public string name { get; set; }

		/// <summary>
		/// background_color is computed from this value on each read; zero makes it fall back to
		/// #FFFFFF.
		/// </summary>
		public int color { get; set; }

		public delete_journal delete_journal_id { get; set; }

		/// <summary>
		/// Gets the color as string.
		/// </summary>
		public string background_color => AppointmentValues.GetCategoryColor(color);
	}

	/// <summary>
	/// Matching object for table scheduler_resource
	/// 
	/// A scheduler resource is a person, a thing that has a plan.
	/// </summary>
	public class scheduler_resource : RealmObject, ICompanyTable
	{
		/// <summary>
		/// Seperator for "," for user_address_ids
		/// The property user_address_ids is not really a list, it is a string! (because of string searching)
		///	e.g. string: <addressId1>","<addressId2>
		/// </summary>
		public const string UserAddressIdsSeperator = ",";

		[Indexed]
		public long id { get; set; }

		/// <summary>
		/// Relational repository to load all related objects faster
		/// </summary>
		[Ignored]
		public ITableRepository Repository { get; internal set; }

		public company company_id { get; set; }

		public scheduler_resource parent_scheduler_resource_id { get; set; }

		public string name { get; set; }

		public address owner_address_id { get; set; }

		public string user_address_ids { get; set; }

		public DateTimeOffset create_date { get; set; }

		public address creator_address_id { get; set; }

		public delete_journal delete_journal_id { get; set; }
	}

	public class scheduler_resource_user : RealmObject, ICompanyTable
	{
		[Indexed]
		public long id { get; set; }

		/// <summary>
		/// Relational repository to load all related objects faster
		/// </summary>
		[Ignored]
		public ITableRepository Repository { get; internal set; }

		public company company_id { get; set; }

		public scheduler_resource scheduler_resource_id { get; set; }

		public address user_address_id { get; set; }

		public bool can_edit { get; set; }

		public delete_journal delete_journal_id { get; set; }
	}
}
