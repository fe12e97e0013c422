using System.Linq;
using Calnotor.TableObjects;
using DorveRio.Repository;
using DorveRio.Common;
using DorveRio.Do;

namespace DorveRio.Repositories
{
    /// <summary>
    /// Base type so a SearchContext can hold a filter without knowing its row type.
    /// </summary>
    public class ListFilter
    {
        public company FilterCompanyObj;
    }

    /// <summary>
    /// Typed filter that narrows a query of T before it is shown.
    /// </summary>
    public abstract class ListFilter<T> : ListFilter where T : class, ITableObject
    {
        public abstract System.Linq.IQueryable<T> ApplyFilter(System.Linq.IQueryable<T> query);
    }
}
