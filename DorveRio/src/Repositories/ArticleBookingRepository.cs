/*
 * Manages article booking headers that hang off an incident and derives article lists from them.
 * Search returns the articles of the incident's closed bookings, gathered in memory from
 * ArticleBookingPos and then narrowed by the search words. GetOrCreateArticleBooking finds the
 * open stock booking for an incident and a stock, or builds a new one without saving it.
 * DeleteStockBooking first removes each stock booking's stock positions through ArticleBookingPos,
 * then removes the bookings themselves in one transaction.
 */
using System.Linq;
using Calnotor.ERP.Shared;
using Acr.UserDialogs;
using Calnotor.TableObjects;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repository;
using System;
using System.Collections.Generic;
using Realms;
using DorveRio.Ui.Utilities.HelpClass;

namespace DorveRio.Repositories
{
	public class ArticleBookingRepository : IPageRepository<article>
	{
		#region Interface Methoden
		public IQueryable<article_booking> All()
		{
			return CommonSettings.DbRepository.All<article_booking>()
				.Where(a => a.delete_journal_id == null);

		}
		public IQueryable<article_booking> GetObjects(c_incident c_incidentObject)
		{
			// Newest bookings come first, ordered by create_date.
			return All().Where(t => t.parent_id == c_incidentObject).OrderByDescending(t => t.create_date);
		}
		/// <summary>
		/// Search returns articles, not bookings, which matches the IPageRepository&lt;article&gt;
		/// this class implements.
		/// </summary>
		public IQueryable<article> Search(SearchContext context)
		{
			var incidentObj = (c_incident)context?.AdditionalObj;

			if (incidentObj != null)
			{
				var query = this.GetBookingArticle(incidentObj);

				if (string.IsNullOrEmpty(context?.SearchText) == false)
				{
					// When the incident has no booked articles, the word filtering is skipped and
					// the empty result is returned as it is.
					if (query.Count() > 0)
					{
						var separatedWords = HelperClass.GetSplitWord(context.SearchText, true);

						foreach (var word in separatedWords)
						{
							// This runs over the in-memory list from GetBookingArticle; each word
							// must appear, ignoring case, in one of the five article fields.
							query = query.Where(o =>
								(o.number != null && o.number.Contains(word, StringComparison.OrdinalIgnoreCase))
								|| (o.searchkey != null && o.searchkey.Contains(word, StringComparison.OrdinalIgnoreCase))
								|| (o.rich_text_id1 != null && o.rich_text_id1.Contains(word, StringComparison.OrdinalIgnoreCase))
								|| (o.custom_number != null && o.custom_number.Contains(word, StringComparison.OrdinalIgnoreCase))
								|| (o.custom_searchkey != null && o.custom_searchkey.Contains(word, StringComparison.OrdinalIgnoreCase)));
						}
					}
				}
				return query;
			}
			else
			{
				return Enumerable.Empty<article>().AsQueryable();
			}
		}

		public string GetObjectValue(object objectInfo)
		{
			return ((article)objectInfo).number;
		}

		#endregion

		/// <summary>
		/// Liefert article_booking Object des Stock
		/// 
		/// Wenn der article_booking des stock nicht erstellt wird, die werden erstellt.
		/// 
		/// </summary>
		/// <param name="cIncidentObject">cIncident Object</param>
		/// <param name="stockgObject">stock Object</param>
		public article_booking GetOrCreateArticleBooking(c_incident cIncidentObject, stock stockgObject)
		{
			article_booking articleBookingResult = null;
			var typeArticleBooking = ArticleBookingType.Stock.ToString();
			var closeState = ClosedStateType.Open.ToString();

			// Only a booking of type Stock that is still Open and tied to the same incident and
			// stock is reused; if the only match is closed, a new booking is built.
			var searchAbObj = All().Where(t => t.booking_type_helper == typeArticleBooking && t.parent_id == cIncidentObject && t.src_ref_id == stockgObject && t.closed_state_helper == closeState).FirstOrDefault();

			if (searchAbObj == null)
			{

				// The new booking is only constructed here, not written to the database; its
				// company is taken from the incident.
				articleBookingResult = new article_booking()
				{
					booking_type = ArticleBookingType.Stock,
					company_id = cIncidentObject.company_id,
					src_ref_db = "company",
					src_ref_table = "stock",
					src_ref_id = stockgObject,
					parent_id = cIncidentObject,
					closed_state = ClosedStateType.Open,
				};
			}
			else
			{
				articleBookingResult = searchAbObj;
			}

			return articleBookingResult;
		}

