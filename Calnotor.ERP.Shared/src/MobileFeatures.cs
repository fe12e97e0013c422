using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared {
  public enum MobileFeatures
  {
    /// <summary>
    /// The values run from Startup=0 to MOBILEMASK_EMPLOYEE_SATISFACTION=7.
    /// </summary>
    Startup,Standard,Profi,Enterprise, InternalSalesEdition, StockTake,
    ProfiFull, MOBILEMASK_EMPLOYEE_SATISFACTION,
    STANDARD = Standard, PROFI = Profi, ENTERPRISE = Enterprise, Vertriebsbulle = InternalSalesEdition
  }
}
