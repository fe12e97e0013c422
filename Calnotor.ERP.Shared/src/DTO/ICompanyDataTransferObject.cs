/*
 * Data transfer objects implementing this carry a company reference as a CompanyDto in company_id.
 */
using Calnotor.BO.Core.DTO;

namespace Calnotor.ERP.Shared.DTO
{
  public interface ICompanyDataTransferObject : IDataTransferObject
  {
    CompanyDto company_id { get; set; }
  }
}
