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

	/// <summary>room
	///A room on a site (e.g. conference room).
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
	[Woven(typeof(osm_room.RealmHelper))]
	public class osm_room : RealmObject, I.ICompanyTable, I.ITableWithID, ITableObject, I.ITableWithCreatorId, I.ITableWithNew, I.IEditableTable
	{
		/// <summary>
		/// These fields hold values only while the object is unmanaged. Once it is added to a
		/// Realm, the properties read and write the database instead, and CopyToRealm moves these
		/// values across.
		/// </summary>
		private Int64 _id;
		private System.String _uid;
		private company _company_id;
		private short _order_nr;
		private c_incident _c_incident_id;
		private System.String _name;
		private System.String _note;
		private System.DateTimeOffset _create_date;
		private user _creator_user_id;
		private address _creator_address_id;
		private System.DateTimeOffset _app_modified_date;
		private delete_journal _delete_journal_id;

		/// <summary>
		/// This is not persisted. The value lives only on this instance, and CopyToRealm does not
		/// carry it over.
		/// </summary>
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
				// Realm raises change notifications for managed objects itself, so only the
				// unmanaged branch raises PropertyChanged by hand.
				if (IsManaged) this.SetRealmIntegerValue<Int64>("id", value);
				else { this._id = value; this.RaisePropertyChanged("id"); }
			}
		}

		/// <summary>"uid"
		///Assigned unique id.
		///
		/// unique*: no duplicates allowed. Identification possible. Must be provided with POST. Is taken from id_map if not provided.</summary>
		[Preserve, WovenProperty, Indexed]
		public System.String uid {
			get { return IsManaged ? this.GetStringValue("uid") : this._uid; }
			set {
				if (IsManaged) this.SetStringValue("uid", value);
				else { this._uid = value; this.RaisePropertyChanged("uid"); }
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

		/// <summary>"order_nr"
		///For tables that get rendered into lists and start out with an order from 0 to next higher number ascendingly, it specifies the position of the table data row.
		///
		///Every table starts with 0..n with equal steps between.</summary>
		[Preserve, WovenProperty]
		public short order_nr {
			get { return IsManaged ? (Int16)this.GetRealmIntegerValue<short>("order_nr") : this._order_nr; }
			set {
				if (IsManaged) this.SetRealmIntegerValue<short>("order_nr", value);
				else { this._order_nr = value; this.RaisePropertyChanged("order_nr"); }
			}
		}

		/// <summary>"c_incident_id"
		///Potential causes and other references for incidents, such as one or more rooms in a building.</summary>
		[Preserve, WovenProperty]
		public c_incident c_incident_id {
			get { return IsManaged ? this.GetObjectValue<c_incident>("c_incident_id") : this._c_incident_id; }
			set {
				if (IsManaged) this.SetObjectValue<c_incident>("c_incident_id", value);
				else { this._c_incident_id = value; this.RaisePropertyChanged("c_incident_id"); }
			}
		}

		/// <summary>"name"
		///Name of the room.</summary>
		[Preserve, WovenProperty, Indexed]
		public System.String name {
			get { return IsManaged ? this.GetStringValue("name") : this._name; }
			set {
				if (IsManaged) this.SetStringValue("name", value);
				else { this._name = value; this.RaisePropertyChanged("name"); }
			}
		}

		/// <summary>"name_text_color"
		///HTML color for display of the name property.
		///
		///returns the text color depending on the id - is used for the Name label in a cell</summary>
		public System.String name_text_color {
			// This is computed from id and has no stored column. Id 0 (the "Select item..." entry)
			// gets "#4F8CC9"; every other id, including negative ones, gets "#1a1a1a".
			get { return this.id == 0 ? "#4F8CC9" : "#1a1a1a"; }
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

		/// <summary>"create_date"
		///Timestamp of record creation. May be empty for sample data.
		///
		///May or may not be provided with POST or PUT. Is taken when PUT or POST received when omitted.</summary>
		[Preserve, WovenProperty]
		public System.DateTimeOffset create_date {
			get { return IsManaged ? this.GetDateTimeOffsetValue("create_date") : this._create_date; }
			set {
				if (IsManaged) this.SetDateTimeOffsetValue("create_date", value);
				else { this._create_date = value; this.RaisePropertyChanged("create_date"); }
			}
		}

		/// <summary>"creator_user_id"
		///Which user created the record. May be empty for historic data.
		///
		///May or may not be provided with POST or PUT. Is taken from user_assigned_key_table when omitted.</summary>
		[Preserve, WovenProperty]
		public user creator_user_id {
			get { return IsManaged ? this.GetObjectValue<user>("creator_user_id") : this._creator_user_id; }
			set {
				if (IsManaged) this.SetObjectValue<user>("creator_user_id", value);
				else { this._creator_user_id = value; this.RaisePropertyChanged("creator_user_id"); }
			}
		}

		/// <summary>"creator_address_id"
		///IT address of server from where and device from where this data record was created. It always refers to the server address. It is not the client IT address, because clients may borrow offline data from other servers (See v.offline_data).
		///
		///Must not be provided with POST. Is taken from the current http request.</summary>
		[Preserve, WovenProperty]
		public address creator_address_id {
			get { return IsManaged ? this.GetObjectValue<address>("creator_address_id") : this._creator_address_id; }
			set {
				if (IsManaged) this.SetObjectValue<address>("creator_address_id", value);
				else { this._creator_address_id = value; this.RaisePropertyChanged("creator_address_id"); }
			}
		}

		/// <summary>"app_modified_date"
		///Time of last data modification. May be empty for sample data.
		///
		///May or may not be provided with POST or PUT. Is taken when PUT or POST received when omitted.</summary>
		[Preserve, WovenProperty]
		public System.DateTimeOffset app_modified_date {
			get { return IsManaged ? this.GetDateTimeOffsetValue("app_modified_date") : this._app_modified_date; }
			set {
				if (IsManaged) this.SetDateTimeOffsetValue("app_modified_date", value);
				else { this._app_modified_date = value; this.RaisePropertyChanged("app_modified_date"); }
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
		public osm_room()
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
				return new osm_room();
			}

			[Preserve]
			public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
			{
				// The instance is already attached to a Realm here, so every assignment below goes
				// through the managed setter and writes to the database.
				var target = (osm_room)instance;

				// When skipDefaults is true, scalar fields still at their type default (0 or null)
				// are not written, so a stored value is kept instead of being overwritten by an
				// unset field.
				if (!skipDefaults || target._id != default(Int64))
					target.id = target._id;

				if (!skipDefaults || target._uid != default(System.String))
					target.uid = target._uid;

				// A link can only point at a managed object, so the related company is added
				// first, with update passed through, before the link is set.
				if (target._company_id != default(company))
					target.Realm.Add(target._company_id, update);
				// The link is assigned even when the field is null and regardless of skipDefaults,
				// so a null field clears an existing link.
				target.company_id = target._company_id;


				// An order_nr of 0 counts as default and is skipped when skipDefaults is true.
				if (!skipDefaults || target._order_nr != default(short))
					target.order_nr = target._order_nr;

				if (target._c_incident_id != default(c_incident))
					target.Realm.Add(target._c_incident_id, update);
				target.c_incident_id = target._c_incident_id;


				if (!skipDefaults || target._name != default(System.String))
					target.name = target._name;

				if (!skipDefaults || target._note != default(System.String))
					target.note = target._note;

				// Dates are written unconditionally, so an unset field stores
				// default(DateTimeOffset) even when skipDefaults is true.
				target.create_date = target._create_date;

				if (target._creator_user_id != default(user))
					target.Realm.Add(target._creator_user_id, update);
				target.creator_user_id = target._creator_user_id;


				if (target._creator_address_id != default(address))
					target.Realm.Add(target._creator_address_id, update);
				target.creator_address_id = target._creator_address_id;


				target.app_modified_date = target._app_modified_date;

				// This follows the same rule as company_id: the journal entry is added before
				// linking, and a null field clears the link.
				if (target._delete_journal_id != default(delete_journal))
					target.Realm.Add(target._delete_journal_id, update);
				target.delete_journal_id = target._delete_journal_id;
			}

			[Preserve]
			public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
			{
				// No primary key value is reported; id is declared as indexed, not as a primary
				// key.
				value = null;
				return false;
			}
		}
	}
}
