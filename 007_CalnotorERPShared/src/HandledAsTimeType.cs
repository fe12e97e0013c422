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
    OSM,
    PayedHoliday,
    [Translation("Urlaubsanspruch")]
    ClaimedHoliday,
    Compensation,
    [Translation("Überstundenkorrektur")]
    CorrectedOvertime,
    PublicHoliday,
    SickDay,
    Pause,
  }
}
