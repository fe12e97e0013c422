namespace DorveRio.Do
{
    using Realms;
    using Calnotor.TableObjects;
    using DorveRio.BaseObjects.Base;

    [Realms.Preserve(AllMembers = true)]
    [Realms.Woven(typeof(stock_pos.RealmHelper))]
    public class stock_pos : RealmObject, ICompanyTable, ITableWithID, ITableObject
    {
        private long _id;
        private company _company_id;
        private stock _stock_id;
        private stock_place _stock_place_id;
        private string _article_ident_numbers;
        private article _article_id;
        private article_unit _article_unit_id;
        private int _price_unit;
        private double _stock_quantity;
        private double _reserved_quantity;
        private double _buy_price;
        private double _sale_price;
        private double _safety_quantity;
        private delete_journal _delete_journal_id;

        [Ignored]
        public ITableRepository Repository { get; internal set; }

        [Indexed]
        [Preserve]
        [WovenProperty()]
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
        [WovenProperty()]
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
        [WovenProperty()]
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
        [WovenProperty()]
        public stock_place stock_place_id
        {
            get => IsManaged ? this.GetObjectValue<stock_place>("stock_place_id") : this._stock_place_id;
            set
            {
                if (!IsManaged)
                {
                    this._stock_place_id = value;
                    this.RaisePropertyChanged("stock_place_id");
                }
                else
                {
                    this.SetObjectValue<stock_place>("stock_place_id", value);
                }
            }
        }

        public string stock_place_name
        {
            get
            {
                if (this.stock_place_id == null)
                    return "";
                return this.stock_place_id.name;
            }
        }

        [Preserve]
        [WovenProperty()]
        public string article_ident_numbers
        {
            get => IsManaged ? this.GetStringValue("article_ident_numbers") : this._article_ident_numbers;
            set
            {
                if (!IsManaged)
                {
                    this._article_ident_numbers = value;
                    this.RaisePropertyChanged("article_ident_numbers");
                }
                else
                {
                    this.SetStringValue("article_ident_numbers", value);
                }
            }
        }

        [Preserve]
        [WovenProperty()]
        public article article_id
        {
            get => IsManaged ? this.GetObjectValue<article>("article_id") : this._article_id;
            set
            {
                if (!IsManaged)
                {
                    this._article_id = value;
                    this.RaisePropertyChanged("article_id");
                }
                else
                {
                    this.SetObjectValue<article>("article_id", value);
                }
            }
        }

        [Preserve]
        [WovenProperty()]
        public article_unit article_unit_id
        {
            get => IsManaged ? this.GetObjectValue<article_unit>("article_unit_id") : this._article_unit_id;
            set
            {
                if (!IsManaged)
                {
                    this._article_unit_id = value;
                    this.RaisePropertyChanged("article_unit_id");
                }
                else
                {
                    this.SetObjectValue<article_unit>("article_unit_id", value);
                }
            }
        }

        [Preserve]
        [WovenProperty()]
        public int price_unit
        {
            get => IsManaged ? (int)this.GetRealmIntegerValue<int>("price_unit") : this._price_unit;
            set
            {
                if (!IsManaged)
                {
                    this._price_unit = value;
                    this.RaisePropertyChanged("price_unit");
                }
                else
                {
                    this.SetRealmIntegerValue<int>("price_unit", value);
                }
            }
        }

        [Preserve]
        [WovenProperty()]
        public double stock_quantity
        {
            get => IsManaged ? this.GetDoubleValue("stock_quantity") : this._stock_quantity;
            set
            {
                if (!IsManaged)
                {
                    this._stock_quantity = value;
                    this.RaisePropertyChanged("stock_quantity");
                }
                else
                {
                    this.SetDoubleValue("stock_quantity", value);
                }
            }
        }

        [Preserve]
        [WovenProperty()]
        public double reserved_quantity
        {
            get => IsManaged ? this.GetDoubleValue("reserved_quantity") : this._reserved_quantity;
            set
            {
                if (!IsManaged)
                {
                    this._reserved_quantity = value;
                    this.RaisePropertyChanged("reserved_quantity");
                }
                else
                {
                    this.SetDoubleValue("reserved_quantity", value);
                }
            }
        }

        public double available_quantity
        {
            get => this.stock_quantity - this.reserved_quantity;
        }

        [Preserve]
        [WovenProperty()]
        public double buy_price
        {
            get => IsManaged ? this.GetDoubleValue("buy_price") : this._buy_price;
            set
            {
                if (!IsManaged)
                {
                    this._buy_price = value;
                    this.RaisePropertyChanged("buy_price");
                }
                else
                {
                    this.SetDoubleValue("buy_price", value);
                }
            }
        }

        [Preserve]
        [WovenProperty()]
        public double sale_price
        {
            get => IsManaged ? this.GetDoubleValue("sale_price") : this._sale_price;
            set
            {
                if (!IsManaged)
                {
                    this._sale_price = value;
                    this.RaisePropertyChanged("sale_price");
                }
                else
                {
                    this.SetDoubleValue("sale_price", value);
                }
            }
        }

        [Preserve]
        [WovenProperty()]
        public double safety_quantity
        {
            get => IsManaged ? this.GetDoubleValue("safety_quantity") : this._safety_quantity;
            set
            {
                if (!IsManaged)
                {
                    this._safety_quantity = value;
                    this.RaisePropertyChanged("safety_quantity");
                }
                else
                {
                    this.SetDoubleValue("safety_quantity", value);
                }
            }
        }

        [Preserve]
        [WovenProperty()]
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
        public stock_pos()
        {
        }
        
        private class RealmHelper : Realms.Weaving.IRealmObjectHelper
        {
            public Realms.RealmObject CreateInstance() => new stock_pos();

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                var realmObject = (stock_pos) instance;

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

                if (realmObject._stock_place_id != null)
                {
                    realmObject.Realm.Add(realmObject._stock_place_id, update);
                }
                realmObject.stock_place_id = realmObject._stock_place_id;

                if (!skipDefaults || realmObject._article_ident_numbers != null)
                {
                    realmObject.article_ident_numbers = realmObject._article_ident_numbers;
                }

                if (realmObject._article_id != null)
                {
                    realmObject.Realm.Add(realmObject._article_id, update);
                }
                realmObject.article_id = realmObject._article_id;

                if (realmObject._article_unit_id != null)
                {
                    realmObject.Realm.Add(realmObject._article_unit_id, update);
                }
                realmObject.article_unit_id = realmObject._article_unit_id;

                if (!skipDefaults || realmObject._price_unit != 0)
                {
                    realmObject.price_unit = realmObject._price_unit;
                }

                if (!skipDefaults || realmObject._stock_quantity != 0d)
                {
                    realmObject.stock_quantity = realmObject._stock_quantity;
                }

                if (!skipDefaults || realmObject._reserved_quantity != 0d)
                {
                    realmObject.reserved_quantity = realmObject._reserved_quantity;
                }

                if (!skipDefaults || realmObject._buy_price != 0d)
                {
                    realmObject.buy_price = realmObject._buy_price;
                }

                if (!skipDefaults || realmObject._sale_price != 0d)
                {
                    realmObject.sale_price = realmObject._sale_price;
                }

                if (!skipDefaults || realmObject._safety_quantity != 0d)
                {
                    realmObject.safety_quantity = realmObject._safety_quantity;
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
