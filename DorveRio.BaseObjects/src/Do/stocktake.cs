/*
 * Realm-persisted header of one stocktake for a stock, holding its period, note, creator and
 * modification data, and a closed state kept as text with its close date and address.
 */
using Realms;
using System;
using DorveRio.BaseObjects.Base;
using Calnotor.Common;
using Calnotor.TableObjects;
using Calnotor.ERP.Shared;

namespace DorveRio.Do
{
	public class stocktake : RealmObject, ICompanyTable, ITableWithID, ITableObject, ITableWithCreatorId, ITableWithNew, IEditableTable
	{

		[Ignored]
		public ITableRepository Repository { internal set; get; }

		#region Map properties
		[Indexed]
		public long id { get; set; }

		[Indexed]
		public string uid { get; set; }
		public company company_id { get; set; }
		public stock stock_id { get; set; }
		public string note { get; set; }
		public DateTimeOffset start_date { get; set; }
		public DateTimeOffset end_date { get; set; }
		/// <summary>
		/// Realm stores only closed_state_helper. This wrapper writes the enum name through
		/// ToString and parses it back with Types.TryEnumParseName on every read.
		/// </summary>
		[Ignored]
		public ClosedStateType closed_state
		{
			get
			{
				ClosedStateType resultEnum;
				Types.TryEnumParseName(closed_state_helper, true, out resultEnum);
				return resultEnum;
			}
			set
			{
				closed_state_helper = value.ToString();
			}
		}
		public string closed_state_helper { get; set; }
		/// <summary>
		/// Nullable, unlike the start and end dates, so it may stay unset.
		/// </summary>
		public DateTimeOffset? closed_date { get; set; }
		public address closed_address_id { get; set; }
		public DateTimeOffset create_date { get; set; }
		public user creator_user_id { get; set; }
		public address creator_address_id { get; set; }
		public DateTimeOffset app_modified_date { get; set; }
		public delete_journal delete_journal_id { get; set; }
		#endregion

	}
}
