/*
 * Degree of billability: Full, Quantity or None; yes parses to Full, and no and No parse to None.
 */
using Calnotor.Logging;
using Newtonsoft.Json;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared {
  /// <summary>
  /// Zeiten werktllich "verrechenbar"?
  /// </summary>
  public enum InvoicableTimeType
  {
    Full,Quantity,None,
    yes = Full, no = None, No = None
  }
}
