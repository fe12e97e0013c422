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

namespace Calnotor.ERP.Shared {
  /// <summary>
  /// Zeiten werktllich "verrechenbar"?
  /// </summary>
  public enum InvoicableTimeType
  {
    /// <summary>
    /// Full is 0, so an unset value reads as fully invoicable.
    /// </summary>
    Full,Quantity,None
  }
}
