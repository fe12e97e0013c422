/*
 * Realm-persisted stock location record holding an indexed id and name, plus links to its company,
 * its address and a delete journal.
 */
using Realms;
using DorveRio.BaseObjects.Base;
using Calnotor.Common;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
	public class stock : RealmObject, ICompanyTable, ITableWithID, ITableObject
	{

		/// <summary>
		/// Realm does not store this, and only this assembly can set it.
		/// </summary>
		[Ignored]
		public ITableRepository Repository { internal set; get; }

		#region Map properties
		[Indexed]
		public long id { get; set; }

		public company company_id { get; set; }

		[Indexed]
		public string name { get; set; }
		public address address_id { get; set; }
		public delete_journal delete_journal_id { get; set; }
		#endregion

	}
}
