/*
 * Shows one stocktake position for counting, with an editable quantity and stock place plus
 * read-only date and article details. The constructor stores the stock and position, builds the
 * two input controls, disables them when the parent stocktake's closed_state_helper is "Closed",
 * then sets the title and toolbar and renders once. RenderPage fills the inputs from the position,
 * and the Save button exists only when the state is "Open". OnSaveClicked validates the quantity,
 * writes it with the count time, a status color and any chosen stock place inside a database write
 * transaction, then calls DoCloseStatus and pops the page.
 */
using System;
using DorveRio.Do;
using DorveRio.Ui.Component;
using DorveRio.BaseObjects.Translation;
using Calnotor;
using Realms;
using Xamarin.Forms;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Layout;
using DorveRio.Common;
using Calnotor.TableObjects;
using DorveRio.Ui.Extensions;
using DorveRio.Repositories;
using DorveRio.Ui.Utilities.HelpClass;
using Calnotor.ERP.Shared;
using DorveRio.Repository;
using DorveRio.Ui.Utilities;
using Calnotor.BO;

namespace DorveRio.Ui.Pages.StockPage
{
    public class StocktakePosPage : TELRIRIXContentPage
    {
        /// <summary>
        /// Stock the position belongs to; it is passed to the stock place selector in RenderPage.
        /// </summary>
        stock m_StockObject;
        stocktake_pos m_StocktakePosObject;

        TELRIRIXSelectListObjectLayout<stock_place> m_StockPlace;
        TELRIRIXEntryLayout m_StocktakeQuantity;

        /// <summary>
        /// Callback raised after a successful save, just before the page pops, so the opener can
        /// refresh.
        /// </summary>
        public Action DoCloseStatus;

        public StocktakePosPage(stock stockObj, stocktake_pos stocktakePosObj)
        {
            m_StockObject = stockObj;
            m_StocktakePosObject = stocktakePosObj;

            // The numeric keyboard limits input; the value is parsed in OnSaveClicked.
            m_StocktakeQuantity = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.stocktakePage_quantity), Keyboard.Numeric, "");
            m_StockPlace = new TELRIRIXSelectListObjectLayout<stock_place>(TranslationManager.GetTranslation(TranslationType.stock_place_header), 
                                                                        TranslationManager.GetTranslation(TranslationType.template_default));
            
            // A closed stocktake gets read-only inputs; leaving out the Save button is handled
            // separately in RenderToolbar.
            if (m_StocktakePosObject.stocktake_id.closed_state_helper == "Closed")
            {      
                m_StocktakeQuantity.SetEntryEnable(false);
                m_StockPlace.SetToUnEnabled();
            }

            RenderTitle(TranslationManager.GetTranslation(TranslationType.stocktakeListPage_title) + ": " + m_StocktakePosObject.article_id.number); 

