/*
 * Realm-persisted line of a stocktake that ties an article, stock place and stock position to an
 * expected quantity and an optional counted quantity with its date.
 */
using Realms;
using System;
using DorveRio.BaseObjects.Base;
using Calnotor.Common;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
	public class stocktake_pos : RealmObject, ICompanyTable, ITableWithID, ITableObject, ITableWithNew, IEditableTable
	{
		[Ignored]
		public ITableRepository Repository { internal set; get; }

		#region Map properties
		[Indexed]
		public long id { get; set; }

		[Indexed]
		public string uid { get; set; }
		public company company_id { get; set; }
		public stocktake stocktake_id { get; set; }
		public article article_id { get; set; }
		public stock_place stock_place_id { get; set; }
		public stock_pos stock_pos_id { get; set; }
		public double expected_quantity { get; set; }
		public DateTimeOffset? stocktake_date { get; set; }
		public double? stocktake_quantity { get; set; }

        /// <summary>
        /// Not persisted. Returns red hex while stocktake_quantity is null and green once a count
        /// exists, and its setter discards any value.
        /// </summary>
        [Ignored]
        public string quantity_state_color
        {
            get => stocktake_quantity == null ? "#FF0000" : "#008000";
            set { }
        }

        /// <summary>
        /// Lifted nullable arithmetic gives null while uncounted, otherwise counted minus expected.
        /// For example, 8 counted against 10 expected gives -2.
        /// </summary>
        public double? difference_quantity => stocktake_quantity - expected_quantity;
		public DateTimeOffset create_date { get; set; }
		public user creator_user_id { get; set; }
		public DateTimeOffset app_modified_date { get; set; }
		public delete_journal delete_journal_id { get; set; }
		#endregion
	}
}
