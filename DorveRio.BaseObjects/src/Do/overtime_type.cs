namespace DorveRio.Do
{
	using System;
	using System.Runtime.CompilerServices;

	using Calnotor;
	using Common = Calnotor.Common;
	using Calnotor.ERP.Shared;
	using Calnotor.TableObjects;

	using I = DorveRio.BaseObjects.Base;

	using Realms;
	using Realms.Weaving;

	/// <summary>overtime_type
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
	[Woven(typeof(overtime_type.RealmHelper))]
	public class overtime_type : RealmObject, I.IPublicTable, I.ITableWithID, ITableObject
	{
		/// <summary>
		/// These fields hold values only while the object is unmanaged. Once it is managed, the
		/// properties go to the database, and CopyToRealm copies these values in.
		/// </summary>
		private Int64 _id;
		private System.String _name;
		private System.String _compensation_helper;
		private System.String _applicable_helper;
		private System.Double _employee_surcharge_percent;
		private System.Double _customer_surcharge_percent;
		private System.String _builtin_type_helper;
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
				// Only the unmanaged branch raises PropertyChanged; managed objects are notified
				// by Realm.
				if (IsManaged) this.SetRealmIntegerValue<Int64>("id", value);
				else { this._id = value; this.RaisePropertyChanged("id"); }
			}
		}

		/// <summary>"name"
		///Name of the overtime type.</summary>
		[Preserve, WovenProperty]
		public System.String name {
			get { return IsManaged ? this.GetStringValue("name") : this._name; }
			set {
				if (IsManaged) this.SetStringValue("name", value);
				else { this._name = value; this.RaisePropertyChanged("name"); }
			}
		}

		/// <summary>"compensation"
		///Overtime compensation type.</summary>
		[Ignored]
		public OvertimeCompensationType compensation {
			// The enum itself is not stored. It is parsed by name from compensation_helper on
			// every read, and the setter writes the member name, so renaming an enum member
			// changes what older rows contain.
			get { return Common.Types.EnumParseName<OvertimeCompensationType>(this.compensation_helper, false); }
			set { this.compensation_helper = value.ToString(); }
		}

		/// <summary>"compensation_helper"
		/// Helper property for local db</summary>
		[Preserve, WovenProperty]
		public System.String compensation_helper {
			get { return IsManaged ? this.GetStringValue("compensation_helper") : this._compensation_helper; }
			set {
				if (IsManaged) this.SetStringValue("compensation_helper", value);
				else { this._compensation_helper = value; this.RaisePropertyChanged("compensation_helper"); }
			}
		}

		/// <summary>"applicable"
		///Main overtime type applicable in this context.</summary>
		[Ignored]
		public OvertimeApplicableType applicable {
			// This uses the same name-based storage as compensation, backed by applicable_helper.
			get { return Common.Types.EnumParseName<OvertimeApplicableType>(this.applicable_helper, false); }
			set { this.applicable_helper = value.ToString(); }
		}

		/// <summary>"applicable_helper"
		/// Helper property for local db</summary>
		[Preserve, WovenProperty]
		public System.String applicable_helper {
			get { return IsManaged ? this.GetStringValue("applicable_helper") : this._applicable_helper; }
			set {
				if (IsManaged) this.SetStringValue("applicable_helper", value);
				else { this._applicable_helper = value; this.RaisePropertyChanged("applicable_helper"); }
			}
		}

		/// <summary>"employee_surcharge_percent"
		///Additional surcharge percentage paid to the employee.</summary>
		[Preserve, WovenProperty]
		public System.Double employee_surcharge_percent {
			get { return IsManaged ? this.GetDoubleValue("employee_surcharge_percent") : this._employee_surcharge_percent; }
			set {
				if (IsManaged) this.SetDoubleValue("employee_surcharge_percent", value);
				else { this._employee_surcharge_percent = value; this.RaisePropertyChanged("employee_surcharge_percent"); }
			}
		}

		/// <summary>"customer_surcharge_percent"
		///Additional surcharge percentage paid by the customer.</summary>
		[Preserve, WovenProperty]
		public System.Double customer_surcharge_percent {
			get { return IsManaged ? this.GetDoubleValue("customer_surcharge_percent") : this._customer_surcharge_percent; }
			set {
				if (IsManaged) this.SetDoubleValue("customer_surcharge_percent", value);
				else { this._customer_surcharge_percent = value; this.RaisePropertyChanged("customer_surcharge_percent"); }
			}
		}

		/// <summary>"builtin_type"
		///Possible built-in types for Overtime type.</summary>
		[Ignored]
		public OvertimeTypeBuiltinType? builtin_type {
			get {
				// This uses the same name-based storage as compensation, backed by
				// builtin_type_helper.
				if (string.IsNullOrEmpty(this.builtin_type_helper)) return null;
				return Common.Types.EnumParseName<OvertimeTypeBuiltinType>(this.builtin_type_helper, false);
			} set {
				this.builtin_type_helper = value.ToString();
			}
		}

		/// <summary>"builtin_type_helper"
		/// Helper property for local db</summary>
		[Preserve, WovenProperty]
		public System.String builtin_type_helper {
			get { return IsManaged ? this.GetStringValue("builtin_type_helper") : this._builtin_type_helper; }
			set {
				if (IsManaged) this.SetStringValue("builtin_type_helper", value);
				else { this._builtin_type_helper = value; this.RaisePropertyChanged("builtin_type_helper"); }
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
		public overtime_type()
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
				return new overtime_type();
			}

			[Preserve]
			public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
			{
				// The instance is already managed here, so each assignment below writes to the
				// database.
				var target = (overtime_type)instance;

				// When skipDefaults is true, fields at their type default are not written. For
				// example, a surcharge of 0.0 or a null helper string keeps whatever is already
				// stored.
				if (!skipDefaults || target._id != default(Int64))
					target.id = target._id;

				if (!skipDefaults || target._name != default(System.String))
					target.name = target._name;

				if (!skipDefaults || target._compensation_helper != default(System.String))
					target.compensation_helper = target._compensation_helper;

				if (!skipDefaults || target._applicable_helper != default(System.String))
					target.applicable_helper = target._applicable_helper;

				if (!skipDefaults || target._employee_surcharge_percent != default(System.Double))
					target.employee_surcharge_percent = target._employee_surcharge_percent;

				if (!skipDefaults || target._customer_surcharge_percent != default(System.Double))
					target.customer_surcharge_percent = target._customer_surcharge_percent;

				if (!skipDefaults || target._builtin_type_helper != default(System.String))
					target.builtin_type_helper = target._builtin_type_helper;

				// The journal entry must be managed before it can be linked, so it is added first,
				// with update passed through.
				if (target._delete_journal_id != default(delete_journal))
					target.Realm.Add(target._delete_journal_id, update);
				// This is assigned even when null and regardless of skipDefaults, so a null field
				// clears an existing link.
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
