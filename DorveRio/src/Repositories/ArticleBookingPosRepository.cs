using System.Linq;
using DorveRio.Common;
using DorveRio.Do;
using Realms;
using DorveRio.Repository;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;
using DorveRio.Ui.Utilities.HelpClass;
using System;

namespace DorveRio.Repositories
{
	/// <summary>
	/// Repository for booking positions that are not marked deleted.
	/// </summary>
	public class ArticleBookingPosRepository : IPageRepository<article_booking_pos>
	{
		#region Interface Methoden
		public IQueryable<article_booking_pos> All()
		{
			return CommonSettings.DbRepository.All<article_booking_pos>()
				.Where(a => a.delete_journal_id == null);

		}
		public IQueryable<article_booking_pos> Search(SearchContext context)
		{
			// AdditionalObj must be a c_incident or null; other types make the cast throw.
			var incidentObj = (c_incident)context?.AdditionalObj;

			if (incidentObj != null)
			{
				var query = this.GetIncidentArticleBookingPos(incidentObj);

				if (string.IsNullOrEmpty(context?.SearchText) == false)
				{
					var separatedWords = HelperClass.GetSplitWord(context.SearchText, true);

					// Filtering moves into memory because the fields sit on the related article.
					var innerQuery = query.AsEnumerable();

					foreach (var word in separatedWords)
					{
						// Each entered word must hit one of the five article fields; positions
						// without an article are dropped.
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
				return Enumerable.Empty<article_booking_pos>().AsQueryable();
			}
		}
		/// <summary>
		/// Liefert alle aufgrund des IncidentObjeckts artikel (booking pos).
		/// </summary>
		/// <param name="incidentObj">Incident Object</param>
		/// <returns>Alle artikel(booking pos) die zu einer bestimmten Incident Object gehört</returns>
		private IQueryable<article_booking_pos> GetIncidentArticleBookingPos(c_incident incidentObj)
		{
			// Only positions of closed bookings for the incident are listed.
			var incidentArticles = RepositoryItem.ArticleBooking.GetClosedArticleBooking(incidentObj);

			if (incidentArticles.Any())
			{
				// Combines one equality test per closed booking with OR, then drops image
				// positions.
				return All().CreateOrFilter(incidentArticles, v => { return o => o.article_booking_id == v; })
							.Where(a => (a.image_data == null));
			}
			else
			{
				// Without closed bookings an empty query is returned, so no OR filter is built
				// from an empty list.
				return Enumerable.Empty<article_booking_pos>().AsQueryable();
			}
		}

		#endregion

		public string GetObjectValue(object objectInfo)
		{
			article_booking_pos objData = (article_booking_pos)objectInfo;

			return $@"{objData.article_id.number}";
		}

		/// <summary>
		/// Liefert alle Art pos aus dem Kopf besteht, die in einer Bestandsbuchung gebucht wurde
		/// </summary>
		/// <param name="bookingObj">article_booking Object</param>
		/// <returns>Alle article booking pos des Buchung Kopfes </returns>
		public IQueryable<article_booking_pos> GetArticlePos(article_booking bookingObj, bool withImageArticle = true)
		{
			// Passing false leaves out positions that carry image_data.
			if (withImageArticle == false)
			{
				return All().Where(t => t.article_booking_id == bookingObj && t.image_data == null);
			}
			else
			{
				return All().Where(t => t.article_booking_id == bookingObj);
			}
		}

		/// <summary>
		/// Liefert alle Art pos des Buchung Kopfes
		/// </summary>
		/// <param name="bookingObj">article_booking Object</param>
		/// <returns>Alle article pos des Buchung Kopfes </returns>
		public IQueryable<article_booking_pos> GetArticleListPos(article_booking bookingObj)
		{
			return All().Where(t => t.article_booking_id == bookingObj);
		}

		/// <summary>
		/// Liefert alle nicht gescannten Bild-artikel des Buchung Kopfes
		/// </summary>
		/// <returns></returns>
		public IQueryable<article_booking_pos> GetArticleImagePos(article_booking bookingObj)
		{
			// Image positions still waiting to be scanned.
			return All().Where(t => t.article_booking_id == bookingObj && t.image_data != null && t.is_scanned == false);
		}

		/// <summary>
		/// Liefert alle gescannte artikel 
		/// </summary>
		/// <returns></returns>
		public IQueryable<article_booking_pos> GetArticleScanPos(article_booking bookingObj)
		{
			// Scanned positions without image data.
			return All().Where(t => t.article_booking_id == bookingObj && t.image_data == null && t.is_scanned == true);
		}

		/// <summary>
		/// Liefert alle Objekte des Buchung Kopfes zum Synchronisieren
		/// </summary>
		/// <returns></returns>
		public IQueryable<article_booking_pos> ObjectsToPushSync(article_booking bookingObj)
		{
			return  All().Where(t => t.article_booking_id == bookingObj);
		}

		/// <summary>
		/// Bestandsbuchungspositionen des Buchung Kopfes werden gelöscht
		/// </summary>
		/// <param name="bookingObj">article_booking object</param>
		public void DeleteStockBookingPos(article_booking bookingObj)
		{
			// Only positions whose source is a stock_pos row are removed; other positions of the
			// booking stay.
			var stockBookings = All().Where(p => p.article_booking_id == bookingObj && p.src_pos_ref_table == "stock_pos");
			if (stockBookings.Any())
			{
				RealmTableRepository table = CommonSettings.DbRepository;
				// All matching positions go in one transaction.
				using (var tran = table.BeginWrite())
				{
					foreach (var bookings in stockBookings)
					{
						table.Remove(bookings);
					}
					tran.Commit();
				}
			}
		}
	}
}
