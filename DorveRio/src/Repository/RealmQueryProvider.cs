/*
 * Builds search queries over the local table repository. The generic provider returns every row of
 * a table type, and subclasses narrow that query with substring matches on the search text. Each
 * subclass starts both of its methods from the base query and applies the same filter to it. One
 * method returns the IQueryable so a caller can compose further, and the other turns it into a
 * list.
 */
using DorveRio.BaseObjects.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using Calnotor.TableObjects;

namespace DorveRio.Repository
{
    /// <summary>
    /// Base provider. T must be a table object class so that Repository.All&lt;T&gt;() can supply
    /// its rows.
    /// </summary>
    public class DataSourceProvider<T> where T :  class, ITableObject
    {

        private RealmTableRepository Repository;

        public DataSourceProvider(RealmTableRepository repository)
        {
            Repository = repository;
        }

        /// <summary>
        /// Ignores searchText and returns an unfiltered query over all T rows. Subclasses call this
        /// and add their own Where clause.
        /// </summary>
        public virtual IQueryable<T> GetDataSourceQuery(string searchText)
        {
            return Repository.All<T>();
        }


        /// <summary>
        /// Also ignores searchText, so a class that does not override it gets every row.
        /// </summary>
        public virtual List<T> GetDataSourceList(string searchText)
        {
            return Repository.All<T>().ToList();
        }
    }

    public class CIncidentDataSourceProvider : DataSourceProvider<Do.c_incident>
    {
        public CIncidentDataSourceProvider(RealmTableRepository repository) : base(repository)
        {
        }

        public override IQueryable<Do.c_incident> GetDataSourceQuery(string searchText)
        {
            return base.GetDataSourceQuery(searchText).Where(o => o.number.Contains(searchText));
        }
        public override List<Do.c_incident> GetDataSourceList(string searchText)
        {
            return base.GetDataSourceQuery(searchText).Where(o => o.number.Contains(searchText)).ToList();
        }
    }

    public class ArticleDataSourceProvider : DataSourceProvider<Do.article>
    {
        public ArticleDataSourceProvider(RealmTableRepository repository) : base(repository)
        {
        }

        public override IQueryable<Do.article> GetDataSourceQuery(string searchText)
        {
            // A row matches if any one of the four fields contains the text. A search for "12"
            // finds an article whose number or either search key contains "12".
            return base.GetDataSourceQuery(searchText).Where(o => o.number.Contains(searchText) ||
                                                                  o.rich_text_id1.Contains(searchText) ||
                                                                  o.searchkey.Contains(searchText) ||
                                                                  o.custom_searchkey.Contains(searchText));
        }
        public override List<Do.article> GetDataSourceList(string searchText)
        {
            // Repeats the same four-field filter as GetDataSourceQuery and materializes the result
            // with ToList.
            return base.GetDataSourceQuery(searchText).Where(o => o.number.Contains(searchText) ||
                                                                  o.rich_text_id1.Contains(searchText) ||
                                                                  o.searchkey.Contains(searchText) ||
                                                                  o.custom_searchkey.Contains(searchText)).ToList();
        }
    }

    public class CustomerDataSource : DataSourceProvider<Do.customer>
    {
        public CustomerDataSource(RealmTableRepository repository) : base(repository)
        {
        }

        public override IQueryable<Do.customer> GetDataSourceQuery(string searchText)
        {
            return base.GetDataSourceQuery(searchText).Where(o => o.number.Contains(searchText));
        }

        public override List<Do.customer> GetDataSourceList(string searchText)
        {
            return base.GetDataSourceQuery(searchText).Where(o => o.number.Contains(searchText)).ToList();
        }
    }

    /// <summary>
    /// Overrides nothing, so both methods return every address whatever searchText holds.
    /// </summary>
    public class AddressDataSource : DataSourceProvider<Do.address>
    {
        public AddressDataSource(RealmTableRepository repository) : base(repository)
        {
        }
    }

}
