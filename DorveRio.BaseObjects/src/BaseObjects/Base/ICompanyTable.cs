/*
 * Contract for ID-keyed table objects that belong to a company record.
 */
using Calnotor.TableObjects;

namespace DorveRio.BaseObjects.Base
{
    public interface ICompanyTable : ITableWithID
    {
        Do.company company_id { get; set; }
    }
}
