namespace DorveRio.Do
{
	using Realms;
	using Calnotor.TableObjects;
	using DorveRio.BaseObjects.Base;

	[Realms.Preserve(AllMembers = true)]
	[Realms.Woven(typeof(supplier.RealmHelper))]
	public class supplier : RealmObject, ICompanyTable, ITableWithID, ITableObject
	{
		private long _id;
		private company _company_id;
		private address _address_id;
		private string _number;
		private delete_journal _delete_journal_id;
		
		[Ignored]
		public ITableRepository Repository { get; internal set; }
		
		[Realms.Indexed()]
		[Preserve]
		[Realms.WovenProperty()]
		public long id
		{
			get => IsManaged ? (long)this.GetRealmIntegerValue<long>("id") : this._id;
			set
			{
				if (!IsManaged)
				{
					this._id = value;
					this.RaisePropertyChanged("id");
				}
				else
				{
					this.SetRealmIntegerValue<long>("id", value);
				}
			}
		}
		
		[Preserve]
		[Realms.WovenProperty()]
		public company company_id
		{
			get => IsManaged ? this.GetObjectValue<company>("company_id") : this._company_id;
			set
			{
				if (!IsManaged)
				{
					this._company_id = value;
					this.RaisePropertyChanged("company_id");
				}
				else
				{
					this.SetObjectValue<company>("company_id", value);
				}
			}
		}
		
		[Preserve]
		[Realms.WovenProperty()]
		public address address_id
		{
			get => IsManaged ? this.GetObjectValue<address>("address_id") : this._address_id;
			set
			{
				if (!IsManaged)
				{
					this._address_id = value;
					this.RaisePropertyChanged("address_id");
				}
				else
				{
					this.SetObjectValue<address>("address_id", value);
				}
			}
		}
		
		[Preserve]
		[Realms.Indexed()]
		[Realms.WovenProperty()]
		public string number
		{
			get => IsManaged ? this.GetStringValue("number") : this._number;
			set
			{
				if (!IsManaged)
				{
					this._number = value;
					this.RaisePropertyChanged("number");
				}
				else
				{
					this.SetStringValue("number", value);
				}
			}
		}
		
		[Preserve]
		[Realms.WovenProperty()]
		public delete_journal delete_journal_id
		{
			get => IsManaged ? this.GetObjectValue<delete_journal>("delete_journal_id") : this._delete_journal_id;
			set
			{
				if (!IsManaged)
				{
					this._delete_journal_id = value;
					this.RaisePropertyChanged("delete_journal_id");
				}
				else
				{
					this.SetObjectValue<delete_journal>("delete_journal_id", value);
				}
			}
		}

		[Preserve]
		public supplier()
		{
		}
		
		private class RealmHelper : Realms.Weaving.IRealmObjectHelper
		{
			public Realms.RealmObject CreateInstance() => new supplier();
			
			[Preserve]
			public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
			{
				var realmObject = (supplier) instance;

				if (!skipDefaults || realmObject._id != 0L)
				{
					realmObject.id = realmObject._id;
				}

				if (realmObject._company_id != null)
				{
					realmObject.Realm.Add(realmObject._company_id, update);
				}
				realmObject.company_id = realmObject._company_id;

				if (realmObject._address_id != null)
				{
					realmObject.Realm.Add(realmObject._address_id, update);
				}
				realmObject.address_id = realmObject._address_id;
				if (!skipDefaults || realmObject._number != null)
				{
					realmObject.number = realmObject._number;
				}

				if (realmObject._delete_journal_id != null)
				{
					realmObject.Realm.Add(realmObject._delete_journal_id, update);
				}
				realmObject.delete_journal_id = realmObject._delete_journal_id;
			}
			
			[Preserve]
			public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
			{
				value = null;
				return false;
			}

			[Preserve]
			public RealmHelper()
			{
			}
		}
	}
}
