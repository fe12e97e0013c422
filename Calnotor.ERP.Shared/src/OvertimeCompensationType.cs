/*
 * The overtime compensation choice: undefined, by wage or by time off; monetary is an alias of
 * WithWage.
 */
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared
{
  public enum OvertimeCompensationType 
  {
    [Translation("Nicht festgelegt")]
    Undefined,
    [Translation("Lohnausgleich")]
    WithWage,
    [Translation("Zeitausgleich")]
    WithTime,

    monetary = WithWage
  }
}
