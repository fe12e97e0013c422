using Calnotor.Cloud.Cal;
using Calnotor.Cloud.Utils;
using Calnotor.BO.DbAccess;
using Calnotor.BO.DbAccess.Query;
using Calnotor.BO.Utils;
using Calnotor.BO.DbAccess.Interfaces;
using Calnotor.Common.QueryFilter;
using Calnotor.Log;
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
    None
  }
}
