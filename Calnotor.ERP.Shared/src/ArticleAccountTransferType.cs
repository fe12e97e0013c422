/*
 * Four states numbered 0 to 3: planed, supplied, invoiced, payed.
 */
namespace Calnotor.ERP.Shared
{
    public enum ArticleAccountTransferType
    {
        planed = 0,
        supplied = 1,
        invoiced = 2,
        payed = 3
    }
}
