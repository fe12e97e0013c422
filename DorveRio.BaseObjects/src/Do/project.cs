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

	/// <summary>project
	///Project in the context of incident, this typically are customer projects.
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
	[Woven(typeof(project.RealmHelper))]
	public class project : RealmObject, I.ICompanyTable, I.ITableWithID, ITableObject
	{
		/// <summary>
		/// These fields hold values only while the object is unmanaged. After it is added to a
		/// Realm, the properties use the database, and CopyToRealm transfers these values.
		/// </summary>
		private Int64 _id;
		private company _company_id;
		private customer _customer_id;
		private System.String _subject;
		private System.String _number;
		private System.String _note;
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
				// Managed objects get change notification from Realm, so PropertyChanged is raised
				// only in the unmanaged branch.
				if (IsManaged) this.SetRealmIntegerValue<Int64>("id", value);
				else { this._id = value; this.RaisePropertyChanged("id"); }
			}
		}

		/// <summary>"company_id"
		///If working with multiple companies, this field points to the company ( outer ) table. Otherwise, it always points to company_id=-999.
		///
		/// mandatory: always part of the response, but may be 0 (not provided) for POST when set after assignment of company_id_assign.</summary>
		[Preserve, WovenProperty]
		public company company_id {
			get { return IsManaged ? this.GetObjectValue<company>("company_id") : this._company_id; }
			set {
				if (IsManaged) this.SetObjectValue<company>("company_id", value);
				else { this._company_id = value; this.RaisePropertyChanged("company_id"); }
			}
		}

		/// <summary>"customer_id"
		///Customer where the the installation can be found, where the work will be done and where the work report will transferred to ( in the course of a contract).
		///
		///When not provided with POST, it is appended from the current user.customer_assigned_key_table.customer_id or from the related contractor_customer_rel table.</summary>
		[Preserve, WovenProperty]
		public customer customer_id {
			get { return IsManaged ? this.GetObjectValue<customer>("customer_id") : this._customer_id; }
			set {
				if (IsManaged) this.SetObjectValue<customer>("customer_id", value);
				else { this._customer_id = value; this.RaisePropertyChanged("customer_id"); }
			}
		}

		/// <summary>"subject"
		///Project title.</summary>
		[Preserve, WovenProperty]
		public System.String subject {
			get { return IsManaged ? this.GetStringValue("subject") : this._subject; }
			set {
				if (IsManaged) this.SetStringValue("subject", value);
				else { this._subject = value; this.RaisePropertyChanged("subject"); }
			}
		}

		/// <summary>"number"
		///Project number.</summary>
		[Preserve, WovenProperty]
		public System.String number {
			get { return IsManaged ? this.GetStringValue("number") : this._number; }
			set {
				if (IsManaged) this.SetStringValue("number", value);
				else { this._number = value; this.RaisePropertyChanged("number"); }
			}
		}

		/// <summary>"note"
		///Additional information.</summary>
		[Preserve, WovenProperty]
		public System.String note {
			get { return IsManaged ? this.GetStringValue("note") : this._note; }
			set {
				if (IsManaged) this.SetStringValue("note", value);
				else { this._note = value; this.RaisePropertyChanged("note"); }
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
		public project()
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
				return new project();
			}

			[Preserve]
			public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
			{
				// The instance is attached to a Realm here, so these assignments go through the
				// managed setters.
				var target = (project)instance;

				// When skipDefaults is true, an id of 0 or a null string is not written, which
				// keeps the stored value.
				if (!skipDefaults || target._id != default(Int64))
					target.id = target._id;

				// The company must be managed before it can be linked, so it is added first, with
				// update passed through.
				if (target._company_id != default(company))
					target.Realm.Add(target._company_id, update);
				// Links are set even when null and regardless of skipDefaults, so a null field
				// clears the stored link.
				target.company_id = target._company_id;


				// The customer follows the same rule as company: it is added before linking, and
				// null clears the link.
				if (target._customer_id != default(customer))
					target.Realm.Add(target._customer_id, update);
				target.customer_id = target._customer_id;


				if (!skipDefaults || target._subject != default(System.String))
					target.subject = target._subject;

				if (!skipDefaults || target._number != default(System.String))
					target.number = target._number;

				if (!skipDefaults || target._note != default(System.String))
					target.note = target._note;

				if (target._delete_journal_id != default(delete_journal))
					target.Realm.Add(target._delete_journal_id, update);
				target.delete_journal_id = target._delete_journal_id;
			}

			[Preserve]
			public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
			{
				// No primary key value is reported; id is indexed, not a primary key.
				value = null;
				return false;
			}
		}
	}
}
