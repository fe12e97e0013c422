/*
 * Queries article ident records and hides rows that have a delete journal id. All and
 * GetArticleIdent are static, so idents of an article can be read without an instance. Search can
 * be limited to one article passed as AdditionalObj, and then applies each search word to
 * ident_number or to the article number.
 */
using System;
using System.Linq;
using Realms;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Utilities.HelpClass;

namespace DorveRio.Repositories
{

	public class ArticleIdentRepository : IPageRepository<article_ident>
	{
		#region Interface Methoden
		public static IQueryable<article_ident> All()
		{
			return CommonSettings.DbRepository.All<article_ident>()
				.Where(a => a.delete_journal_id == null);
		}

		/// <summary>
		/// Liefert alle geänderte Objekte (z.B. neu angelegt)
		/// </summary>
		/// <returns></returns>
		public IQueryable<article_ident> ObjectsToPushSync()
		{
			// Idents with id 0 count as changed locally and due for push sync.
			return All().Where(a => a.id == 0);
		}


		public IQueryable<article_ident> Search(SearchContext context)
		{
			var query = All();

			// AdditionalObj must be an article here; an object of any other type makes the cast
			// throw.
			if (context != null && context.AdditionalObj != null)
			{
				var artObj = (article)context?.AdditionalObj;
				if (artObj != null)
				{
					query = query.Where(a => a.article_id == artObj);
				}
			}

			//************
			// Search Text
			//************
			if (string.IsNullOrEmpty(context?.SearchText) == false)
			{
				var separatedWords = HelperClass.GetSplitWord(context.SearchText, true);

				foreach (var word in separatedWords)
				{
					// Each word narrows the query further; for example, "A1 7" needs both words,
					// each found in ident_number or in the article number.
					query = query.Where(o =>
						(o.ident_number != null && o.ident_number.Contains(word, StringComparison.OrdinalIgnoreCase))
						|| (o.article_id != null && o.article_id.number.Contains(word, StringComparison.OrdinalIgnoreCase)));

				}
			}

			return query;
		}

		public string GetObjectValue(object objectInfo)
		{
			var artIdent = (article_ident)objectInfo;

			return $"{artIdent.ident_number}";
		}
		#endregion

		#region SQL Queries
		public static IQueryable<article_ident> GetArticleIdent(article articleObj)
		{
			return All().Where(a => a.article_id == articleObj);
		}

		#endregion
	}
}
