/*
 * Maps an address record onto a Realm object, with plain in-memory fields used until the object is
 * added to a Realm. Each woven property checks IsManaged: managed instances read and write the
 * Realm storage, and unmanaged ones use a private backing field and raise PropertyChanged. The
 * country and type enums are kept as strings in the helper columns and parsed on every read. When
 * an instance is added, the nested RealmHelper copies the backing fields through the public
 * setters and adds linked contacts, users, addresses and journal entries before linking them. The
 * helper reports no primary key.
 */
using Realms;
using Realms.Weaving;
using DorveRio.BaseObjects.Base;
using System;
using System.Collections.Generic;
using Calnotor;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
	/// <summary>
	/// The Woven attribute ties the class to the nested RealmHelper, which creates instances and
	/// copies unmanaged values into storage.
	/// </summary>
	[Preserve(AllMembers = true)]
	[Woven(typeof(RealmHelper))]
	public class address : RealmObject, IPublicTable, ITableWithID, ITableWithCreatorId, ITableWithNew, IEditableTable
	{
		/// <summary>
		/// Not persisted, and only code in this assembly can assign it.
		/// </summary>
		[Ignored]
		public ITableRepository Repository { get; internal set; }

		/// <summary>
		/// Backing fields hold values only while the object is unmanaged; once it is managed, the
		/// getters ignore them.
		/// </summary>
		private long _id;
		[Indexed, Preserve, WovenProperty]
		public long id
		{
			// A managed object reads the stored column by name, and an unmanaged one returns the
			// backing field.
			get { return this.IsManaged ? (long)this.GetRealmIntegerValue<long>(@"id") : this._id; }
			// Only the unmanaged branch raises PropertyChanged here. Managed writes go straight to
			// the Realm, which requires an open write transaction.
			set { if (this.IsManaged) this.SetRealmIntegerValue<long>(@"id", value); else { this._id = value; RaisePropertyChanged("id"); } }
		}

		private string _uid;
		[Indexed, Preserve, WovenProperty]
		public string uid
		{
			get { return this.IsManaged ? this.GetStringValue(@"uid") : this._uid; }
			set { if (this.IsManaged) this.SetStringValue(@"uid", value); else { this._uid = value; RaisePropertyChanged("uid"); } }
		}

		private string _searchkey;
		[Preserve, WovenProperty]
		public string searchkey
		{
			get { return this.IsManaged ? this.GetStringValue(@"searchkey") : this._searchkey; }
			set { if (this.IsManaged) this.SetStringValue(@"searchkey", value); else { this._searchkey = value; RaisePropertyChanged("searchkey"); } }
		}

		private string _title;
		[Preserve, WovenProperty]
		public string title
		{
			get { return this.IsManaged ? this.GetStringValue(@"title") : this._title; }
			set { if (this.IsManaged) this.SetStringValue(@"title", value); else { this._title = value; RaisePropertyChanged("title"); } }
		}
		
		/// <summary>
		/// Unlike the other string fields, this one starts as an empty string rather than null.
		/// Because it is not null, CopyToRealm writes it even when skipDefaults is set.
		/// </summary>
		private string _forename = string.Empty;
		[Indexed, Preserve, WovenProperty]
		public string forename
		{
			get { return this.IsManaged ? this.GetStringValue(@"forename") : this._forename; }
			set { if (this.IsManaged) this.SetStringValue(@"forename", value); else { this._forename = value; RaisePropertyChanged("forename"); } }
		}

		private string _name;
		[Indexed, Preserve, WovenProperty]
		public string name
		{
			get { return this.IsManaged ? this.GetStringValue(@"name") : this._name; }
			set { if (this.IsManaged) this.SetStringValue(@"name", value); else { this._name = value; RaisePropertyChanged("name"); } }
		}
		
		private string _name2;
		[Preserve, WovenProperty]
		public string name2
		{
			get { return this.IsManaged ? this.GetStringValue(@"name2") : this._name2; }
			set { if (this.IsManaged) this.SetStringValue(@"name2", value); else { this._name2 = value; RaisePropertyChanged("name2"); } }
		}
		
		private string _name3;
		[Preserve, WovenProperty]
		public string name3
		{
			get { return this.IsManaged ? this.GetStringValue(@"name3") : this._name3; }
			set { if (this.IsManaged) this.SetStringValue(@"name3", value); else { this._name3 = value; RaisePropertyChanged("name3"); } }
		}

		public string full_name
		{
			get
			{
				// Builds the name from title, then forename (only for persons), then name,
				// trimming after each join. For example, a person with a null title, forename
				// "Ann" and name "Lee" gives " Ann", trimmed to "Ann", then "Ann Lee". With every
				// part null the result is an empty string.
				string rtn = title;
				if (type == AddressType.Person)
					rtn = (rtn + " " + forename).Trim();

				rtn = (rtn + " " + name).Trim();

				return rtn;
			}
		}

		public string plane_name
		{
			get
			{
				// Gives forename and name for persons, and name alone otherwise. The non-person
				// branch is not trimmed and can return null.
				string rtn = name;
				if (type == AddressType.Person)
					rtn = (forename + " " + rtn).Trim();
				return rtn;
			}
		}

		private string _street;
		[Indexed, Preserve, WovenProperty]
		public string street
		{
			get { return this.IsManaged ? this.GetStringValue(@"street") : this._street; }
			set { if (this.IsManaged) this.SetStringValue(@"street", value); else { this._street = value; RaisePropertyChanged("street"); } }
		}

		private string _zipcode;
		[Indexed, Preserve, WovenProperty]
		public string zipcode
		{
			get { return this.IsManaged ? this.GetStringValue(@"zipcode") : this._zipcode; }
			set { if (this.IsManaged) this.SetStringValue(@"zipcode", value); else { this._zipcode = value; RaisePropertyChanged("zipcode"); } }
		}

		private string _city;
		[Indexed, Preserve, WovenProperty]
		public string city
		{
			get { return this.IsManaged ? this.GetStringValue(@"city") : this._city; }
			set { if (this.IsManaged) this.SetStringValue(@"city", value); else { this._city = value; RaisePropertyChanged("city"); } }
		}

		/// <summary>
		/// A null or empty country_helper reads as null. On write, Convert.ToString of a null
		/// nullable enum yields an empty string, so null round-trips as null.
		/// </summary>
		[Ignored]
		public CountryType? country { get { return String.IsNullOrEmpty(country_helper) ? (CountryType?)null : Calnotor.Common.Types.EnumParseName<CountryType>(country_helper, false); } set { country_helper = Convert.ToString(value);  } }
		
		private string _country_helper;
		[Preserve, WovenProperty]
		public string country_helper
		{
			get { return this.IsManaged ? this.GetStringValue(@"country_helper") : this._country_helper; }
			set { if (this.IsManaged) this.SetStringValue(@"country_helper", value); else { this._country_helper = value; RaisePropertyChanged("country_helper"); } }
		}

		/// <summary>
		/// Nullable ToString on a null value yields an empty string, so clearing the type stores ""
		/// and reads back as null. Other values are stored by enum name.
		/// </summary>
		[Ignored]
		public AddressType? type { get { return String.IsNullOrEmpty(type_helper) ? (AddressType?)null : Calnotor.Common.Types.EnumParseName<AddressType>(type_helper, false); } set { type_helper = value.ToString(); } }

		private string _type_helper;
		[Preserve, WovenProperty]
		public string type_helper
		{
			get { return this.IsManaged ? this.GetStringValue(@"type_helper") : this._type_helper; }
			set { if (this.IsManaged) this.SetStringValue(@"type_helper", value); else { this._type_helper = value; RaisePropertyChanged("type_helper"); } }
		}

		[Ignored]
		public string full_city
		{
			get
			{
				// A null country or part concatenates as empty text, and Trim only strips outer
				// spaces. A missing zipcode between country and city leaves a double space inside
				// the result.
				return (country + " " + zipcode + " " + city).Trim();
			}
		}

		private string _pobox;
		[Preserve, WovenProperty]
		public string pobox
		{
			get { return this.IsManaged ? this.GetStringValue(@"pobox") : this._pobox; }
			set { if (this.IsManaged) this.SetStringValue(@"pobox", value); else { this._pobox = value; RaisePropertyChanged("pobox"); } }
		}

		private string _pobox_zipcode;
		[Preserve, WovenProperty]
		public string pobox_zipcode
		{
			get { return this.IsManaged ? this.GetStringValue(@"pobox_zipcode") : this._pobox_zipcode; }
			set { if (this.IsManaged) this.SetStringValue(@"pobox_zipcode", value); else { this._pobox_zipcode = value; RaisePropertyChanged("pobox_zipcode"); } }
		}

		private string _letter_salutation;
		[Preserve, WovenProperty]
		public string letter_salutation
		{
			get { return this.IsManaged ? this.GetStringValue(@"letter_salutation") : this._letter_salutation; }
			set { if (this.IsManaged) this.SetStringValue(@"letter_salutation", value); else { this._letter_salutation = value; RaisePropertyChanged("letter_salutation"); } }
		}

		private string _note;
		[Preserve, WovenProperty]
		public string note
		{
			get { return this.IsManaged ? this.GetStringValue(@"note") : this._note; }
			set { if (this.IsManaged) this.SetStringValue(@"note", value); else { this._note = value; RaisePropertyChanged("note"); } }
		}

		private string _vatid;
		[Preserve, WovenProperty]
		public string vatid
		{
			get { return this.IsManaged ? this.GetStringValue(@"vatid") : this._vatid; }
			set { if (this.IsManaged) this.SetStringValue(@"vatid", value); else { this._vatid = value; RaisePropertyChanged("vatid"); } }
		}

		private string _branche;
		[Preserve, WovenProperty]
		public string branche
		{
			get { return this.IsManaged ? this.GetStringValue(@"branche") : this._branche; }
			set { if (this.IsManaged) this.SetStringValue(@"branche", value); else { this._branche = value; RaisePropertyChanged("branche"); } }
		}

		/// <summary>
		/// A link to another stored object rather than a numeric key. CopyToRealm adds the contact
		/// to the Realm before assigning it.
		/// </summary>
		private address_contact _phone_address_contact_id;
		[Preserve, WovenProperty]
		public address_contact phone_address_contact_id
		{
			get { return this.IsManaged ? this.GetObjectValue<address_contact>(@"phone_address_contact_id") : this._phone_address_contact_id; }
			set { if (this.IsManaged) this.SetObjectValue<address_contact>(@"phone_address_contact_id", value); else { this._phone_address_contact_id = value; RaisePropertyChanged("phone_address_contact_id"); } }
		}
		
		private address_contact _mobile_address_contact_id;
		[Preserve, WovenProperty]
		public address_contact mobile_address_contact_id
		{
			get { return this.IsManaged ? this.GetObjectValue<address_contact>(@"mobile_address_contact_id") : this._mobile_address_contact_id; }
			set { if (this.IsManaged) this.SetObjectValue<address_contact>(@"mobile_address_contact_id", value); else { this._mobile_address_contact_id = value; RaisePropertyChanged("mobile_address_contact_id"); } }
		}
		
		private address_contact _email_address_contact_id;
		[Preserve, WovenProperty]
		public address_contact email_address_contact_id
		{
			get { return this.IsManaged ? this.GetObjectValue<address_contact>(@"email_address_contact_id") : this._email_address_contact_id; }
			set { if (this.IsManaged) this.SetObjectValue<address_contact>(@"email_address_contact_id", value); else { this._email_address_contact_id = value; RaisePropertyChanged("email_address_contact_id"); } }
		}

		/// <summary>
		/// Value type with no null state. CopyToRealm writes it even when skipDefaults is set.
		/// </summary>
		private DateTimeOffset _create_date;
		[Preserve, WovenProperty]
		public DateTimeOffset create_date
		{
			get { return this.IsManaged ? this.GetDateTimeOffsetValue(@"create_date") : this._create_date; }
			set { if (this.IsManaged) this.SetDateTimeOffsetValue(@"create_date", value); else { this._create_date = value; RaisePropertyChanged("create_date"); } }
		}

		private user _creator_user_id;
		[Preserve, WovenProperty]
		public user creator_user_id
		{
			get { return this.IsManaged ? this.GetObjectValue<user>(@"creator_user_id") : this._creator_user_id; }
			set { if (this.IsManaged) this.SetObjectValue<user>(@"creator_user_id", value); else { this._creator_user_id = value; RaisePropertyChanged("creator_user_id"); } }
		}

		private address _creator_address_id;
		[Preserve, WovenProperty]
		public address creator_address_id
		{
			get { return this.IsManaged ? this.GetObjectValue<address>(@"creator_address_id") : this._creator_address_id; }
			set { if (this.IsManaged) this.SetObjectValue<address>(@"creator_address_id", value); else { this._creator_address_id = value; RaisePropertyChanged("creator_address_id"); } }
		}

		private DateTimeOffset _app_modified_date;
		[Preserve, WovenProperty]
		public DateTimeOffset app_modified_date
		{
			get { return this.IsManaged ? this.GetDateTimeOffsetValue(@"app_modified_date") : this._app_modified_date; }
			set { if (this.IsManaged) this.SetDateTimeOffsetValue(@"app_modified_date", value); else { this._app_modified_date = value; RaisePropertyChanged("app_modified_date"); } }
		}

		/// <summary>
		/// Cache for the list. It holds a plain List while unmanaged, and the Realm-backed list
		/// after CopyToRealm resets it.
		/// </summary>
		private IList<address_contact> _address_contact_list;
		[Preserve, WovenProperty]
		public IList<address_contact> address_contact_list
		{
			get
			{
				// The list is created on first access and then reused. The property has no setter,
				// so callers fill it through Add.
				if (this._address_contact_list == null)
					this._address_contact_list = this.IsManaged ? this.GetListValue<address_contact>(@"address_contact_list") : new List<address_contact>();
				return this._address_contact_list;
			}
		}

		private delete_journal _delete_journal_id;
		[Preserve, WovenProperty]
		public delete_journal delete_journal_id
		{
			get { return this.IsManaged ? this.GetObjectValue<delete_journal>(@"delete_journal_id") : this._delete_journal_id; }
			set { if (this.IsManaged) this.SetObjectValue<delete_journal>(@"delete_journal_id", value); else { this._delete_journal_id = value; RaisePropertyChanged("delete_journal_id"); } }
		}

		/// <summary>
		/// Parameterless constructor used by RealmHelper.CreateInstance.
		/// </summary>
		[Preserve]
		public address()
		{
		}

		/// <summary>
		/// Per-class helper that Realm uses to create address instances and to copy unmanaged state
		/// into storage.
		/// </summary>
		private class RealmHelper : IRealmObjectHelper
		{
			[Preserve]
			public RealmHelper()
			{
			}

			public RealmObject CreateInstance()
			{
				return new address();
			}

			[Preserve]
			public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
			{
				address obj = (address)instance;

				// When skipDefaults is true, default values are not written: an id of 0 and null
				// strings are left untouched. When it is false, every scalar is written, nulls
				// included.
				if (!skipDefaults || obj._id != 0L) obj.id = obj._id;
				if (!skipDefaults || obj._uid != null) obj.uid = obj._uid;
				if (!skipDefaults || obj._searchkey != null) obj.searchkey = obj._searchkey;
				if (!skipDefaults || obj._title != null) obj.title = obj._title;
				if (!skipDefaults || obj._forename != null) obj.forename = obj._forename;
				if (!skipDefaults || obj._name != null) obj.name = obj._name;
				if (!skipDefaults || obj._name2 != null) obj.name2 = obj._name2;
				if (!skipDefaults || obj._name3 != null) obj.name3 = obj._name3;
				if (!skipDefaults || obj._street != null) obj.street = obj._street;
				if (!skipDefaults || obj._zipcode != null) obj.zipcode = obj._zipcode;
				if (!skipDefaults || obj._city != null) obj.city = obj._city;
				if (!skipDefaults || obj._country_helper != null) obj.country_helper = obj._country_helper;
				if (!skipDefaults || obj._type_helper != null) obj.type_helper = obj._type_helper;
				if (!skipDefaults || obj._pobox != null) obj.pobox = obj._pobox;
				if (!skipDefaults || obj._pobox_zipcode != null) obj.pobox_zipcode = obj._pobox_zipcode;
				if (!skipDefaults || obj._letter_salutation != null) obj.letter_salutation = obj._letter_salutation;
				if (!skipDefaults || obj._note != null) obj.note = obj._note;
				if (!skipDefaults || obj._vatid != null) obj.vatid = obj._vatid;
				if (!skipDefaults || obj._branche != null) obj.branche = obj._branche;

				// Each linked object is added to the same Realm first, passing the update flag, so
				// the link never points at an unmanaged instance. The assignment runs even when
				// the field is null, which clears any stored link whatever skipDefaults says.
				if ((object)obj._phone_address_contact_id != null) obj.Realm.Add<address_contact>(obj._phone_address_contact_id, update);
				obj.phone_address_contact_id = obj._phone_address_contact_id;
				if ((object)obj._mobile_address_contact_id != null) obj.Realm.Add<address_contact>(obj._mobile_address_contact_id, update);
				obj.mobile_address_contact_id = obj._mobile_address_contact_id;
				if ((object)obj._email_address_contact_id != null) obj.Realm.Add<address_contact>(obj._email_address_contact_id, update);
				obj.email_address_contact_id = obj._email_address_contact_id;

				// Dates are copied unconditionally.
				obj.create_date = obj._create_date;

				// The creator user and creator address follow the same add-then-link order as the
				// contacts.
				if ((object)obj._creator_user_id != null) obj.Realm.Add<user>(obj._creator_user_id, update);
				obj.creator_user_id = obj._creator_user_id;
				if ((object)obj._creator_address_id != null) obj.Realm.Add<address>(obj._creator_address_id, update);
				obj.creator_address_id = obj._creator_address_id;

				obj.app_modified_date = obj._app_modified_date;

				// The list is processed unless defaults are skipped and the list was never
				// touched.
				if (!skipDefaults || obj._address_contact_list != null)
				{
					IList<address_contact> contacts = obj._address_contact_list;
					// Clearing the cache makes the next getter call fetch the Realm-backed list.
					// Without this, Clear and Add below would act on the caller's own List instead
					// of storage.
					obj._address_contact_list = null;
					// The stored list is emptied only when defaults are not skipped. With
					// skipDefaults, new contacts are appended to whatever the list already holds.
					if (!skipDefaults)
						obj.address_contact_list.Clear();
					if (contacts != null)
					{
						for (int index = 0; index < contacts.Count; index++)
						{
							// Each contact is added to the Realm before it is appended to the
							// managed list, in its original order.
							obj.Realm.Add<address_contact>(contacts[index], update);
							obj.address_contact_list.Add(contacts[index]);
						}
					}
				}

				// The delete journal link follows the same add-then-assign rule, and it is also
				// cleared when null.
				if ((object)obj._delete_journal_id != null) obj.Realm.Add<delete_journal>(obj._delete_journal_id, update);
				obj.delete_journal_id = obj._delete_journal_id;
			}

			[Preserve]
			public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
			{
				value = null;
				return false;
			}
		}
	}
}
