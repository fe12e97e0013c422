using System;
using System.Collections.Generic;
using System.Linq;

using Rg.Plugins.Popup.Extensions;
using DorveRio.BaseObjects.Translation;
using DorveRio.Objects;
using DorveRio.Repositories;
using DorveRio.Ui.Dialog;
using Xamarin.Forms;

namespace DorveRio.Ui.Utilities.HelpClass
{
	/// <summary>
	/// ArticleScan
	/// </summary>
	public class ArticleScan
	{
		/// <summary>
		/// Wird irgendwoher gerufen, wo man einen gescannten Code bekommt.
		/// Prüft, ob der gescannte Code ein Artikel ist.
		/// </summary>
		/// <param name="owner">The owner.</param>
		/// <param name="stockObject">The stock object.</param>
		/// <param name="SaveScanArticle">The save scan article.</param>
		/// <param name="scanText">The scan text.</param>
		/// <summary>
		/// Adds item under key; a key already taken gets " 2", " 3", ... appended, so entries with
		/// the same text both stay selectable.
		/// </summary>
		static void AddUnique(Dictionary<string, object> dictionaryList, string key, object item)
		{
			string uniqueKey = key;
			for (int n = 2; dictionaryList.ContainsKey(uniqueKey); n++)
				uniqueKey = key + " " + n;
			dictionaryList.Add(uniqueKey, item);
		}

