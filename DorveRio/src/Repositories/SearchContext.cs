using System;
using System.Linq;
using Calnotor.TableObjects;

namespace DorveRio.Repositories
{
    /// <summary>
    /// Search input passed to lists: the text to search for, an extra object and an optional
    /// filter.
    /// </summary>
    public class SearchContext
    {
        public string SearchText;
        public Object AdditionalObj;
        public ListFilter Filters = null;
    }

    /// <summary>
    /// The default search leaves the query unchanged; subclasses override it to apply SearchText.
    /// </summary>
    public class SearchContext<T> : SearchContext where T : class, ITableObject
    {
        public virtual IQueryable<T> ApplySearch(IQueryable<T> query)
        {
            return query;
        }
    }
}
