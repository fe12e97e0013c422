/*
 * Three customer states numbered 0 to 2; active parses to Customer (1).
 */
namespace Calnotor.ERP.Shared
{
    public enum CustomerStateType
    {
        Interested = 0,
        Customer = 1,
        inactive = 2,

        active = Customer,
    }
}
