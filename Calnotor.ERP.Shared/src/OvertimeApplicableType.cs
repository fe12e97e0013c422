/*
 * Says whether overtime applies to customers, employees or both; internal_only maps to Employee,
 * and external_only maps to Customer.
 */
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared
{
  public enum OvertimeApplicableType
  {
    [Translation("Kunden & Mitarbeiter")]
    Both,
    [Translation("Mitarbeiter")]
    Employee,
    [Translation("Kunden")]
    Customer,

    internal_only = Employee,
    external_only = Customer
  }
}
