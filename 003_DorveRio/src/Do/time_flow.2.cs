using System;
using Realms;
using DorveRio.BaseObjects.Base;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
  /// <summary>
  /// Material booking on a time_flow entry. Each persisted property follows one pattern: while the
  /// object is unmanaged, the value lives in the backing field and a change raises
  /// RaisePropertyChanged; once it is managed by Realm, reads and writes go to the Realm accessors
  /// and the backing field is no longer read. A value set before the object is added must therefore
  /// be copied into Realm when it is added, or it stays only in the field.
  /// </summary>
  [Preserve(AllMembers = true)]
  public class time_flow_article : RealmObject, ICompanyTable, ITableWithID, ITableObject, ITableWithNew, IEditableTable
  {
    /// <summary>
    /// Ignored keeps Repository out of the Realm schema, so it is not persisted and is empty again
    /// on any object read back from the database.
    /// </summary>
    [Ignored]
    public ITableRepository Repository { get; internal set; }

    #region id

    private long _id;
    /// <summary>
    /// id is indexed for lookups but is not a primary key, so Realm does not stop two records from
    /// sharing the same id.
    /// </summary>
    [Preserve]
    [Indexed]
    /// <summary>
    /// id
    /// </summary>
    public long id
    {
      get
      {
        // The value is read through the integer accessor with long as its type argument and then
        // cast, so the Realm column and this property both stay 64-bit.
        if (IsManaged) return (long)GetRealmIntegerValue<long>(nameof(id));
        else return _id;
      }
      set
      {
        // The unmanaged branch raises RaisePropertyChanged itself; for managed objects
        // notification is left to Realm, so the call here must not be repeated in the else branch.
        if (!IsManaged)
        {
          _id = value;
          RaisePropertyChanged(nameof(id));
        }
        else SetRealmIntegerValue<long>(nameof(id), value);
      }
    }

    #endregion
    #region uid

    /// <summary>
    /// uid is indexed but not a primary key, so Realm does not enforce uniqueness; duplicates have
    /// to be prevented by whoever writes these records.
    /// </summary>
    private string _uid;
    [Preserve]
    [Indexed]
    /// <summary>
    /// uid
    /// </summary>
    public string uid
    {
      get
      {
        if (IsManaged) return GetStringValue(nameof(uid));
        else return _uid;
      }
      set
      {
        if (!IsManaged)
        {
          _uid = value;
          RaisePropertyChanged(nameof(uid));
        }
        else SetStringValue(nameof(uid), value);
      }
    }

    #endregion
    #region company_id

    private company _company_id;
    [Preserve]
    /// <summary>
    /// company_id
    /// </summary>
    public company company_id
    {
      get
      {
        if (IsManaged) return GetObjectValue<company>(nameof(company_id));
        else return _company_id;
      }
      set
      {
        if (!IsManaged)
        {
          _company_id = value;
          RaisePropertyChanged(nameof(company_id));
        }
        else SetObjectValue(nameof(company_id), value);
      }
    }

    #endregion
    #region stock_id

    private stock _stock_id;
    [Preserve]
    /// <summary>
    /// stock_id
    /// </summary>
    public stock stock_id
    {
      get
      {
        if (IsManaged) return GetObjectValue<stock>(nameof(stock_id));
        else return _stock_id;
      }
      set
      {
        if (!IsManaged)
        {
          _stock_id = value;
          RaisePropertyChanged(nameof(stock_id));
        }
        else SetObjectValue(nameof(stock_id), value);
      }
    }

    #endregion
    #region article_id

    private article _article_id;
    [Preserve]
    /// <summary>
    /// article_id
    /// </summary>
    public article article_id
    {
      get
      {
        if (IsManaged) return GetObjectValue<article>(nameof(article_id));
        else return _article_id;
      }
      set
      {
        if (!IsManaged)
        {
          _article_id = value;
          RaisePropertyChanged(nameof(article_id));
        }
        else SetObjectValue(nameof(article_id), value);
      }
    }

    #endregion
    #region quantity

    /// <summary>
    /// quantity and both prices are double, so sums and products of them carry binary rounding.
    /// </summary>
    private double _quantity;
    [Preserve]
    /// <summary>
    /// quantity
    /// </summary>
    public double quantity
    {
      get
      {
        if (IsManaged) return GetDoubleValue(nameof(quantity));
        else return _quantity;
      }
      set
      {
        if (!IsManaged)
        {
          _quantity = value;
          RaisePropertyChanged(nameof(quantity));
        }
        else SetDoubleValue(nameof(quantity), value);
      }
    }

    #endregion
    #region is_stock_taking

    private bool _is_stock_taking;
    [Preserve]
    /// <summary>
    /// is_stock_taking
    /// </summary>
    public bool is_stock_taking
    {
      get
      {
        if (IsManaged) return GetBooleanValue(nameof(is_stock_taking));
        else return _is_stock_taking;
      }
      set
      {
        if (!IsManaged)
        {
          _is_stock_taking = value;
          RaisePropertyChanged(nameof(is_stock_taking));
        }
        else SetBooleanValue(nameof(is_stock_taking), value);
      }
    }

    #endregion
    #region rich_text_id

    /// <summary>
    /// rich_text_id is a string key and not an object link, so Realm does not check it and it can
    /// point at a row that does not exist; it is indexed for lookups by that key.
    /// </summary>
    private string _rich_text_id;
    [Preserve]
    [Indexed]
    /// <summary>
    /// rich_text_id
    /// </summary>
    public string rich_text_id
    {
      get
      {
        if (IsManaged) return GetStringValue(nameof(rich_text_id));
        else return _rich_text_id;
      }
      set
      {
        if (!IsManaged)
        {
          _rich_text_id = value;
          RaisePropertyChanged(nameof(rich_text_id));
        }
        else SetStringValue(nameof(rich_text_id), value);
      }
    }

    #endregion
    #region article_unit_id

    private article_unit _article_unit_id;
    [Preserve]
    /// <summary>
    /// article_unit_id
    /// </summary>
    public article_unit article_unit_id
    {
      get
      {
        if (IsManaged) return GetObjectValue<article_unit>(nameof(article_unit_id));
        else return _article_unit_id;
      }
      set
      {
        if (!IsManaged)
        {
          _article_unit_id = value;
          RaisePropertyChanged(nameof(article_unit_id));
        }
        else SetObjectValue(nameof(article_unit_id), value);
      }
    }

    #endregion
    #region buy_price

    private double _buy_price;
    [Preserve]
    /// <summary>
    /// buy_price
    /// </summary>
    public double buy_price
    {
      get
      {
        if (IsManaged) return GetDoubleValue(nameof(buy_price));
        else return _buy_price;
      }
      set
      {
        if (!IsManaged)
        {
          _buy_price = value;
          RaisePropertyChanged(nameof(buy_price));
        }
        else SetDoubleValue(nameof(buy_price), value);
      }
    }

    #endregion
    #region sale_price

    private double _sale_price;
    [Preserve]
    /// <summary>
    /// sale_price
    /// </summary>
    public double sale_price
    {
      get
      {
        if (IsManaged) return GetDoubleValue(nameof(sale_price));
        else return _sale_price;
      }
      set
      {
        if (!IsManaged)
        {
          _sale_price = value;
          RaisePropertyChanged(nameof(sale_price));
        }
        else SetDoubleValue(nameof(sale_price), value);
      }
    }

    #endregion
    #region price_unit

    /// <summary>
    /// price_unit is stored next to buy_price and sale_price; the code here applies no quantity or
    /// unit conversion to either price.
    /// </summary>
    private int _price_unit;
    [Preserve]
    /// <summary>
    /// price_unit
    /// </summary>
    public int price_unit
    {
      get
      {
        // price_unit is stored as an int column; its type argument must stay int to match the
        // schema, and a changed type would need a schema migration.
        if (IsManaged) return (int)GetRealmIntegerValue<int>(nameof(price_unit));
        else return _price_unit;
      }
      set
      {
        if (!IsManaged)
        {
          _price_unit = value;
          RaisePropertyChanged(nameof(price_unit));
        }
        else SetRealmIntegerValue<int>(nameof(price_unit), value);
      }
    }

    #endregion
    #region article_ident_numbers

    private string _article_ident_numbers;
    [Preserve]
    /// <summary>
    /// article_ident_numbers
    /// </summary>
    public string article_ident_numbers
    {
      get
      {
        if (IsManaged) return GetStringValue(nameof(article_ident_numbers));
        else return _article_ident_numbers;
      }
      set
      {
        if (!IsManaged)
        {
          _article_ident_numbers = value;
          RaisePropertyChanged(nameof(article_ident_numbers));
        }
        else SetStringValue(nameof(article_ident_numbers), value);
      }
    }

    #endregion
    #region time_flow_id

    private time_flow _time_flow_id;
    [Preserve]
    /// <summary>
    /// time_flow_id
    /// </summary>
    public time_flow time_flow_id
    {
      get
      {
        if (IsManaged) return GetObjectValue<time_flow>(nameof(time_flow_id));
        else return _time_flow_id;
      }
      set
      {
        if (!IsManaged)
        {
          _time_flow_id = value;
          RaisePropertyChanged(nameof(time_flow_id));
        }
        else SetObjectValue(nameof(time_flow_id), value);
      }
    }

    #endregion
    #region src_pos_ref_id

    /// <summary>
    /// Refers to the article transfer that was used for Pos bookings. It is a plain object link, so
    /// it is null when no transfer was used.
    /// </summary>
    private article_account_transfer _src_pos_ref_id;
    [Preserve]
    /// <summary>
    /// Referenz auf verwendeten Artikeltransfer bei Pos-Buchungen
    /// </summary>
    public article_account_transfer src_pos_ref_id
    {
      get
      {
        if (IsManaged) return GetObjectValue<article_account_transfer>(nameof(src_pos_ref_id));
        else return _src_pos_ref_id;
      }
      set
      {
        if (!IsManaged)
        {
          _src_pos_ref_id = value;
          RaisePropertyChanged(nameof(src_pos_ref_id));
        }
        else SetObjectValue(nameof(src_pos_ref_id), value);
      }
    }

    #endregion
    #region create_date

    /// <summary>
    /// A DateTimeOffset keeps its offset while the object is unmanaged, but Realm stores the
    /// instant, so a value read back from a managed object may show a different offset for the same
    /// point in time.
    /// </summary>
    private DateTimeOffset _create_date;
    [Preserve]
    /// <summary>
    /// create_date
    /// </summary>
    public DateTimeOffset create_date
    {
      get
      {
        if (IsManaged) return GetDateTimeOffsetValue(nameof(create_date));
        else return _create_date;
      }
      set
      {
        if (!IsManaged)
        {
          _create_date = value;
          RaisePropertyChanged(nameof(create_date));
        }
        else SetDateTimeOffsetValue(nameof(create_date), value);
      }
    }

    #endregion
    #region creator_user_id

    private user _creator_user_id;
    [Preserve]
    /// <summary>
    /// creator_user_id
    /// </summary>
    public user creator_user_id
    {
      get
      {
        if (IsManaged) return GetObjectValue<user>(nameof(creator_user_id));
        else return _creator_user_id;
      }
      set
      {
        if (!IsManaged)
        {
          _creator_user_id = value;
          RaisePropertyChanged(nameof(creator_user_id));
        }
        else SetObjectValue(nameof(creator_user_id), value);
      }
    }

    #endregion
    #region app_modified_date

    private DateTimeOffset _app_modified_date;
    [Preserve]
    /// <summary>
    /// app_modified_date
    /// </summary>
    public DateTimeOffset app_modified_date
    {
      get
      {
        if (IsManaged) return GetDateTimeOffsetValue(nameof(app_modified_date));
        else return _app_modified_date;
      }
      set
      {
        if (!IsManaged)
        {
          _app_modified_date = value;
          RaisePropertyChanged(nameof(app_modified_date));
        }
        else SetDateTimeOffsetValue(nameof(app_modified_date), value);
      }
    }

    #endregion
    #region delete_journal_id

    /// <summary>
    /// Link to a delete_journal entry, kept on the record itself; a null link means no
    /// delete_journal entry is attached.
    /// </summary>
    private delete_journal _delete_journal_id;
    [Preserve]
    /// <summary>
    /// delete_journal_id
    /// </summary>
    public delete_journal delete_journal_id
    {
      get
      {
        if (IsManaged) return GetObjectValue<delete_journal>(nameof(delete_journal_id));
        else return _delete_journal_id;
      }
      set
      {
        if (!IsManaged)
        {
          _delete_journal_id = value;
          RaisePropertyChanged(nameof(delete_journal_id));
        }
        else SetObjectValue(nameof(delete_journal_id), value);
      }
    }

    #endregion

    /// <summary>
    /// Realm needs a public parameterless constructor to build managed instances; Preserve keeps
    /// the linker from removing it, since nothing may call it directly.
    /// </summary>
    [Preserve]
    public time_flow_article() { }
  }

  /// <summary>
  /// Allowance record for one employee on one c_incident and work_date. Unlike time_flow_article it
  /// does not implement ITableWithNew or IEditableTable, and it has no uid, creator or modification
  /// date.
  /// </summary>
  [Preserve(AllMembers = true)]
  public class time_flow_catering_costs : RealmObject, ICompanyTable, ITableWithID, ITableObject
  {
    /// <summary>
    /// Ignored keeps Repository out of the Realm schema, so it is never stored and has to be set
    /// again on every object read from the database.
    /// </summary>
    [Ignored]
    public ITableRepository Repository { get; internal set; }

    #region id

    private long _id;
    /// <summary>
    /// id is indexed for lookups but is not a primary key, so uniqueness is not enforced by the
    /// database.
    /// </summary>
    [Preserve]
    [Indexed]
    /// <summary>
    /// id
    /// </summary>
    public long id
    {
      get
      {
        if (IsManaged) return (long)GetRealmIntegerValue<long>(nameof(id));
        else return _id;
      }
      set
      {
        if (!IsManaged)
        {
          _id = value;
          RaisePropertyChanged(nameof(id));
        }
        else SetRealmIntegerValue<long>(nameof(id), value);
      }
    }

    #endregion
    #region company_id

    private company _company_id;
    [Preserve]
    /// <summary>
    /// company_id
    /// </summary>
    public company company_id
    {
      get
      {
        if (IsManaged) return GetObjectValue<company>(nameof(company_id));
        else return _company_id;
      }
      set
      {
        if (!IsManaged)
        {
          _company_id = value;
          RaisePropertyChanged(nameof(company_id));
        }
        else SetObjectValue(nameof(company_id), value);
      }
    }

    #endregion
    #region c_incident_id

    private c_incident _c_incident_id;
    [Preserve]
    /// <summary>
    /// c_incident_id
    /// </summary>
    public c_incident c_incident_id
    {
      get
      {
        if (IsManaged) return GetObjectValue<c_incident>(nameof(c_incident_id));
        else return _c_incident_id;
      }
      set
      {
        if (!IsManaged)
        {
          _c_incident_id = value;
          RaisePropertyChanged(nameof(c_incident_id));
        }
        else SetObjectValue(nameof(c_incident_id), value);
      }
    }

    #endregion
    #region employee_id

    private employee _employee_id;
    [Preserve]
    /// <summary>
    /// employee_id
    /// </summary>
    public employee employee_id
    {
      get
      {
        if (IsManaged) return GetObjectValue<employee>(nameof(employee_id));
        else return _employee_id;
      }
      set
      {
        if (!IsManaged)
        {
          _employee_id = value;
          RaisePropertyChanged(nameof(employee_id));
        }
        else SetObjectValue(nameof(employee_id), value);
      }
    }

    #endregion
    #region description

    private string _description;
    [Preserve]
    /// <summary>
    /// description
    /// </summary>
    public string description
    {
      get
      {
        if (IsManaged) return GetStringValue(nameof(description));
        else return _description;
      }
      set
      {
        if (!IsManaged)
        {
          _description = value;
          RaisePropertyChanged(nameof(description));
        }
        else SetStringValue(nameof(description), value);
      }
    }

    #endregion
    #region with_overnight

    private bool _with_overnight;
    [Preserve]
    /// <summary>
    /// with_overnight
    /// </summary>
    public bool with_overnight
    {
      get
      {
        if (IsManaged) return GetBooleanValue(nameof(with_overnight));
        else return _with_overnight;
      }
      set
      {
        if (!IsManaged)
        {
          _with_overnight = value;
          RaisePropertyChanged(nameof(with_overnight));
        }
        else SetBooleanValue(nameof(with_overnight), value);
      }
    }

    #endregion
    #region with_breakfast

    private bool _with_breakfast;
    [Preserve]
    /// <summary>
    /// with_breakfast
    /// </summary>
    public bool with_breakfast
    {
      get
      {
        if (IsManaged) return GetBooleanValue(nameof(with_breakfast));
        else return _with_breakfast;
      }
      set
      {
        if (!IsManaged)
        {
          _with_breakfast = value;
          RaisePropertyChanged(nameof(with_breakfast));
        }
        else SetBooleanValue(nameof(with_breakfast), value);
      }
    }

    #endregion
    #region value_24h

    private double _value_24h;
    [Preserve]
    /// <summary>
    /// value_24h
    /// </summary>
    public double value_24h
    {
      get
      {
        if (IsManaged) return GetDoubleValue(nameof(value_24h));
        else return _value_24h;
      }
      set
      {
        if (!IsManaged)
        {
          _value_24h = value;
          RaisePropertyChanged(nameof(value_24h));
        }
        else SetDoubleValue(nameof(value_24h), value);
      }
    }

    #endregion
    #region value_14h

    private double _value_14h;
    [Preserve]
    /// <summary>
    /// value_14h
    /// </summary>
    public double value_14h
    {
      get
      {
        if (IsManaged) return GetDoubleValue(nameof(value_14h));
        else return _value_14h;
      }
      set
      {
        if (!IsManaged)
        {
          _value_14h = value;
          RaisePropertyChanged(nameof(value_14h));
        }
        else SetDoubleValue(nameof(value_14h), value);
      }
    }

    #endregion
    #region value_08h

    private double _value_08h;
    [Preserve]
    /// <summary>
    /// value_08h
    /// </summary>
    public double value_08h
    {
      get
      {
        if (IsManaged) return GetDoubleValue(nameof(value_08h));
        else return _value_08h;
      }
      set
      {
        if (!IsManaged)
        {
          _value_08h = value;
          RaisePropertyChanged(nameof(value_08h));
        }
        else SetDoubleValue(nameof(value_08h), value);
      }
    }

    #endregion
    #region value_overnight

    private double _value_overnight;
    [Preserve]
    /// <summary>
    /// value_overnight
    /// </summary>
    public double value_overnight
    {
      get
      {
        if (IsManaged) return GetDoubleValue(nameof(value_overnight));
        else return _value_overnight;
      }
      set
      {
        if (!IsManaged)
        {
          _value_overnight = value;
          RaisePropertyChanged(nameof(value_overnight));
        }
        else SetDoubleValue(nameof(value_overnight), value);
      }
    }

    #endregion
    #region value_breakfast

    private double _value_breakfast;
    [Preserve]
    /// <summary>
    /// value_breakfast
    /// </summary>
    public double value_breakfast
    {
      get
      {
        if (IsManaged) return GetDoubleValue(nameof(value_breakfast));
        else return _value_breakfast;
      }
      set
      {
        if (!IsManaged)
        {
          _value_breakfast = value;
          RaisePropertyChanged(nameof(value_breakfast));
        }
        else SetDoubleValue(nameof(value_breakfast), value);
      }
    }

    #endregion
    #region value

    private double _value;
    [Preserve]
    /// <summary>
    /// value
    /// </summary>
    public double value
    {
      get
      {
        if (IsManaged) return GetDoubleValue(nameof(value));
        else return _value;
      }
      set
      {
        if (!IsManaged)
        {
          _value = value;
          RaisePropertyChanged(nameof(value));
        }
        else SetDoubleValue(nameof(value), value);
      }
    }

    #endregion
    #region end_value

    /// <summary>
    /// end_value
    /// </summary>
    [Ignored]
    public double end_value
    {
      get
      {
        // Sums from the stored value, not from value_24h, value_14h or value_08h, which are never
        // read here. Example: value 28, value_overnight 20, value_breakfast 5.6, both flags set,
        // gives 28 + 20 - 5.6 = 42.4. With only with_breakfast set it gives 22.4. The result can
        // go below zero when value_breakfast exceeds value and no overnight amount is added.
        double new_value = value;
        // value_overnight is added only while with_overnight is true, so a stored overnight amount
        // has no effect when the flag is off.
        if (with_overnight) new_value += value_overnight;
        // value_breakfast is subtracted only while with_breakfast is true; the two flags are
        // independent, so breakfast can be deducted on a record without an overnight stay.
        if (with_breakfast) new_value -= value_breakfast;
        return new_value;
      }
    }

    #endregion
    #region work_date

    /// <summary>
    /// A DateTimeOffset keeps its offset while the object is unmanaged, but Realm stores the
    /// instant, so a value read back from a managed object may show a different offset for the same
    /// point in time.
    /// </summary>
    private DateTimeOffset _work_date;
    [Preserve]
    /// <summary>
    /// work_date
    /// </summary>
    public DateTimeOffset work_date
    {
      get
      {
        if (IsManaged) return GetDateTimeOffsetValue(nameof(work_date));
        else return _work_date;
      }
      set
      {
        if (!IsManaged)
        {
          _work_date = value;
          RaisePropertyChanged(nameof(work_date));
        }
        else SetDateTimeOffsetValue(nameof(work_date), value);
      }
    }

    #endregion
    #region delete_journal_id

    /// <summary>
    /// Link to a delete_journal entry, kept on the record itself; a null link means no
    /// delete_journal entry is attached.
    /// </summary>
    private delete_journal _delete_journal_id;
    [Preserve]
    /// <summary>
    /// delete_journal_id
    /// </summary>
    public delete_journal delete_journal_id
    {
      get
      {
        if (IsManaged) return GetObjectValue<delete_journal>(nameof(delete_journal_id));
        else return _delete_journal_id;
      }
      set
      {
        if (!IsManaged)
        {
          _delete_journal_id = value;
          RaisePropertyChanged(nameof(delete_journal_id));
        }
        else SetObjectValue(nameof(delete_journal_id), value);
      }
    }

    #endregion

    /// <summary>
    /// Realm needs a public parameterless constructor to build managed instances; Preserve keeps
    /// the linker from removing it.
    /// </summary>
    [Preserve]
    public time_flow_catering_costs() { }
  }
}
