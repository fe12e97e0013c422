/*
 * Supplies catalogs that are not soft-deleted to search pages and to article search. Search
 * applies CatalogFilterContext, then matches words in memory against the address's full name and
 * city. FindCompanyCatalogs and ForArticleSearch match company ids stored as a semicolon-delimited
 * string.
 */
using Calnotor.ERP.Shared;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repository;
using DorveRio.Ui.Utilities.HelpClass;
using System;
using System.Collections.Generic;
using System.Linq;
using Realms;

namespace DorveRio.Repositories
{
	public class CatalogRepository : IPageRepository<catalog>
	{
		public static IQueryable<catalog> All()
		{
			return CommonSettings.DbRepository.All<catalog>().Where(a => a.delete_journal_id == null);
		}
		public IQueryable<catalog> Search(SearchContext context)
		{
			IQueryable<catalog> catalogList = All();
			if (context?.Filters != null)
			{
				catalogList = ((CatalogFilterContext)context?.Filters).ApplyFilter(catalogList);
			}

			if (!string.IsNullOrEmpty(context?.SearchText))
			{
				string[] splitWords = HelperClass.GetSplitWord(context.SearchText, true);

				IEnumerable<catalog> result = catalogList.AsEnumerable();
				foreach (string w in splitWords)
					result = result.Where(o => (o.address_id != null && o.address_id.full_name.Contains(w, StringComparison.OrdinalIgnoreCase))
										   || (o.address_id != null && o.address_id.full_city.Contains(w, StringComparison.OrdinalIgnoreCase)));
				catalogList = result.AsQueryable();
			}
			return catalogList;
		}

		public string GetObjectValue(object objectInfo)
		{
			var catalogObj = (catalog)objectInfo;
			return catalogObj.address_id?.name;
		}

		public IQueryable<catalog> FindCompanyCatalogs(company companyObj)
		{
			// The id is wrapped in semicolons, so id 7 becomes ";7;" and matches ";3;7;" but not
			// ";17;". A match only happens when company_ids stores ids inside surrounding
			// semicolons.
			string ids = ";" + Convert.ToString(companyObj.id) + ";";
			return All().Where(c => c.company_ids.Contains(ids));
		}

		public IQueryable<catalog> ForArticleSearch(Calnotor.ERP.Shared.CatalogKindType kind, company companyObj = null, Calnotor.ERP.Shared.CatalogKindType? templateKind = null, address templateAddress = null)
		{
			var kind_type = kind.ToString();
			IQueryable<catalog> q;
			// When both a template kind and an address are given, the template-kind catalog of
			// that address is included alongside the requested kind.
			if ((templateKind != null) && templateAddress != null)
			{
				var temp_kind = templateKind.ToString();
				q = All().Where(c => (c.kind_helper == kind_type)
							   || (c.kind_helper == temp_kind && c.address_id == templateAddress));
			}
			else
				q = All().Where(c => (c.kind_helper == kind_type));

			if ((companyObj != null))
			{
				var ids = ";" +Convert.ToString(companyObj.id) + ";";
				// Catalogs with empty company_ids count as open to every company.
				q = q.Where(c => String.IsNullOrEmpty(c.company_ids) || c.company_ids.Contains(ids));
			}

			return q;
		}
	}
}