		public static async void FindAndSaveStockPosArticle(ContentPage owner, DorveRio.Do.stock stockObject, Action<DorveRio.Do.stock_pos, string> SaveScanArticle, string scanText)
		{
			// Every lookup path starts here: no match shows NoArticleFound, one match looks for a
			// linked position, several matches filter the stock positions by all matched articles.
			IQueryable<DorveRio.Do.article> articleObject = DorveRio.Repositories.RepositoryItem.Article.FindAllArticle(scanText);
			if (articleObject.Any())
			{
				//-- einmaliges vorkommnis --
				if (articleObject.Count() == 1)
				{
					//-- gibt es eine vorhanden Position --
					DorveRio.Do.stock_pos stockPosObj = RepositoryItem.StockPos.FindStockPosWithLinkArticle(stockObject, articleObject.FirstOrDefault());
					// A single article with no linked position in this stock is an error here;
					// unlike the stocktake path, no new position is offered.
					if (stockPosObj != null)
					{
						//-- alles ok, dann schreiben ans Objekt --
						SaveScanArticle(stockPosObj, scanText);
						return;
					}
					else
					{
						await owner.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), scanText + "\n" + TranslationManager.GetTranslation(TranslationType.NoLinkArticleFound), TranslationManager.GetTranslation(TranslationType.Ok));
						return;
					}
				}
				else
				{	//-- mehrmaliges vorkommnis --
					// Several articles share the scanned code, so the positions are looked up for
					// the whole set and only those present in this stock are offered.
					IQueryable<DorveRio.Do.stock_pos> stockPosObject = DorveRio.Repositories.RepositoryItem.StockPos.FindAllStockPos(stockObject, articleObject);
					if (stockPosObject.Any())
					{
						//-- einmaliges vorkommnis --
						if (stockPosObject.Count() == 1)
						{
							// foundPos is never used; the saved position is the single entry of
							// stockPosObject.
							DorveRio.Do.stock_pos foundPos = DorveRio.Repositories.RepositoryItem.StockPos.FindStockPos(stockObject, articleObject.FirstOrDefault());
							SaveScanArticle(stockPosObject.FirstOrDefault(), scanText);
							return;
						}
						else
						{
							Dictionary<string, object> dictionaryList = new Dictionary<string, object>();
							foreach (DorveRio.Do.stock_pos item in stockPosObject)
							{
								// The dictionary key is the text shown in the dialog. Two
								// positions whose article number and catalog address name are both
								// equal give the same text, so AddUnique appends a counter to keep keys apart.
								AddUnique(dictionaryList, item.article_id.number + " (" + item.article_id?.catalog_id?.address_id?.name + ")", item);
							}
							StringListDialog dlg = new StringListDialog(dictionaryList, TranslationManager.GetTranslation(TranslationType.Choice), "Es wurde mehere Artikel mit gleichen Nummern gefunden\nBitte wählen Sie einen Artikel aus.", TranslationManager.GetTranslation(TranslationType.Cancel), true);
							// The handler is attached only after the popup has been pushed, so the
							// dialog must not raise SelectedObject while the push is still
							// pending.
							await owner.Navigation.PushPopupAsync(dlg, true);

							dlg.SelectedObject = (sposObj) =>
							{
								Device.BeginInvokeOnMainThread(() =>
								{
									// The selection may arrive off the UI thread, so the callback
									// is sent back to the main thread. A selected object that is
									// not a stock_pos reaches the callback as null.
									SaveScanArticle(sposObj as DorveRio.Do.stock_pos, scanText);
								});
							};
							return;
						}
					}
					else
					{
						await owner.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), scanText + "\n" + TranslationManager.GetTranslation(TranslationType.NoLinkArticleFound), TranslationManager.GetTranslation(TranslationType.Ok));
						return;
					}
				}
			}
			else
			{
				await owner.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), scanText + "\n" + TranslationManager.GetTranslation(TranslationType.NoArticleFound), TranslationManager.GetTranslation(TranslationType.Ok));
			}
		}

		/// <summary>
		/// If the user confirms, the callback gets a null position and the article, which tells the
		/// caller to create the stocktake position itself. Declining does nothing.
		/// </summary>
		private async static void AskAndSaveNewStocktakePos(ContentPage owner,
			Action<DorveRio.Do.stocktake_pos,
			DorveRio.Do.article> SaveScanArticle,
			DorveRio.Do.article articleObj,
			string scanText)
		{
			//-- kann die Position nachgetragen werden? --
			if (await owner.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), scanText + "\n" + TranslationManager.GetTranslation(TranslationType.CanYouSaveThePos), TranslationManager.GetTranslation(TranslationType.Yes), TranslationManager.GetTranslation(TranslationType.No)))
			{
				//-- nachtragen --
				SaveScanArticle(null, articleObj);
				return;
			}
			else
			{
				return;
			}
		}

		/// <summary>
		/// Wird irgendwoher gerufen, wo man einen gescannten Code bekommt.
		/// Prüft, ob der gescannte Code ein Artikel ist.
		/// </summary>
		/// <param name="owner">The owner.</param>
		/// <param name="stocktakeObject">The stocktake object.</param>
		/// <param name="SaveScanArticle">The save scan article.</param>
		/// <param name="scanText">The scan text.</param>
		public async static void FindAndSaveStocktakePosArticle(ContentPage owner, DorveRio.Do.stocktake stocktakeObject, Action<DorveRio.Do.stocktake_pos, DorveRio.Do.article> SaveScanArticle, string scanText)
		{
			// This is an async void method, so an exception would otherwise escape to the
			// synchronization context. It is written to the error journal instead.
			try
			{
				IQueryable<DorveRio.Do.article> articleObject = DorveRio.Repositories.RepositoryItem.Article.FindAllArticle(scanText);
				if (articleObject.Any())
				{
					//-- einmaliges vorkommnis --
					if (articleObject.Count() == 1)
					{
						//-- gibt es eine vorhanden Position --
						DorveRio.Do.stocktake_pos stockPosObj = RepositoryItem.StocktakePos.FindStocktakePosWithLinkArticle(stocktakeObject, articleObject.FirstOrDefault());

						if (stockPosObj != null)
						{
							//-- alles ok, dann schreiben ans Objekt --
							SaveScanArticle(stockPosObj, stockPosObj.article_id);
							return;
						}
						else
						{
							// Not awaited: this method returns while the question is still open.
							AskAndSaveNewStocktakePos(owner, SaveScanArticle, articleObject.FirstOrDefault(), scanText);
						}
					}
					else
					{   //-- mehrmaliges vorkommnis --
						IQueryable<DorveRio.Do.stocktake_pos> stock_pos_list = DorveRio.Repositories.RepositoryItem.StocktakePos.FindAllStocktakePos(stocktakeObject, articleObject);
						if (stock_pos_list.Any())
						{
							//-- einmaliges vorkommnis --
							if (stock_pos_list.Count() == 1)
							{
								DorveRio.Do.stocktake_pos position = stock_pos_list.FirstOrDefault();
								SaveScanArticle(position, position.article_id);
								return;
							}
							else
							{
								// The dialog is built and pushed on the main thread, and the
								// method returns before the popup appears. An exception raised
								// inside this lambda is not caught by the surrounding try.
								Device.BeginInvokeOnMainThread(async () =>
								{
									Dictionary<string, object> dictionaryList = new Dictionary<string, object>();
									foreach (DorveRio.Do.stocktake_pos item in stock_pos_list)
									{
										AddUnique(dictionaryList, item.article_id.number + " (" + item.article_id.catalog_id?.address_id?.name + ")", item);
									}
									StringListDialog dlg = new StringListDialog(dictionaryList, TranslationManager.GetTranslation(TranslationType.Choice), "Es wurde mehere Artikel mit gleichen Nummern gefunden\nBitte wählen Sie einen Artikel aus.", TranslationManager.GetTranslation(TranslationType.Cancel), true);
									await owner.Navigation.PushPopupAsync(dlg, true);

									dlg.SelectedObject = (sposObj) =>
									{
										Device.BeginInvokeOnMainThread(() =>
										{
											DorveRio.Do.stocktake_pos posObj = sposObj as DorveRio.Do.stocktake_pos;
											// posObj is null when the selection is not a
											// stocktake_pos, so reading article_id would throw.
											SaveScanArticle(posObj, posObj.article_id);
										});
									};
								});
								return;
							}
						}
						else
						{
							// Several articles matched but none has a position in this stocktake.
							// The first article is offered for a new position.
							AskAndSaveNewStocktakePos(owner, SaveScanArticle, articleObject.FirstOrDefault(), scanText);
						}
					}
				}
				else
				{
					await owner.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), scanText + "\n" + TranslationManager.GetTranslation(TranslationType.NoArticleFound), TranslationManager.GetTranslation(TranslationType.Ok));
				}
			}
			catch (Exception ex)
			{
				DorveRio.Common.SaveErrorJournal.SaveError(ex.Message);
			}
		}

		/// <summary>
		/// Wird irgendwoher gerufen, wo man einen gescannten Code bekommt.
		/// Prüft, ob der gescannte Code ein Artikel ist.
		/// </summary>
		/// <param name="owner">The owner.</param>
		/// <param name="SaveScanArticle">The save scan article.</param>
		/// <param name="ShowFreeArticleWin">The show free article window.</param>
		/// <param name="scanText">The scan text.</param>
		public static void FindAndSaveArticle(ContentPage owner, Action<DorveRio.Do.article> SaveScanArticle, Action<string> ShowFreeArticleWin, string scanText)
		{
			IQueryable<DorveRio.Do.article> articlelist = DorveRio.Repositories.RepositoryItem.Article.FindAllArticle(scanText);
			if (articlelist.Any())
			{
				if (articlelist.Count() == 1)
				{
					SaveScanArticle(articlelist.FirstOrDefault());
				}
				else
				{
					Dictionary<string, object> dictionaryList = new Dictionary<string, object>();
					foreach (DorveRio.Do.article item in articlelist)
					{
						AddUnique(dictionaryList, item.number + " (" + item.catalog_id?.address_id?.name + ")", item);
					}
					StringListDialog dlg = new StringListDialog(dictionaryList, TranslationManager.GetTranslation(TranslationType.Choice), "Es wurde mehere Artikel mit gleichen Nummern gefunden\nBitte wählen Sie einen Artikel aus.", TranslationManager.GetTranslation(TranslationType.Cancel), true);
					// Not awaited: the handler below is set while the push may still be running.
					owner.Navigation.PushPopupAsync(dlg, true);

					dlg.SelectedObject = (articleObj) =>
					{
						Device.BeginInvokeOnMainThread(() =>
						{
							SaveScanArticle(articleObj as DorveRio.Do.article);
						});
					};
				}
			}
			else
			{
				// With no free-article callback, an unknown code only shows an alert.
				if (ShowFreeArticleWin != null)
				{
					ShowFreeArticleWin(scanText);
				}
				else
				{
					// Not awaited, so the method returns before the alert is closed.
					owner.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), scanText + "\n" + TranslationManager.GetTranslation(TranslationType.NoArticleFound), TranslationManager.GetTranslation(TranslationType.Ok));
				}
			}
		}
	}
}
