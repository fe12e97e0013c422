using Calnotor.Logging;
using Newtonsoft.Json;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared
{
  /// <summary>
  /// Zeitarten, die einem Vorgang zugeordnet werden müssen.
  /// </summary>
  public enum IncidentTimeType
  {
    /// <summary>
    /// Required is 0, so an unset value reads as Required rather than None.
    /// </summary>
    [Translation("Benötigt")]
    Required,
    [Translation("Optional")]
    Optional,
    [Translation("Ohne")]
    None,
    Undefined,
    Emergency,
    WorkTime,

    // Spellings the app reads; Employee asks for the time types without an incident
    required = Required,
    IncidentOnSite = Required,
    optional = Optional,
    forbidden = None,
    Employee = None
  }
}
