using Calnotor.Logging;
using Newtonsoft.Json;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared {
  /// <summary>
  /// Abschluß Status der Rechnung
  /// </summary>
  public enum FinishStateType
  {
    /// <summary>
    /// The values run from None=0 to Closed=3; Closed marks a manual finish, as distinct from
    /// Final, which is fully invoiced.
    /// </summary>
    [Translation("Noch nicht verrechnet")]
    None,
    [Translation("Teilweise verrechnet")]
    Partial,
    [Translation("Voll verrechnet")]
    Final,
    [Translation("Manuell abgeschlossen")]
    Closed,

    // Spellings the app reads; a new (Unknown) incident is not invoiced yet, a repeat one partly
    NONE = None,
    Unknown = None,
    PARTIAL = Partial,
    repeat = Partial
  }
}
