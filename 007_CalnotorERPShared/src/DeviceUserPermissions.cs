using Calnotor.Logging;
using Newtonsoft.Json;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared 
{
  /// <summary>
  /// Each member maps to a device user right; its AccessControlEnumValue sets which access kind it
  /// is checked as, and its Translation is the label shown.
  /// </summary>
  [ResStrings()]
  public enum DeviceUserPermissions
  {
    /// <summary>
    /// All is the first member and so has the value 0; it carries no access attribute, unlike every
    /// other member.
    /// </summary>
    All,
    [AccessControlEnumValue(EnumValueType.Read)]
    [Translation("Daten Synchronisieren")]
    Sync,
    [Translation("Automatische Zeiterfassung"), AccessControlEnumValue(EnumValueType.Read)]
    TimeRecord,
    [Translation("Mitarbeiterzeiten"), AccessControlEnumValue(EnumValueType.Read)]
    FailTime,
    [Translation("Systemeinstellungen"), AccessControlEnumValue(EnumValueType.Read)]
    Settings,

    // Incident
    [AccessControlEnumValue(EnumValueType.List)]
    [Translation("Startseite - Vorgänge anzeigen")]
    CIncident_Show,
    /// <summary>
    /// New members belong at the end: members take implicit sequential values, so inserting one
    /// shifts every later number.
    /// </summary>
    [AccessControlEnumValue(EnumValueType.Create)]
    [Translation("Vorgang anlegen")]
    CIncident_Create,
    [AccessControlEnumValue(EnumValueType.Modify)]
    [Translation("Vorgang bearbeiten")]
    CIncident_Modify,
    /// <summary>
    /// Booking, ordering, stock booking, report and room rights are plain Read checks, not Create
    /// or Modify.
    /// </summary>
    [Translation("Vorgang abschließen"), AccessControlEnumValue(EnumValueType.Read)]
    CIncident_Book,
    [Translation("Bestellung auf einen Vorgang"), AccessControlEnumValue(EnumValueType.Read)]
    CIncident_Order,
    [Translation("Lagerentnahme auf einen Vorgang"), AccessControlEnumValue(EnumValueType.Read)]
    CIncident_StockBook,
    [Translation("A/M - Zusammenfassung anzeigen"), AccessControlEnumValue(EnumValueType.Read)]
    CIncident_PrintReport,
    [Translation("Aufmaßorte für einen Vorgang anlegen"), AccessControlEnumValue(EnumValueType.Read)]
    CIncident_OsmRoom,

    // Schedule
    [AccessControlEnumValue(EnumValueType.Create)]
    [Translation("Termin anlegen")]
    Scheduler_Create,
    [AccessControlEnumValue(EnumValueType.Modify)]
    [Translation("Termin bearbeiten")]
    Scheduler_Modify,

    // Customer
    [AccessControlEnumValue(EnumValueType.List)]
    [Translation("Startseite - Kunden/Interessenten anzeigen")]
    Customer_Show,
    [AccessControlEnumValue(EnumValueType.Create)]
    [Translation("Kunden/Interessenten anlegen")]
    Customer_Create,
    [AccessControlEnumValue(EnumValueType.Modify)]
    [Translation("Kunden/Interessenten bearbeiten")]
    Customer_Modify,
    /// <summary>
    /// Article_Show is a List right like the other start page entries, but no Create or Modify
    /// right for articles exists here.
    /// </summary>
    [AccessControlEnumValue(EnumValueType.List)]
    [Translation("Startseite - Artikel anzeigen")]
    Article_Show,
 
  }
}
