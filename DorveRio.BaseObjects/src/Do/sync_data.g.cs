namespace DorveRio.Do
{
	using Realms;
	using Calnotor.TableObjects;
	using DorveRio.BaseObjects.Base;

	[Realms.Preserve(AllMembers = true)]
	[Realms.Woven(typeof(sync_data.RealmHelper))]
	public class sync_data : RealmObject, ILocalAppTable, ITableObject
	{
		private string _name;
		private System.DateTimeOffset _last_fetch;
		private System.DateTimeOffset _last_push;

		[Ignored]
		public ITableRepository Repository { get; internal set; }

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
		public System.DateTimeOffset last_fetch
		{
			get => IsManaged ? this.GetDateTimeOffsetValue("last_fetch") : this._last_fetch;
			set
			{
				if (!IsManaged)
				{
					this._last_fetch = value;
					this.RaisePropertyChanged("last_fetch");
				}
				else
				{
					this.SetDateTimeOffsetValue("last_fetch", value);
				}
			}
		}

		[Preserve]
		[Realms.WovenProperty()]
		public System.DateTimeOffset last_push
		{
			get => IsManaged ? this.GetDateTimeOffsetValue("last_push") : this._last_push;
			set
			{
				if (!IsManaged)
				{
					this._last_push = value;
					this.RaisePropertyChanged("last_push");
				}
				else
				{
					this.SetDateTimeOffsetValue("last_push", value);
				}
			}
		}

		[Preserve]
		public sync_data()
		{
		}
		
		private class RealmHelper : Realms.Weaving.IRealmObjectHelper
		{
			public Realms.RealmObject CreateInstance() => new sync_data();
			
			[Preserve]
			public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
			{
				var realmObject = (sync_data) instance;
				if (!skipDefaults || realmObject._name != null)
				{
					realmObject.name = realmObject._name;
				}

				realmObject.last_fetch = realmObject._last_fetch;
				realmObject.last_push = realmObject._last_push;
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
