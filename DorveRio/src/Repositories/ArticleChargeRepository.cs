/*
 * Searches articles of type Charge, ordered by number. The search can be limited to the catalogs
 * of one company through ArticleChargeFilterContext. Filters are applied before the search words,
 * and each word must match number, searchkey or rich_text_id1.
 */
using System;
using System.Linq;
using Calnotor.ERP.Shared;
using Realms;
using DorveRio.Ui.Utilities.HelpClass;
using DorveRio.Common;
using DorveRio.Do;

namespace DorveRio.Repositories
{
	public class ArticleChargeRepository : IPageRepository<article>
	{
		#region Interface Methoden
		public IQueryable<article> All()
		{
			return CommonSettings.DbRepository.All<article>().
				Where(a => a.type_helper == "Charge" && a.delete_journal_id == null);
		}
		public IQueryable<article> Search(SearchContext context)
		{
			var query = this.All();

			//************
			// Filter function
			//************
			if (context?.Filters != null)
			{
				// Filters must be an ArticleChargeFilterContext; any other ListFilter type makes
				// the cast throw.
				query = ((ArticleChargeFilterContext)context.Filters).ApplyFilter(query);
			}

			//************
			// Search Text
			//************
			if (string.IsNullOrEmpty(context?.SearchText) == false)
			{
				var separatedWords = HelperClass.GetSplitWord(context.SearchText, true);

				foreach (var word in separatedWords)
				{
					query = query.Where(o =>
						(o.number != null && o.number.Contains(word, StringComparison.OrdinalIgnoreCase))
						|| (o.searchkey != null && o.searchkey.Contains(word, StringComparison.OrdinalIgnoreCase))
						|| (o.rich_text_id1 != null && o.rich_text_id1.Contains(word, StringComparison.OrdinalIgnoreCase)));
				}
			}

			return query.OrderBy(o => o.number);
		}

		public string GetObjectValue(object objectInfo)
		{
			article objData = (article)objectInfo;

			// The display text has two lines: the article number, then rich_text_id1.
			return $"{objData.number}\n{objData.rich_text_id1}";
		}

		#endregion
	}
	public class ArticleChargeFilterContext : ListFilter<article>
	{
		public override IQueryable<article> ApplyFilter(IQueryable<article> query)
		{
			// When no company is set, the query passes through unfiltered.
			if (this.FilterCompanyObj != null)
			{
				var catalogs = RepositoryItem.Catalog.FindCompanyCatalogs(this.FilterCompanyObj); 
				// One catalog_id comparison is built for each of the company's catalogs and
				// combined by CreateOrFilter.
				query = query.CreateOrFilter(catalogs, v => { return o => o.catalog_id == v; });
			}
			return query;
		}
	}


}
