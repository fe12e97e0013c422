using System;
using Realms;
using DorveRio.BaseObjects.Base;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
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
