using System.Linq;

namespace Calnotor.TableObjects
{
    /// <summary>
    /// Store of table records, queried per record type.
    /// </summary>
    public interface ITableRepository
    {
        IQueryable<T> All<T>() where T : class, ITableObject;
    }
}
