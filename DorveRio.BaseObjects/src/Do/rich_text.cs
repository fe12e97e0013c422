namespace DorveRio.Do
{
	using System;
	using System.Runtime.CompilerServices;

	using Calnotor;
	using Calnotor.ERP.Shared;
	using Calnotor.TableObjects;

	using I = DorveRio.BaseObjects.Base;

	using Realms;
	using Realms.Weaving;

	/// <summary>rich_text
	///Plain text in CDATA minus CDATA tags to avoid confusion with protocol CDATA tags. CDATA gives more compact, readable code by avoiding XML conversion of exotic symbols into several bytes.
	///
	///Data is identified by TABLE+id+sequence where sequence is distinct from order_nr and is used to sort the unordered data as retrieved by the operation HttpGet. Sequence is calculated by the platform.
	///             Sequence can be negative.
	///             Special ids of data can be set by the respective table creators. For example, id=0 can be the "Select item..." entry of pickers, and the System Administrator assigns id&lt;0 to non-removable records.
	///
	///Data is sent to and received from the server via HTTP requests as JSON strings. Each response, request, and event has their own http path and differentiation between read or modify is done inside the document by the
	///             PropertyMemberType. If a server response does not contain this property, it is interpreted from the HTTP Request Type (GET,POST,PUT,DELETE).
	///
	///Tables that end on _idView are views on other tables (e.g. currency_idView). When data is sent as POST, PUT, or DELETE, use the corresponding base table (e.g. currency).
	///             In addition to other uses cases, this is mostly done to simplify the UPDATE code of source tables that can point to e.g. currency_idView.
	/// </summary>
	[Preserve(AllMembers = true)]
	[Woven(typeof(rich_text.RealmHelper))]
	public class rich_text : RealmObject, I.IPublicTable, I.ITableWithID, ITableObject
	{
		/// <summary>
		/// These fields hold values only while the object is unmanaged; CopyToRealm writes them
		/// into the database once the object is added.
		/// </summary>
		private Int64 _id;
		private System.String _plain_content;
		private delete_journal _delete_journal_id;

		[Ignored]
		public ITableRepository Repository { get; internal set; }

		/// <summary>"id"
		///Id of this table's record. Special id of this table's record is 0.
		///
		/// mandatory*: always part of the response. Required for PUT.
		///
		/// primarykey*: no duplicates allowed. Taken from system wide unique counter if not provided in a POST</summary>
		[Preserve, WovenProperty, Indexed]
		public Int64 id {
			get { return IsManaged ? (Int64)this.GetRealmIntegerValue<Int64>("id") : this._id; }
			set {
				// Only unmanaged objects raise PropertyChanged here; Realm notifies for managed
				// ones.
				if (IsManaged) this.SetRealmIntegerValue<Int64>("id", value);
				else { this._id = value; this.RaisePropertyChanged("id"); }
			}
		}

		/// <summary>"plain_content"
		///plain text</summary>
		[Preserve, WovenProperty]
		public System.String plain_content {
			get { return IsManaged ? this.GetStringValue("plain_content") : this._plain_content; }
			set {
				if (IsManaged) this.SetStringValue("plain_content", value);
				else { this._plain_content = value; this.RaisePropertyChanged("plain_content"); }
			}
		}

		/// <summary>"delete_journal_id"
		///The journal entry explaining why this record was deleted.</summary>
		[Preserve, WovenProperty]
		public delete_journal delete_journal_id {
			get { return IsManaged ? this.GetObjectValue<delete_journal>("delete_journal_id") : this._delete_journal_id; }
			set {
				if (IsManaged) this.SetObjectValue<delete_journal>("delete_journal_id", value);
				else { this._delete_journal_id = value; this.RaisePropertyChanged("delete_journal_id"); }
			}
		}

		[Preserve]
		public rich_text()
		{
		}

		[Preserve]
		private class RealmHelper : IRealmObjectHelper
		{
			[Preserve]
			public RealmHelper()
			{
			}

			public RealmObject CreateInstance()
			{
				return new rich_text();
			}

			[Preserve]
			public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
			{
				// The instance is already managed, so the assignments below write to the database.
				var target = (rich_text)instance;

				if (!skipDefaults || target._id != default(Int64))
					target.id = target._id;

				// When skipDefaults is true, a null plain_content is not written, so existing
				// stored text is kept.
				if (!skipDefaults || target._plain_content != default(System.String))
					target.plain_content = target._plain_content;

				// The journal entry is added before linking because a link needs a managed object.
				if (target._delete_journal_id != default(delete_journal))
					target.Realm.Add(target._delete_journal_id, update);
				// This is assigned even when null, so a null field clears an existing link.
				target.delete_journal_id = target._delete_journal_id;
			}

			[Preserve]
			public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
			{
				// No primary key value is reported; id is indexed only.
				value = null;
				return false;
			}
		}
	}
}
