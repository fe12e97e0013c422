/*
 * Gets the stock-position filter bar's fixed checkboxes by state, labels each with a translated
 * text and attaches a tap recognizer that calls the caller's action. The stocktake variant adds
 * three boxes in order: place, hide record and show record. Both render methods add the same place
 * box, so calling both on one filter adds it to the layout twice.
 */
using System;
using DorveRio.BaseObjects.Translation;
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
	/// <summary>
	/// Builds the stock-position filter bars and wires each tap to the caller's action.
	/// </summary>
	public static class ArticleStockPosFilter
	{
		/// <summary>
		/// The recognizer only calls the action and does not read the box's checked state, so any
		/// such check is left to the action.
		/// </summary>
		public static void RenderArticleStockPosFilter(TELRIRIXFilterStockPos filterObj,
		                                               Action showArticleStockPosPlace)
		{
			var stockPosCheckbox = filterObj.AddCheckBox(TELRIRIXFilterFrame.FilterState.StockPosPlace, TranslationManager.GetTranslation(TranslationConstant.SHOW_ONLY_PLACE));
			stockPosCheckbox.GestureRecognizers.Add(new TapGestureRecognizer
			{
				Command = new Command(delegate () { showArticleStockPosPlace(); })
			});
		}

        /// <summary>
        /// Stocktake variant: the place box plus a hide/show record pair.
        /// </summary>
        public static void RenderArticleStocktakePosFilter(TELRIRIXFilterStockPos filterObj,
                                                           Action showArticleStockPosPlace,
                                                           Action stocktakePosHideRecord,
                                                           Action stocktakePosShowRecord)
        {
			// AddCheckBox appends to the filter's layout, so the place box appears first.
			var stockPosCheckbox = filterObj.AddCheckBox(TELRIRIXFilterFrame.FilterState.StockPosPlace, TranslationManager.GetTranslation(TranslationConstant.SHOW_ONLY_PLACE));
			stockPosCheckbox.GestureRecognizers.Add(new TapGestureRecognizer
			{
				Command = new Command(delegate () { showArticleStockPosPlace(); })
			});
            
			// The hide-record box is passed checked, matching its constructor default, so records
			// start hidden.
			var stocktakePosHide = filterObj.AddCheckBox(TELRIRIXFilterFrame.FilterState.StocktakePosHideRecord, TranslationManager.GetTranslation(TranslationConstant.HIDE_RECORD), true);
			stocktakePosHide.GestureRecognizers.Add(new TapGestureRecognizer
			{
				Command = new Command(delegate () { stocktakePosHideRecord(); })
			});
            
			// The show box keeps the default unchecked state, so hide and show start opposite.
			var stocktakePosShow = filterObj.AddCheckBox(TELRIRIXFilterFrame.FilterState.StocktakePosShowRecord, TranslationManager.GetTranslation(TranslationConstant.SHOW_RECORD));
			stocktakePosShow.GestureRecognizers.Add(new TapGestureRecognizer
			{
				Command = new Command(delegate () { stocktakePosShowRecord(); })
			});
        }
	}
}
