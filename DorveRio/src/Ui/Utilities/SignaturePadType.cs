/*
 * Signature pad kinds; FromCustomer is an alias that shares Customer's value 0.
 */
namespace DorveRio.Ui.Utilities
{
    public enum SignaturePadType
    {
        Customer = 0,
        Employee = 1,
        FromCustomer = Customer,
    }
}
