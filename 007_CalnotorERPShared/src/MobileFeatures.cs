using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared {
  public enum MobileFeatures
  {
    /// <summary>
    /// The values run from Startup=0 to StockTake=5.
    /// </summary>
    Startup,Standard,Profi,Enterprise, InternalSalesEdition, StockTake
  }
}
