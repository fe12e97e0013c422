/*
 * Defines a Realm-persisted record that ties a quantity, buy and sale prices and a price unit to
 * links to a company, stock, article, article unit, time_flow, source transfer, creating user and
 * delete journal. Every persisted property works in two modes chosen by IsManaged. While the
 * object is standalone, values live in private backing fields and each setter raises a
 * property-changed notification itself. Once the object belongs to a realm, getters and setters go
 * straight to the realm's stored values, and the backing fields are no longer read. Repository is
 * excluded from storage and can only be assigned from inside this assembly.
 */
using System;
using Realms;
using DorveRio.BaseObjects.Base;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
  /// <summary>
  /// AllMembers = true asks the linker to keep every member, because Realm reaches the properties
  /// and the constructor by reflection rather than by direct calls the linker could see.
  /// </summary>
  [Preserve(AllMembers = true)]
  public class time_flow_article : RealmObject, ICompanyTable, ITableWithID, ITableObject, ITableWithNew, IEditableTable
  {
    /// <summary>
    /// Ignored keeps Realm from creating a column for this property, so its value is never stored
    /// and must be assigned again on each instance that needs it.
    /// </summary>
    [Ignored]
    public ITableRepository Repository { get; internal set; }

    #region id

    /// <summary>
    /// Holds the id only while the object is unmanaged; values set here before the object is added
    /// to a realm are what the realm first receives.
    /// </summary>
    private long _id;
    [Preserve]
    [Indexed]
    /// <summary>
    /// id
    /// </summary>
    public long id
    {
      get
      {
        // GetRealmIntegerValue returns a RealmInteger wrapper, so the cast converts it back to a
        // plain long for callers.
        if (IsManaged) return (long)GetRealmIntegerValue<long>(nameof(id));
        else return _id;
      }
      set
      {
        // A managed setter writes straight into the realm, so it must run inside a write
        // transaction or Realm throws; the unmanaged branch has no such requirement.
        if (!IsManaged)
        {
          _id = value;
          // Only the unmanaged branch raises the change notification here; the managed branch
          // leaves notification to the realm's own accessors.
          RaisePropertyChanged(nameof(id));
        }
        else SetRealmIntegerValue<long>(nameof(id), value);
      }
    }

    #endregion
    #region uid

    /// <summary>
    /// Indexed string; an unassigned uid stays null in both modes.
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
        // Reads the stored string on every access, so a change committed elsewhere in the same
        // realm shows up on the next read.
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

    /// <summary>
    /// A link to another Realm object rather than a stored key; the getter returns null when no
    /// company is linked.
    /// </summary>
    private company _company_id;
    [Preserve]
    /// <summary>
    /// company_id
    /// </summary>
    public company company_id
    {
      get
      {
        // GetObjectValue resolves the link on each read, so it follows whatever company the stored
        // link currently points to.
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

    /// <summary>
    /// Same linking pattern as company_id, pointing to a stock record.
    /// </summary>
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

    /// <summary>
    /// Link to the article record; an unset link reads back as null.
    /// </summary>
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
    /// Stored as a double, so fractional quantities are kept, with the usual binary rounding of
    /// double.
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

    /// <summary>
    /// Defaults to false both in the backing field and in a new realm record unless set before the
    /// object is added.
    /// </summary>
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
    /// Unlike the other *_id members, this one is an indexed plain string and not a link, so
    /// nothing checks that a matching record exists.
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

    /// <summary>
    /// Link to an article_unit record; null when not set.
    /// </summary>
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

    /// <summary>
    /// Plain double with no currency or rounding rules applied in this class.
    /// </summary>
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

    /// <summary>
    /// Stored independently of buy_price; nothing here derives one from the other.
    /// </summary>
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
    /// Backing field for an int that Realm stores through the RealmInteger wrapper, like id.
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
        // The cast unwraps RealmInteger<int>, so callers see an ordinary int.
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

    /// <summary>
    /// Free-form string; this class does no parsing or validation of its content.
    /// </summary>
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

    /// <summary>
    /// Link to the time_flow record this entry belongs to, resolved on each read when managed.
    /// </summary>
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
    /// Holds an article_account_transfer link rather than its key; it reads back as null when
    /// nothing was set.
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
    /// An unset DateTimeOffset defaults to DateTimeOffset.MinValue, not the current time; callers
    /// must assign it explicitly.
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

    /// <summary>
    /// Link to the user record; null if never assigned.
    /// </summary>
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

    /// <summary>
    /// Set only by callers; no setter in this class updates it automatically when other properties
    /// change.
    /// </summary>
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
    /// Link to a delete_journal record; null when none is linked.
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
    /// Realm creates instances through this parameterless constructor when it reads records, and
    /// Preserve keeps the linker from removing it.
    /// </summary>
    [Preserve]
    public time_flow_article() { }
  }
}
