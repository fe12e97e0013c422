namespace DorveRio.Do
{
	using Realms;
	using Calnotor.TableObjects;
	using DorveRio.BaseObjects.Base;

	[Realms.Preserve(AllMembers = true)]
	[Realms.Woven(typeof(stock_place.RealmHelper))]
	public class stock_place : RealmObject, ICompanyTable, ITableWithID, ITableObject
	{
		private long _id;
		private company _company_id;
		private stock _stock_id;
		private string _name;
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
		public stock stock_id
		{
			get => IsManaged ? this.GetObjectValue<stock>("stock_id") : this._stock_id;
			set
			{
				if (!IsManaged)
				{
					this._stock_id = value;
					this.RaisePropertyChanged("stock_id");
				}
				else
				{
					this.SetObjectValue<stock>("stock_id", value);
				}
			}
		}

		[Preserve]
		[Realms.WovenProperty()]
		public string name
		{
			get => IsManaged ? this.GetStringValue("name") : this._name;
			set
			{
				if (!IsManaged)
				{
					this._name = value;
					this.RaisePropertyChanged("name");
				}
				else
				{
					this.SetStringValue("name", value);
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
		public stock_place()
		{
		}
		
		private class RealmHelper : Realms.Weaving.IRealmObjectHelper
		{
			public Realms.RealmObject CreateInstance() => new stock_place();

			[Preserve]
			public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
			{
				var realmObject = (stock_place) instance;

				if (!skipDefaults || realmObject._id != 0L)
				{
					realmObject.id = realmObject._id;
				}

				if (realmObject._company_id != null)
				{
					realmObject.Realm.Add(realmObject._company_id, update);
				}
				realmObject.company_id = realmObject._company_id;

				if (realmObject._stock_id != null)
				{
					realmObject.Realm.Add(realmObject._stock_id, update);
				}
				realmObject.stock_id = realmObject._stock_id;

				if (!skipDefaults || realmObject._name != null)
				{
					realmObject.name = realmObject._name;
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
