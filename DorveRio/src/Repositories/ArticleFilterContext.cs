/*
 * Narrows an article query by the favourite and stock flags. It then narrows by exactly one of
 * catalog, incident address or company, checked in that order. Callers set the public fields and
 * pass a query to ApplyFilter, which returns a further-filtered query without running it.
 */
using System;
using System.Linq;
using Calnotor.Common;
using DorveRio.Do;
using DorveRio.Common;
using DorveRio.Ui.Utilities.HelpClass;
using Calnotor.ERP.Shared;

namespace DorveRio.Repositories
{
    public class ArticleFilterContext : ListFilter<article>
    {
        public bool IsFavourite;
        public bool IsInStock;
        public catalog CatalogObject;
        public address IncidentAddressObject;
        public ArticleSearchFields SearchFields = ArticleSearchFields.All;

        public override IQueryable<article> ApplyFilter(IQueryable<article> query)
        {
            // With both flags set, an article passes if it is favourite or in stock, so the result
            // is a union rather than requiring both at once.
            if (this.IsFavourite && this.IsInStock)
            {
                query = query.Where(a => a.is_favourite == true || a.is_in_stock == true);
            }
            else if (this.IsFavourite)
            {
                query = query.Where(a =>  a.is_favourite == true);
            }
            else if (this.IsInStock)
            {
                query = query.Where(a => a.is_in_stock == true);
            }

            if (this.CatalogObject != null)
            {
                query = query.Where(a => a.catalog_id != null && a.catalog_id == this.CatalogObject);
            }
            else if (this.IncidentAddressObject != null)
            {

                var catalogs = RepositoryItem.Catalog.ForArticleSearch(CatalogKindType.ArticleCatalog, this.FilterCompanyObj, CatalogKindType.ArticleAdministration, IncidentAddressObject);
                query = query.CreateOrFilter(catalogs, v => { return o => o.catalog_id == v; });

            }
            else if (this.FilterCompanyObj != null)
            {
                // The id is wrapped in semicolons so only a whole entry matches: id 42 gives
                // ";42;", which is found in ";7;42;" but not in ";142;".
                string company_id = ";" + Convert.ToString(this.FilterCompanyObj.id) + ";";

                query = query.Where(a => a.catalog_id != null && a.catalog_id.company_ids.Contains(company_id));
            }
            return query;
        }
    }
}
