using Calnotor.Logging;
using Newtonsoft.Json;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared {
  /// <summary>
  /// Values run from Free=0 to WorkingElsewhere=4. Stored values depend on this order, so new
  /// states go at the end.
  /// </summary>
  public enum SchedulerAvailabilityStatusType
  {
    /// <summary>
    /// Frei
    /// </summary>
    [Translation("Frei")]
    Free,
    /// <summary>
    /// Zeitweise
    /// </summary>
    [Translation("Zeitweise")]
    Tentative,
    /// <summary>
    /// Gebucht
    /// </summary>
    [Translation("Gebucht")]
    Busy,
    /// <summary>
    /// Abwesend
    /// </summary>
    [Translation("Abwesend")]
    OutOfOffice,
    /// <summary>
    /// Arbeiten an anderer Stelle
    /// </summary>
    [Translation("Arbeiten an anderer Stelle")]
    WorkingElsewhere
  }
}
