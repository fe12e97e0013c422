using Calnotor.Logging;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared {
  /// <summary>
  /// Only ClaimedHoliday and CorrectedOvertime carry a Translation; None=0 means no entry.
  /// </summary>
  public enum HandledAsTimeType
  {
    /// <summary>
    /// Kein Eintrag
    /// </summary>
    None,
    // The app's other spellings follow the member they name and keep the members in value
    // order; Enum.ToString then still returns the original name.
    regular_hour = None,
    OSM,
    lump_sum = OSM,
    PayedHoliday,
    vacation = PayedHoliday,
    [Translation("Urlaubsanspruch")]
    ClaimedHoliday,
    Compensation,
    [Translation("Überstundenkorrektur")]
    CorrectedOvertime,
    PublicHoliday,
    holiday = PublicHoliday,
    SickDay,
    illness = SickDay,
    Pause,
    break_time = Pause,
    RecordingInterruptPauseTime = Pause,
    Absence,
  }
}
