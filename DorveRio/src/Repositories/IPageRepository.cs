using System.Linq;
using System.Linq.Expressions;
using Calnotor.TableObjects;

namespace DorveRio.Repositories
{
    /// <summary>
    /// Interface for basic page related repository.
    /// </summary>
    public interface IPageRepository<T>
        where T : class, ITableObject
    {
        /// <summary>
        /// Returns a string which is compilation of
        /// some object identifing encoded values.
        /// </summary>
        string GetObjectValue(object objectInfo);

        /// <summary>
        /// Used to search amongst type t.
        /// </summary>
        /// <param name="context">The search context.</param>
        IQueryable<T> Search(SearchContext context);
    }
}
