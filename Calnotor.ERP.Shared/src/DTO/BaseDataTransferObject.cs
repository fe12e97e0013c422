/*
 * Splits the DTO hierarchy under the core DataTransferObject into a public branch and a
 * company-scoped branch. All three classes are abstract and add no members, so they serve only as
 * base types.
 */
using Calnotor.BO.Core.DTO;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared.DTO
{
    public abstract class BaseDataTransferObject : DataTransferObject
    {
        protected BaseDataTransferObject() : base() { }
    }

    public abstract class PublicDataTransferObject : BaseDataTransferObject
    {
        protected PublicDataTransferObject() : base() { }
    }

    public abstract class CompanyDataTransferObject : BaseDataTransferObject
    {
        protected CompanyDataTransferObject() : base() { }
    }
}