            RenderToolbar();
            RenderPage();
        }
        
        public override void DisposePage() { }

        public override void RenderPage()
        {
            // The stock object is handed to the stock place selector together with its repository
            // item and template.
            m_StockPlace.SetSelectListPageInfo(RepositoryItem.StockPlace, StockPlaceTemplate.GetTemplate(), m_StockObject);                     

            TELRIRIXDatePickerLayout dateLayout = new TELRIRIXDatePickerLayout(TranslationManager.GetTranslation(TranslationType.datePicker_date));
            // The date is for display only: it shows when the position was last counted, or the
            // current time if it never was.
            dateLayout.SetToUnEnabled();

            DateTime dateTime = DateTime.Now;
            if (m_StocktakePosObject.stocktake_date != null)
            {
                dateTime = m_StocktakePosObject.stocktake_date.Value.DateTime;
            }

            dateLayout.SetDatePickerText(dateTime);

            if (m_StocktakePosObject.stock_place_id != null)
            {
                m_StockPlace.SetSelectedObject(m_StocktakePosObject.stock_place_id, m_StocktakePosObject.stock_place_id.name);
            }

            // stocktake_quantity is nullable; an uncounted position shows an empty entry because a
            // null nullable value prints as an empty string.
            m_StocktakeQuantity.SetTextValue(m_StocktakePosObject.stocktake_quantity.ToString());
    
            // Article info
            TELRIRIXTextLayout articleNumber = new TELRIRIXTextLayout(TranslationManager.GetTranslation(TranslationType.article_number),
                                                            m_StocktakePosObject.article_id.number);

            // For example, an expected quantity of 12 with unit text "pcs" gives "12  pcs";
            // without a unit it is just "12".
            string quantityAndUnitText = m_StocktakePosObject.expected_quantity.ToString();
            if (m_StocktakePosObject.article_id.article_unit_id != null)
            {
                quantityAndUnitText += ("  " + m_StocktakePosObject.article_id.article_unit_id?.unit_text);
            }
            TELRIRIXTextLayout stocktakePosQuantity = new TELRIRIXTextLayout(TranslationManager.GetTranslation(TranslationType.stockTakePosText),
                                                                   quantityAndUnitText);

            TELRIRIXTextLayout description = new TELRIRIXTextLayout(TranslationManager.GetTranslation(TranslationType.articlePage_description1),
                                                          m_StocktakePosObject.article_id.rich_text_id1);
            description.SetLayoutHeightAdd(20);

            // Final composition
            StackLayout stackLayout = new StackLayout
            {
                Padding = new Thickness(5),
                Spacing = 10,
                Children =
                {
                    dateLayout,
                    m_StocktakeQuantity,
                    m_StockPlace,
                    DataLayoutProvider.GetLineSeperator(),
                    articleNumber,
                    stocktakePosQuantity,
                    description
                }
            };
            Content = new ScrollView
            {
                Content = stackLayout
            };
        }

        public override void RenderToolbar()
        {
            // Only an open stocktake gets a Save button; any other state leaves the page without
            // one.
            if (m_StocktakePosObject.stocktake_id.closed_state_helper == "Open")
            {
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Save), "control_save.png", OnSaveClicked, ToolbarItemOrder.Primary, 1));
            }
        
        }
  
        public override void RenderTitle(String title)
        {
            Title = title;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Focus goes to the quantity only when it can be edited.
            if (m_StocktakePosObject.stocktake_id.closed_state_helper == "Open")
            {
                m_StocktakeQuantity.SetFocus();
            }
        }

        async void OnSaveClicked()
        {
            double quantity = m_StocktakeQuantity.GetDoubleValue();

            // Validation runs before the write transaction begins, so no transaction is open while
            // dialogs wait for the user.
            if (quantity < 0)
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.error_title),
                                   TranslationManager.GetTranslation(TranslationType.quantity_negative), 
                                   TranslationManager.GetTranslation(TranslationType.ok));
                return;
            }

            if (quantity == 0)
            {
                // A zero count needs confirmation: DisplayAlert returns true for the continue
                // button and false for leave, which aborts the save.
                bool showStockTakeValidationAlert = await DisplayAlert(TranslationManager.GetTranslation(TranslationType.information_title),
                                                                       TranslationManager.GetTranslation(TranslationType.quantity_zero),
                                                                       TranslationManager.GetTranslation(TranslationType.continue_text),
                                                                       TranslationManager.GetTranslation(TranslationType.leave));

                if (showStockTakeValidationAlert == false)
                {
                    return;
                }
            }

            RealmTableRepository rep = CommonSettings.DbRepository;
            using (ITableTransaction transaction = rep.BeginWrite())
            {
                // An empty entry resets the position to uncounted, clearing quantity and date and
                // marking it red (#FF0000); any entered text stores the parsed quantity with the
                // current time and green (#008000).
                if (string.IsNullOrEmpty(m_StocktakeQuantity.GetTextValue()))
                {
                    m_StocktakePosObject.stocktake_quantity = null;
                    m_StocktakePosObject.stocktake_date = null;
                    m_StocktakePosObject.quantity_state_color = "#FF0000";
                }
                else
                {
                    m_StocktakePosObject.stocktake_quantity = quantity;
                    m_StocktakePosObject.stocktake_date = DateTimeOffset.Now;
                    m_StocktakePosObject.quantity_state_color = "#008000";
                }

                stock_place selectedStockPlace = m_StockPlace.GetSelectedObject();
                // The stock place is only replaced when one is selected; an existing place is
                // never cleared here.
                if (selectedStockPlace != null)
                {
                    m_StocktakePosObject.stock_place_id = selectedStockPlace;
                }

                // Saved and committed in the same transaction as the field changes above.
                rep.SaveObj(m_StocktakePosObject);
                transaction.Commit();
            }

            // The callback runs before PopPage, so the caller sees the updated position.
            DoCloseStatus?.Invoke();
            PopPage();
        }
    }
}
