/*
 * Lists the article account transfers that belong to one incident, for a paged search. Search
 * takes the incident from the context's AdditionalObj. It returns an empty query when there is no
 * incident or the table holds no undeleted rows. Text filtering runs in memory because it reads
 * fields of the linked article.
 */
using System;
using System.Linq;
using Acr.UserDialogs;
using DorveRio.Common;
using DorveRio.Do;
using Calnotor.ERP.Shared;
using Realms;
using DorveRio.Ui.Utilities.HelpClass;

namespace DorveRio.Repositories
{
	public class ArticleAccountTransferRepository : IPageRepository<article_account_transfer>
	{
		#region Interface Methoden
		public IQueryable<article_account_transfer> All()
		{
			return CommonSettings.DbRepository.All<article_account_transfer>()
				.Where(a => a.delete_journal_id == null);
		}

		public IQueryable<article_account_transfer> Search(SearchContext context)
		{

			// A null context or a null AdditionalObj gives null here; an object of any other type
			// makes the cast throw InvalidCastException.
			var incidentObj = (c_incident)context?.AdditionalObj;

			if (incidentObj != null && All().Count() > 0)
			{
				var query = this.GetIncidentArticleAccountTransfer(incidentObj);

				if (string.IsNullOrEmpty(context?.SearchText) == false)
				{
					var separatedWords = HelperClass.GetSplitWord(context.SearchText, true);

					// AsEnumerable makes the word filters run in memory over the linked article's
					// fields, and AsQueryable then wraps the result again for the interface.
					var innerQuery = query.AsEnumerable();

					foreach (var word in separatedWords)
					{
						// Rows without an article never match; each word must appear in the
						// article's number, searchkey, rich_text_id1, custom_number or
						// custom_searchkey.
						innerQuery = innerQuery.Where(o =>
							((o.article_id != null) && ((o.article_id.number != null && o.article_id.number.Contains(word, StringComparison.OrdinalIgnoreCase))
							|| (o.article_id.searchkey != null && o.article_id.searchkey.Contains(word, StringComparison.OrdinalIgnoreCase))
							|| (o.article_id.rich_text_id1 != null && o.article_id.rich_text_id1.Contains(word, StringComparison.OrdinalIgnoreCase))
							|| (o.article_id.custom_number != null && o.article_id.custom_number.Contains(word, StringComparison.OrdinalIgnoreCase))
							|| (o.article_id.custom_searchkey != null && o.article_id.custom_searchkey.Contains(word, StringComparison.OrdinalIgnoreCase)))));
					}
					query = innerQuery.AsQueryable();
				}
				return query;
			}
			else
			{
				return Enumerable.Empty<article_account_transfer>().AsQueryable();
			}
		}


		private IQueryable<article_account_transfer> GetIncidentArticleAccountTransfer(c_incident incidentObj)
		{
			return All().Where(a => a.c_incident_id == incidentObj);
		}

		#endregion

		public string GetObjectValue(object objectInfo)
		{
			article_account_transfer objData = (article_account_transfer)objectInfo;

			// The display text is the number of the linked article, so the transfer is expected to
			// have an article.
			return $@"{objData.article_id.number}";
		}

	}
}
