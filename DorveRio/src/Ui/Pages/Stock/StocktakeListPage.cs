/*
 * Lists every stocktake from the repository as tappable rows, and opens a stocktake page either
 * for a tapped row or for a stock picked on a selection page. RenderPage rebuilds the list and
 * OnAppearing calls it, so coming back from a pushed page shows current data. Each row's
 * BindingContext holds its stocktake, and the tap handler reads it back from there to know which
 * record to open. Adding a stocktake first resolves a company, then lets the user choose a stock,
 * then looks up an existing stocktake for that stock before pushing the page.
 */
using System;
using System.Linq;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Pages.Stock;
using DorveRio.Ui.Pages.StockPage;
using DorveRio.Ui.Extensions;
using Xamarin.Forms;
using Calnotor.TableObjects;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Utilities;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Utilities.HelpClass;

namespace DorveRio.Ui.Pages.Stock
{
    public class StocktakeListPage : TELRIRIXContentPage
    {
        /// <summary>
        /// Frame holding the header with its add button and the stocktake rows; it is created once
        /// in the constructor and refilled on each render.
        /// </summary>
        TELRIRIXHeaderChildFrame m_StocktakeList;

        public StocktakeListPage()
        {
            m_StocktakeList = new TELRIRIXHeaderChildFrame(TranslationManager.GetTranslation(TranslationType.stocktakeListPage_list));

            // Tapping the header's add area starts the flow for a new stocktake.
            m_StocktakeList.AddButtonLayout.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    ShowAddStocktake();
                })
            });

            StackLayout stackLayout = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    m_StocktakeList,
                }
            };

            RenderTitle(TranslationManager.GetTranslation(TranslationType.stocktakeListPage_title));
            RenderToolbar();
        }
        
        public override void DisposePage()
        {
            m_StocktakeList = null;
        }

        /// <summary>
        /// Runs on every appearance, so the content is replaced each time rather than built once.
        /// </summary>
        public override void RenderPage()
        {
            RenderStocktakeList();

            StackLayout stackLayout = new StackLayout
            {
                Spacing = 0,
                Children =
                {                                                    
                    m_StocktakeList,
                    PageFooter.GetHomePageFooter()
                }
            };

            Content = new ScrollView
            {
                Content = stackLayout
            };
        }

        public override void RenderToolbar()
        {}
  
        public override void RenderTitle(String title)
        {
            Title = title;
        }
        
        protected override void OnAppearing()
        {
            base.OnAppearing();
            RenderPage();
        }

        void RenderStocktakeList()
        {      
            // Clearing first keeps rows from piling up, since this runs every time the page
            // appears.
            m_StocktakeList.ClearContent();

            IQueryable<stocktake> stocktakes = StocktakeRepository.All();
            if (stocktakes.Any())
            {
                foreach (stocktake stocktake in stocktakes)
                {
                    bool isClosedState = stocktake.closed_state == Calnotor.ERP.Shared.ClosedStateType.Closed;

                    // The status text is chosen from the closed and open translation types
                    // according to isClosedState.
                    string isClosedStateText = Utils.MergeBoolean(isClosedState, TranslationType.stocktakeListPage_isClosedState, TranslationType.stocktakeListPage_isOpenState);
                    string dateText = stocktake.start_date.ToDateFormat();

                    // Only closed stocktakes show an end date, e.g. a closed one reads "start -
                    // end (stock name)" and an open one "start (stock name)"; with no stock the
                    // null-conditional yields null, which concatenates as empty, giving "()".
                    if (isClosedState == true)
                    {
                        dateText += " - " + stocktake.end_date.ToDateFormat();
                    }

                    dateText += " (" + stocktake.stock_id?.name + ")";

                    StackLayout stocktakeLayout = DataLayoutProvider.GetHorizontalLayout(dateText, isClosedStateText);

                    m_StocktakeList.AddItems(false, stocktakeLayout);
                    // The tap handler reads the stocktake back from this BindingContext.
                    stocktakeLayout.BindingContext = stocktake;
                    stocktakeLayout.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = new Command(() =>
                        {
                            // The row itself is passed as sender; the event arguments are not
                            // used.
                            OnStocktakeListTapped(stocktakeLayout, null);
                        })
                    });
                }
            }
            m_StocktakeList.ShowFrameContent();
        }

        async void ShowAddStocktake()
        {
            // Without a company the add flow stops without a message.
            company company = await HelperClass.GetCompany(this);
            if (company == null)
            {
                return;
            }

            SelectListPage<stock> select_page = new SelectListPage<stock>(TranslationManager.GetTranslation(TranslationType.stocktakeListPage_list_title),
                                                                          RepositoryItem.Stock,
                                                                          StockTemplate.GetTemplate(true),
                                                                          false, false, false, company);
            PushPage(select_page);
            // Runs when the selection page closes; only the first selected stock is used.
            select_page.PageClose = () =>
            {
                if (select_page.SelectedObjects.Count > 0)
                {
                    stock item = select_page.SelectedObjects.First().Item;
                    if (item != null)
                    {
                        // A stocktake found for this stock is handed to StocktakePage after an
                        // alert; the alert is not awaited, so the page is pushed at once, and when
                        // none is found null is passed instead.
                        stocktake openStocktake = StocktakeRepository.FindStocktake(item);
                        if (openStocktake != null)
                        {
                            DisplayAlert(TranslationManager.GetTranslation(TranslationType.stocktakeListPage_list_title),
                                         "Es wurde für das ausgewählte Lager eine Offene Lager Inventur gefunden. Diese wird jetzt geöffnet",
                                         TranslationManager.GetTranslation(TranslationType.ok));
                        }
            
                        PushPage(new StocktakePage(item, openStocktake));
                    }
                }
            };
        }

        void OnStocktakeListTapped(object sender, EventArgs args)
        {
            // The cast throws for any sender that is not a StackLayout; the only caller passes the
            // row layout.
            StackLayout layout = (StackLayout)sender;
            if (layout != null)
            {
                stocktake tapped_stocktake = (stocktake)layout.BindingContext;
                if (tapped_stocktake != null)
                {
                    PushPage(new StocktakePage(tapped_stocktake.stock_id, tapped_stocktake));
                }
            }
        }
    }
}
