using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared 
{
  /// <summary>
  /// Values are positional from CustomerService=0 to DrivingTime=18, so new built-in types go at
  /// the end. The Translation is the shown label, and it differs from the doc text for some
  /// members, such as OvertimePool.
  /// </summary>
  public enum TimeTypeBuiltinType
  {
    // With more than 32 names, Enum.ToString finds a value's name by binary search. The app's
    // other spellings keep the members in value order and stand before or after the original
    // member so that this search lands on the original name; keep it so when adding members.
    customer_service = CustomerService,
    /// <summary>
    /// Regiearbeit (Stunden-Kundendienst)
    /// </summary>
    [Translation("Regiearbeit (Kundendienst)")]
    CustomerService = 0,
    emergency_service = EmergencyService,
    /// <summary>
    /// Regiearbeit (Stunden-Notdienst)
    /// </summary>
    [Translation("Regierarbeit (Notdienst)")]
    EmergencyService = 1,
    workforce = ScheduledWork,
    /// <summary>
    /// Regiearbeit (Stunden)
    /// </summary>
    [Translation("Regiearbeit (Allgemein)")]
    ScheduledWork = 2,
    project_silver = Project,
    /// <summary>
    /// Projekt (Position)
    /// </summary>
    [Translation("Projekt (Aufmaß/Leistung)")]
    Project = 3,
    project_cash = ProjectScheduled,
    /// <summary>
    /// Projekt (Regic Stunden)
    /// </summary>
    [Translation("Projekt (Regie Std./Material)")]
    ProjectScheduled = 4,
    /// <summary>
    /// BAB
    /// </summary>
    [Translation("BAB")]
    CostDistributionSheet,
    /// <summary>
    /// Garantie
    /// </summary>
    [Translation("Garantie/Kulanz")]
    Guarantee,
    administration = Management,
    /// <summary>
    /// Verwaltung
    /// </summary>
    [Translation("Verwaltung")]
    Management = 7,
    /// <summary>
    /// Eigenbedarf
    /// </summary>
    [Translation("Eigenbedarf")]
    OwnUsage,
    own_requirements = OwnUsage,
    /// <summary>
    /// Krankheit
    /// </summary>
    [Translation("Krankheit")]
    Sickness,
    illness = Sickness,
    /// <summary>
    /// Schulung
    /// </summary>
    [Translation("Schulung")]
    Training,
    training = Training,
    /// <summary>
    /// Urlaub
    /// </summary>
    [Translation("Urlaub")]
    PrivateHoliday,
    annual_leave = PrivateHoliday,
    /// <summary>
    /// Urlaubsanspruch
    /// </summary>
    [Translation("Urlaubsanspruch")]
    PrivateHolidayClaim,
    public_holiday = PublicHoliday,
    /// <summary>
    /// Feiertag
    /// </summary>
    [Translation("Feiertag")]
    PublicHoliday = 13,
    refreshments = Pause,
    /// <summary>
    /// Pause
    /// </summary>
    [Translation("Pause")]
    Pause = 14,
    /// <summary>
    /// Zeitabbau
    /// </summary>
    [Translation("Zeitausgleich")]
    OvertimePool,
    /// <summary>
    /// Überstundenkorrektur
    /// </summary>
    [Translation("Überstundenkorrektur")]
    OvertimeCorrection,
    /// <summary>
    /// Rüstzeit
    /// </summary>
    [Translation("Rüstzeit")]
    SetupTime,
    /// <summary>
    /// Fahrzeit
    /// </summary>
    [Translation("Fahrzeit")]
    DrivingTime,
    travel = DrivingTime,
    BadWeather,
  }
}
