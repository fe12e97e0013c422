/*
 * Defines a persisted time record for an employee's work on an incident: the time type, the start
 * and optional end date, a description reference, customer and employee signatures, satisfaction
 * ratings and closed and submitted flags. Enum values are stored as string helper properties.
 * Unmapped wrapper properties parse those strings on read and format them on write, so only the
 * helpers are persisted. The open or closed state works the same way on a bool helper, and
 * closed_text turns it into a translated label. The repository reference is also unmapped, and the
 * owning repository sets it when it creates the object.
 */
using System;
using Calnotor.TableObjects;
using DorveRio.BaseObjects;
using DorveRio.BaseObjects.Base;
using Realms;
using Calnotor.ERP.Shared;
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Do
{
  /// <summary>
  /// Preserve(AllMembers = true) keeps every member from being stripped by the linker, because
  /// Realm reaches the properties through reflection.
  /// </summary>
  [Realms.Preserve(AllMembers = true)]
  public class time_flow : RealmObject, ICompanyTable, ITableWithSourceType, ITableWithID, ITableWithCreatorId, ITableWithNew, IEditableTable
  {
    /// <summary>
    /// Sets the parent ITableRepository. The parent ITableRepository needs to set it on creation
    /// </summary>
    [Ignored]
    public ITableRepository Repository { get; internal set; }

    [Preserve]
    [Indexed]
    public long id { get; set; } = 0;

    [Preserve]
    [Indexed]
    public string uid { get; set; } = null;

    [Preserve]
    public company company_id { get; set; } = null;

    [Preserve]
    public employee employee_id { get; set; } = null;

    [Preserve]
    public c_incident c_incident_id { get; set; } = null;

    [Preserve]
    public time_type time_type_id { get; set; } = null;

    [Preserve]
    public string work_description_rich_text_id { get; set; } = null;

    [Preserve]
    public string number { get; set; } = null;

    [Preserve]
    public int number_index { get; set; } = 0;

    [Preserve]
    public DateTimeOffset start_date { get; set; }

    [Preserve]
    public DateTimeOffset? end_date { get; set; }

    [Ignored]
    public CustomerSatisfactionType? customer_satisfaction
    {
      get
      {
        // An empty or null helper stands for "no rating". Writing null stores an empty string,
        // because Convert.ToString on a boxed null returns an empty string, so null reads back as
        // null.
        if (!String.IsNullOrEmpty(customer_satisfaction_helper))
        {
          return Calnotor.Common.Types.EnumParseName<CustomerSatisfactionType>(customer_satisfaction_helper, false);
        }
        return null;
      }
      set
      {
        // Stores the enum member name, for example a rating value becomes its name string, which
        // the getter parses back by name.
        this.customer_satisfaction_helper = Convert.ToString(value);
      }
    }

    [Preserve]
    public string customer_satisfaction_helper { get; set; }

    [Ignored]
    public CustomerSatisfactionType? employee_satisfaction
    {
      get
      {
        if (!String.IsNullOrEmpty(employee_satisfaction_helper))
        {
          // Employee satisfaction reuses CustomerSatisfactionType, so both ratings share one scale
          // and one stored string format.
          return Calnotor.Common.Types.EnumParseName<CustomerSatisfactionType>(employee_satisfaction_helper, false);
        }
        return null;
      }
      set
      {
        this.employee_satisfaction_helper = Convert.ToString(value);
      }
    }

    [Preserve]
    public string employee_satisfaction_helper { get; set; }

    [Preserve]
    public signature_failure_reason signature_failure_reason_id { get; set; }

    [Preserve]
    public bool signature_customer { get; set; } = false;

    [Preserve]
    public byte[] signature_customer_image { get; set; }

    [Preserve]
    public DateTimeOffset? signature_customer_date { get; set; }

    [Preserve]
    public string signature_customer_name { get; set; } = null;

    [Preserve]
    public bool signature_employee { get; set; } = false;

    [Preserve]
    public byte[] signature_employee_image { get; set; }

    [Preserve]
    public string signature_employee_name { get; set; } = null;

    [Preserve]
    public bool osm_submitted { get; set; } = false;

    [Preserve]
    public bool work_done { get; set; } = false;

    [Preserve]
    public bool closed { get; set; } = false;

    /// <summary>
    /// Maps the bool helper to the enum: false reads as open and true as closed. Setting any value
    /// other than closed stores false.
    /// </summary>
    public ClosedStateType closed_state
    {
      get
      {
        if (closed_state_helper == false)
        {
          return ClosedStateType.open;
        }
        return ClosedStateType.closed;
      }
      set
      {
        this.closed_state_helper = (value == ClosedStateType.closed);
      }
    }

    [Preserve]
    public bool closed_state_helper { get; set; } = false;

    public string closed_text
    {
      get
      {
        // The default is the open label, which is replaced only when the state is closed.
        var text = TranslationManager.GetTranslation(TranslationType.Control_State_Open);
        if (this.closed_state == ClosedStateType.closed)
        {
          text = TranslationManager.GetTranslation(TranslationType.Control_State_Closed);
        }
        return text;
      }
    }
    [Ignored]
    public ExternalSourceType? external_source
    {
      get
      {
        if (!String.IsNullOrEmpty(external_source_helper))
        {
          ExternalSourceType result;
          // The return value of the parse is not checked, so the result is whatever the out
          // parameter holds after the call.
          Calnotor.Common.Types.TryEnumParseName<ExternalSourceType>(external_source_helper, true, out result);
          return result;
        }
        return null;
      }
      set
      {
        // A null value gives an empty string, which the getter reads back as null.
        external_source_helper = value.ToString();
      }
    }

    [Preserve]
    public string external_source_helper { get; set; }

    [Preserve]
    public DateTimeOffset create_date { get; set; }

    [Preserve]
    public user creator_user_id { get; set; }

    [Preserve]
    public address creator_address_id { get; set; }

    [Preserve]
    public DateTimeOffset app_modified_date { get; set; }

    [Preserve]
    public delete_journal delete_journal_id { get; set; }

    /// <summary>
    /// A public parameterless constructor lets Realm create instances when it loads stored objects.
    /// </summary>
    [Preserve]
    public time_flow()
    {
    }
  }
}