		/// <summary>
		/// Liefert alle article_boookings nach den Incident angelegt sind, aber geschlossen sind.
		/// </summary>
		/// <param name="cIncidentObject">cIncident Object</param>
		/// <returns> alle article_boookings des Incident Object, die geschlossen wurden sind.</returns>
		public IQueryable<article_booking> GetClosedArticleBooking(c_incident cIncidentObject)
		{
			// Matches the literal "Closed", the same text that ObjectsToPushSync gets from
			// ClosedStateType.Closed through ToString.
			return All().Where(t => t.parent_id == cIncidentObject && t.closed_state_helper == "Closed").OrderByDescending(t => t.create_date);
		}

		/// <summary>
		/// Liefert alle artikel gebucht sind, unter diese Icident object
		/// </summary>
		/// <param name="cIncidentObject">cIncident Object</param>
		/// <returns>alle artikel in buchung von CIncident Object</returns>
		public IQueryable<article> GetBookingArticle(c_incident cIncidentObject)
		{
			var listOfArticle = new List<article>();
			var closedArticleBookingObj = All().Where(t => t.parent_id == cIncidentObject && t.closed_state_helper == "Closed");

			if (closedArticleBookingObj.Any())
			{
				foreach (var articleBooking in closedArticleBookingObj)
				{
					// With withImageArticle false, positions that have image data are skipped. An
					// article booked in several positions is added once per position, so the list
					// can contain repeats.
					foreach (var boookingPosObj in RepositoryItem.ArticleBookingPos.GetArticlePos(articleBooking, false))
					{
						listOfArticle.Add(boookingPosObj.article_id);
					}
				}
			}

			// AsQueryable over a List gives LINQ to Objects, so any later filters run in memory
			// and not in Realm.
			return listOfArticle.AsQueryable<article>();
		}


		/// <summary>
		/// Liefert alle geänderte article_boookings Objekte (z.B. neu angelegt)
		/// </summary>
		/// <returns></returns>
		public IQueryable<article_booking> ObjectsToPushSync( ClosedStateType IsClose = ClosedStateType.Closed)
		{
			// The enum name becomes the stored text, for example the default Closed gives
			// "Closed". Only bookings with id 0 in that state are returned, and
			// ClosedStateType.Open selects the unsaved open ones instead.
			var state = IsClose.ToString();

			return All().Where(t => t.id == 0 && t.closed_state_helper == state);
		}


		/// <summary>
		/// Bestandsbuchungsobject und die dazu geoberartikel werden gelöscht
		/// </summary>
		/// <param name="cIncidentObj">c_incident object</param>
		public void DeleteStockBooking(c_incident cIncidentObj)
		{
			// Stock bookings are recognised by src_ref_table "stock", the value that
			// GetOrCreateArticleBooking sets.
			var stockBookings = All().Where(p => p.parent_id == cIncidentObj && p.src_ref_table == "stock");

			if (stockBookings.Any())
			{
				foreach (var bookingPos in stockBookings)
				{
					// Positions are removed first, each booking's positions in a transaction
					// opened by DeleteStockBookingPos, and the headers are removed afterwards in a
					// separate transaction.
					RepositoryItem.ArticleBookingPos.DeleteStockBookingPos(bookingPos);
				}
				RealmTableRepository table = CommonSettings.DbRepository;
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
