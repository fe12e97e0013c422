/*
 * Lists the rights a device user can hold; most are tagged with the kind of access they grant
 * through AccessControlEnumValue and with a German label through Translation. Many members are
 * extra spellings that share an original member's value, so Enum.Parse on any of them yields the
 * same permission. Values run from 0 (All) to 21 (AM_CustomerSignaturePreferred). Most are
 * implicit, each one more than the member written before it, aliases included.
 */
using Calnotor.Logging;
using Newtonsoft.Json;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared 
{
  [ResStrings()]
  public enum DeviceUserPermissions
  {
    All,
    // With more than 32 names, Enum.ToString finds a value's name by binary search. The app's
    // other spellings keep the members in value order and stand before or after the original
    // member so that this search lands on the original name; keep it so when adding members.
    ALL = All,
    [AccessControlEnumValue(EnumValueType.Read)]
    [Translation("Daten Synchronisieren")]
    Sync,
    CanSync = Sync,
    /// <summary>
    /// TimeTracking refers forward to TimeRecord, so TimeRecord needs its explicit 2; without it,
    /// its value would be TimeTracking + 1, a circular definition the compiler rejects.
    /// </summary>
    TimeTracking = TimeRecord,
    [Translation("Automatische Zeiterfassung"), AccessControlEnumValue(EnumValueType.Read)]
    TimeRecord = 2,
    [Translation("Mitarbeiterzeiten"), AccessControlEnumValue(EnumValueType.Read)]
    FailTime,
    TimeFlow = FailTime,
    [Translation("Systemeinstellungen"), AccessControlEnumValue(EnumValueType.Read)]
    Settings,
    CanMakeEvaluations = Settings,

    // Incident
    [AccessControlEnumValue(EnumValueType.List)]
    [Translation("Startseite - Vorgänge anzeigen")]
    CIncident_Show,
    Ticket_List = CIncident_Show,
    [AccessControlEnumValue(EnumValueType.Create)]
    [Translation("Vorgang anlegen")]
    CIncident_Create,
    CIncident = CIncident_Create,
    NEWCINCIDENT = CIncident_Create,
    IncidentAdd = CIncident_Create,
    TELRIRIX_C_C_INCIDENT_ADD_BUTTON = CIncident_Create,
    [AccessControlEnumValue(EnumValueType.Modify)]
    [Translation("Vorgang bearbeiten")]
    CIncident_Modify,
    EDITINCIDENTS = CIncident_Modify,
    [Translation("Vorgang abschließen"), AccessControlEnumValue(EnumValueType.Read)]
    CIncident_Book,
    /// <summary>
    /// The same rule applies here and wherever an alias precedes its original, so CIncident_Order,
    /// CIncident_StockBook, CIncident_PrintReport, Scheduler_Modify, Customer_Modify and
    /// Article_Show carry explicit numbers.
    /// </summary>
    NEWSORDER = CIncident_Order,
    SupplierOrder = CIncident_Order,
    [Translation("Bestellung auf einen Vorgang"), AccessControlEnumValue(EnumValueType.Read)]
    CIncident_Order = 9,
    NEWTAKING = CIncident_StockBook,
    MOB_DO_ART_BOOKEX = CIncident_StockBook,
    Stocktake = CIncident_StockBook,
    [Translation("Lagerentnahme auf einen Vorgang"), AccessControlEnumValue(EnumValueType.Read)]
    CIncident_StockBook = 10,
    App_tat_REPORTS_TIMEFLOW = CIncident_PrintReport,
    User_PrintTimeFlowReport = CIncident_PrintReport,
    [Translation("A/M - Zusammenfassung anzeigen"), AccessControlEnumValue(EnumValueType.Read)]
    CIncident_PrintReport = 11,
    [Translation("Aufmaßorte für einen Vorgang anlegen"), AccessControlEnumValue(EnumValueType.Read)]
    CIncident_OsmRoom,
    /// <summary>
    /// AddTime is 12, so the next member, Scheduler_Create, is counted on to 13.
    /// </summary>
    AddTime = CIncident_OsmRoom,

    // Schedule
    [AccessControlEnumValue(EnumValueType.Create)]
    [Translation("Termin anlegen")]
    Scheduler_Create,
    NewScheduler = Scheduler_Create,
    NewAppointment_Std = Scheduler_Create,
    newAppointment = Scheduler_Create,
    c_DutCanWriteInSchedule = Scheduler_Create,
    WorkWithScheduler = Scheduler_Modify,
    App_tat_APPOINTMENT_COMPLETE = Scheduler_Modify,
    [AccessControlEnumValue(EnumValueType.Modify)]
    [Translation("Termin bearbeiten")]
    Scheduler_Modify = 14,

    // Customer
    [AccessControlEnumValue(EnumValueType.List)]
    [Translation("Startseite - Kunden/Interessenten anzeigen")]
    Customer_Show,
    Customer_Read = Customer_Show,
    [AccessControlEnumValue(EnumValueType.Create)]
    [Translation("Kunden/Interessenten anlegen")]
    Customer_Create,
    CustomerCreate = Customer_Create,
    CustomerAdd = Customer_Create,
    /// <summary>
    /// Customer_Show is 15 (14 + 1) and Customer_Create is 16, so the explicit 17 below continues
    /// the run without a gap.
    /// </summary>
    TELRIRIX_C_ADDRESS_ADD_ADDRESS = Customer_Modify,
    [AccessControlEnumValue(EnumValueType.Modify)]
    [Translation("Kunden/Interessenten bearbeiten")]
    Customer_Modify = 17,
    Article_List = Article_Show,
    Article_Read = Article_Show,
    [AccessControlEnumValue(EnumValueType.List)]
    [Translation("Startseite - Artikel anzeigen")]
    Article_Show = 18,

    // Rights the app checks that have no counterpart above
    [AccessControlEnumValue(EnumValueType.List)]
    DocumentOverview,
    /// <summary>
    /// DocumentOverview follows Article_Show's 18 as 19, so this member is 20 and the last is 21;
    /// adding members at the end leaves all earlier values unchanged.
    /// </summary>
    [AccessControlEnumValue(EnumValueType.Read)]
    APPOINTMENTSHOW,
    [AccessControlEnumValue(EnumValueType.Read)]
    AM_CustomerSignaturePreferred,
 
  }
}
