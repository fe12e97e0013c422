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
    /// <summary>
    /// Regiearbeit (Stunden-Kundendienst)
    /// </summary>
    [Translation("Regiearbeit (Kundendienst)")]
    CustomerService,
    /// <summary>
    /// Regiearbeit (Stunden-Notdienst)
    /// </summary>
    [Translation("Regierarbeit (Notdienst)")]
    EmergencyService,
    /// <summary>
    /// Regiearbeit (Stunden)
    /// </summary>
    [Translation("Regiearbeit (Allgemein)")]
    ScheduledWork,
    /// <summary>
    /// Projekt (Position)
    /// </summary>
    [Translation("Projekt (Aufmaß/Leistung)")]
    Project,
    /// <summary>
    /// Projekt (Regic Stunden)
    /// </summary>
    [Translation("Projekt (Regie Std./Material)")]
    ProjectScheduled,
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
    /// <summary>
    /// Verwaltung
    /// </summary>
    [Translation("Verwaltung")]
    Management,
    /// <summary>
    /// Eigenbedarf
    /// </summary>
    [Translation("Eigenbedarf")]
    OwnUsage,
    /// <summary>
    /// Krankheit
    /// </summary>
    [Translation("Krankheit")]
    Sickness,
    /// <summary>
    /// Schulung
    /// </summary>
    [Translation("Schulung")]
    Training,
    /// <summary>
    /// Urlaub
    /// </summary>
    [Translation("Urlaub")]
    PrivateHoliday,
    /// <summary>
    /// Urlaubsanspruch
    /// </summary>
    [Translation("Urlaubsanspruch")]
    PrivateHolidayClaim,
    /// <summary>
    /// Feiertag
    /// </summary>
    [Translation("Feiertag")]
    PublicHoliday,
    /// <summary>
    /// Pause
    /// </summary>
    [Translation("Pause")]
    Pause,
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
  }
}
