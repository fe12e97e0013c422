/*
 * Filters catalog lists by company and by kind, then sorts the result by name.
 */
using System;
using System.Linq;
using DorveRio.Do;
using Calnotor.ERP.Shared;

namespace DorveRio.Repositories
{
	public class CatalogFilterContext : ListFilter<catalog>
	{
		public System.Nullable<Calnotor.ERP.Shared.CatalogKindType> KindType;

		public override IQueryable<catalog> ApplyFilter(IQueryable<catalog> query)
		{
			if (FilterCompanyObj != null)
			{
				// The incoming query is replaced by the company's catalogs, so conditions applied
				// to it earlier are dropped.
				query = RepositoryItem.Catalog.FindCompanyCatalogs(FilterCompanyObj);
			}
			if (KindType.HasValue)
			{
				var kind_type = KindType.ToString();
				var article_type = Calnotor.ERP.Shared.ArticlePresenceType.Article.ToString();
				// Kinds are compared by enum name strings, and catalogs whose presence is Article
				// are excluded.
				query = query.Where(c => c.kind_helper == kind_type && c.article_presence_helper != article_type);
			}
			return query.OrderBy(c => c.name);
		}
	}
}
