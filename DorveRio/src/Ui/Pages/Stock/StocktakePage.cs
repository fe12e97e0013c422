/*
 * Shows and edits one stock count (stocktake) for one store. It loads the count or creates it,
 * seeds positions from the store's stock positions when the count has none, and lists the
 * positions under a filter frame and a search bar. Filter callbacks, typed search text and returns
 * from child pages all end in UpdateListview, which rebuilds a repository search from the current
 * filter state. Scans, quantity dialogs, the note editor and the toolbar actions write positions
 * or the count inside write transactions on CommonSettings.DbRepository. Which toolbar items
 * appear depends on the count's closed state.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Component;
using DorveRio.Ui.Dialog;
using DorveRio.Ui.Pages.StockPage;
using DorveRio.Repository;
using DorveRio.Ui.Utilities;
using DorveRio.Ui.Component;
using DorveRio.Ui.Utilities.HelpClass;
using Xamarin.Forms;
using XamForms.Controls;
using static DorveRio.BaseObjects.Translation.TranslationManager;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Component;
using DorveRio.Ui.Pages.StockPage;
using System.Threading.Tasks;
using DorveRio.Ui.Utilities;
using System.Linq;
using System;
using System.Collections.Generic;
using Rg.Plugins.Popup.Extensions;
using Calnotor.ERP.Shared;


namespace DorveRio.Ui.Pages.Stock
{
    public class StocktakePage : TELRIRIXContentPage
    {
        #region Fields
        /// <summary>
        /// The store being counted. Its positions seed the count, and it is passed on to child
        /// pages and the stock-place picker.
        /// </summary>
        stock m_StockObject;
        /// <summary>
        /// The count being edited. It may be null on entry; RenderPage then creates one.
        /// DisposePage clears it.
        /// </summary>
        stocktake m_StocktakeObject;
        ListView m_ListView;
        TELRIRIXSearchBar m_SearchBar;
        /// <summary>
        /// Filter frame whose check boxes (show recorded, hide recorded, stock place) and attached
        /// place object drive GetStocktakePosFilter.
        /// </summary>
        TELRIRIXFilterStockPos m_Filter;
        /// <summary>
        /// Sub-menu holding the note entry. It is made visible only for counts that are not
        /// committed.
        /// </summary>
        SubMenuToolBar m_SubMenu;
        #endregion

        #region Constructor 
        /// <summary>
        /// RenderToolbar runs before RenderPage. When stocktakeObj is null, the toolbar is built
        /// while the count is still missing, so no Delete item is added for the count that
        /// RenderPage then creates.
        /// </summary>
        public StocktakePage(stock stockObj, stocktake stocktakeObj)
        {
            m_StockObject = stockObj;
            m_StocktakeObject = stocktakeObj;
            m_SubMenu = new SubMenuToolBar();
            m_Filter = new TELRIRIXFilterStockPos(true);
            m_SearchBar = new TELRIRIXSearchBar(true);
            // Every search change re-queries the positions, passing the typed text as the search
            // context.
            m_SearchBar.DoFilterItemSource = (text) =>
            {
                SearchTextInList(text);
            };

            // Lists stocktake_pos rows. Its ItemTapped handler is attached in RenderPage, not
            // here.
            m_ListView = new ListView()
            {
                ItemTemplate = StocktakePosTemplate.GetTemplate(false, false),
                SeparatorColor = Stylesheet.SeperatorColor,
                IsPullToRefreshEnabled = false,
                HasUnevenRows = true,
                InputTransparent = false,
                IsGroupingEnabled = false,
            };

            RenderTitle(m_StockObject.name);
            RenderToolbar();
            RenderPage();
        }
        #endregion

        #region Extension ContentPage
        /// <summary>
        /// Detaches the tap handler that RenderPage attached and drops the references to the store
        /// and the count.
        /// </summary>
        public override void DisposePage()
        {
            m_StockObject = null;
            m_StocktakeObject = null;
            m_ListView.ItemTapped -= OnListviewItemTapped;
        }

        /// <summary>
        /// async void: the loading overlay stays up until the whole body, including the repository
        /// calls, has finished. Callers get no task to await.
        /// </summary>
        public override async void RenderPage()
        {
            // Defaults to now, so a newly created count shows the current time as its begin date.
            // An existing count shows its stored start_date.
            DateTimeOffset startdate = DateTimeOffset.Now;
            using (UserDialogs.LoadingWait())
            {
                // Awaiting here hands control back to the UI loop before the synchronous
                // repository work below begins.
                await Task.Delay(50);
                if (m_StocktakeObject != null) { startdate = m_StocktakeObject.start_date; }
                else
                {
                    m_StocktakeObject = StocktakeRepository.CreateStocktakeObject(m_StockObject);
                }

                // The filter must be rendered before GetStocktakePosFilter reads its check boxes
                // in the next call.
                ShowStocktakePosFilter();

                // Only the filter is applied on first load; the search bar is not read here.
                var stocktakeList = RepositoryItem.StocktakePos.Search(new SearchContext
                {
                    Filters = GetStocktakePosFilter()
                });

                // An empty result means the count has no positions yet, so they are seeded from
                // the store's stock positions (asked without the filter, so a count whose lines
                // are all recorded is not seeded twice).
                if (!RepositoryItem.StocktakePos.GetStocktakePosList(m_StocktakeObject).Any())
                {
                    // Whatever the copy returns replaces the filtered query result as the first
                    // list content.
                    stocktakeList = RepositoryItem.StocktakePos.CopyStockPosToStocktakePos(this.m_StockObject, m_StocktakeObject);
                }
                // Detached again in DisposePage.
                m_ListView.ItemTapped += OnListviewItemTapped; 
                UpdateListview(stocktakeList);

                // Header line showing the count's begin date, placed between the search bar and
                // the list.
                TELRIRIXTextLayout dateLayout = new TELRIRIXTextLayout(GetTranslation(TranslationType.StocktakingBeginDate), startdate.ToFullDateFormat());

                // Filter, search bar, date and list scroll together. The sub-menu above and the
                // footer below stay outside the ScrollView.
                StackLayout stl = new StackLayout() { Spacing = 0 };
                stl.Children.Add(m_Filter);
                stl.Children.Add(m_SearchBar);
                stl.Children.Add(dateLayout);
                stl.Children.Add(m_ListView);

                StackLayout mainStack = new StackLayout()
                {
                    Padding = 0,
                    Spacing = 0,
                };
                mainStack.Children.Add(m_SubMenu);
                mainStack.Children.Add(new ScrollView()
                {
                    Content = stl,
                });
                mainStack.Children.Add(PageFooter.GetHomePageFooter());
                Content = mainStack;
            }
        }

        /// <summary>
        /// For a committed count, the Annul item appears only when its id is zero or negative. A
        /// committed count with id 5 therefore gets no toolbar items at all. Any other state,
        /// including a null count, gets Scan and Execute, plus Delete when the count exists, and
        /// shows the note sub-menu.
        /// </summary>
        public override void RenderToolbar()
        {
            if (m_StocktakeObject != null && m_StocktakeObject.closed_state == ClosedStateType.Committed)
            {
                if (m_StocktakeObject.id <= 0)
                {
                    ToolbarItems.Add(new ToolbarItem(GetTranslation(TranslationType.Annul), "control_correct.png", CorrectionStocktake, ToolbarItemOrder.Primary, 1));
                }
            }
            else
            {
                if (m_StocktakeObject != null)
                {
                    ToolbarItems.Add(new ToolbarItem(GetTranslation(TranslationType.Delete), "control_deletebasket.png", DeleteButton_Click, ToolbarItemOrder.Primary, 0));
                }

                ToolbarItems.Add(new ToolbarItem(GetTranslation(TranslationType.ScanBarcode), "menu_barcode.png", OnArticleScanAddClicked, ToolbarItemOrder.Primary, 1));
                ToolbarItems.Add(new ToolbarItem(GetTranslation(TranslationType.ExecuteStocktaking), "control_book.png", OnSaveCloseClicked, ToolbarItemOrder.Primary, 2));
                m_SubMenu.IsVisible = true;
                m_SubMenu.AddSubMenu(GetTranslation(TranslationType.Note), OnEditNoteButtonClicked); // _@lang:Notiz@_
            }
        }
        #endregion

        #region PageMethods

        public override void RenderTitle(string title)
        {
            Title = title;
        }

        /// <summary>
        /// IsRendered guards the one-time wiring of the place, hide-recorded and show-recorded
        /// callbacks. Later calls only show the frame.
        /// </summary>
        void ShowStocktakePosFilter()
        {
            m_Filter.ShowHide(true);
            if (!m_Filter.IsRendered)
            {
                ArticleStockPosFilter.RenderArticleStocktakePosFilter(m_Filter,
                    ShowStockPosPlaceSelect,
                    HideStocktakePosRecordList,
                    ShowStocktakePosRecordList);
                m_Filter.IsRendered = true;
            }
        }

        /// <summary>
        /// Passed items are shown as they are. With null, the list is re-queried from the current
        /// filter and search state.
        /// </summary>
        public void UpdateListview(IQueryable<stocktake_pos> items = null, string contextText = "")
        {
            if (items == null)
            {
                // Showing recorded positions excludes the other two filters. A checked
                // hide-recorded box and a checked stock-place box are both cleared, and the place
                // label is reset to all places.
                if (m_Filter.GetChecked(TELRIRIXFilterFrame.FilterState.StocktakePosShowRecord))
                {
                    if (m_Filter.GetChecked(TELRIRIXFilterFrame.FilterState.StocktakePosHideRecord))
                    {
                        m_Filter.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.StocktakePosHideRecord);
                    }

                    if (m_Filter.GetChecked(TELRIRIXFilterFrame.FilterState.StockPosPlace))
                    {
                        m_Filter.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.StockPosPlace);
                        m_Filter.ChangeLabelText(GetTranslation(TranslationType.AllStockPlaces)); // _@lang:Alle Lagerplätze@_
                    }
                }

                // An empty or null contextText falls back to the search bar's current text, so a
                // filter change keeps the active search.
                if (string.IsNullOrEmpty(contextText)) contextText = m_SearchBar.Text;
                items = RepositoryItem.StocktakePos.Search(new SearchContext()
                {
                    SearchText = contextText,
                    Filters = GetStocktakePosFilter(),
                });
            }

            // If assigning the source throws, the list falls back to a search that carries only
            // the count as AdditionalObj, with no text or filter.
            try
            {
                m_ListView.ItemsSource = items;
            }
            catch
            {
                m_ListView.ItemsSource = RepositoryItem.StocktakePos.Search(new SearchContext() { AdditionalObj = m_StocktakeObject });
            }
        }

        /// <summary>
        /// Unchecking the place box resets the label and reloads the list. Checking it opens a
        /// single-choice picker of the store's stock places.
        /// </summary>
        protected virtual void ShowStockPosPlaceSelect()
        {
            if (!m_Filter.GetChecked(TELRIRIXFilterFrame.FilterState.StockPosPlace))
            {
                m_Filter.ChangeLabelText(GetTranslation(TranslationType.AllStockPlaces));
                UpdateListview();
                return;
            }

            var select_page = new SelectListPage<stock_place>(GetTranslation(TranslationType.Stockplace), RepositoryItem.StockPlace, StockPlaceTemplate.GetTemplate(false, false),
                 isMultiSelection: false, // _@lang: Mehrfaschauswahl
                 isSearchEnabled: false,
                 isToolbarEnabled: false,
                 additionalObj: m_StockObject);
            PushPage(select_page);
            // The close callback is assigned after the push. If nothing is picked, the box stays
            // checked and the label and attached place stay as they were.
            select_page.PageClose = () =>
            {
                if (select_page.SelectedObjects.Count > 0)
                {
                    var stockPlace = select_page.SelectedObjects.First().Item;
                    if (stockPlace != null)
                    {
                        // Choosing a place clears show-recorded. This mirrors the exclusion
                        // applied in UpdateListview.
                        if (m_Filter.GetChecked(TELRIRIXFilterFrame.FilterState.StocktakePosShowRecord))
                        {
                            m_Filter.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.StocktakePosShowRecord);
                        }
                        // The chosen place is stored on the filter; GetStocktakePosFilter reads it
                        // back through GetCheckBoxObject.
                        m_Filter.ChangeLabelText(stockPlace.name, stockPlace);
                        UpdateListview();
                    }
                }
            };
        }

        /// <summary>
        /// Hiding recorded positions clears the show-recorded box before re-querying.
        /// </summary>
        void HideStocktakePosRecordList()
        {
            if (m_Filter.GetChecked(TELRIRIXFilterFrame.FilterState.StocktakePosShowRecord)) m_Filter.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.StocktakePosShowRecord);
            UpdateListview();
        }

        void ShowStocktakePosRecordList()
        {
            UpdateListview();
        }

        /// <summary>
        /// IsAll is true unless hide-recorded is checked. StockPlaceId is null when the filter
        /// holds no object, or holds one that is not a stock_place.
        /// </summary>
        public StocktakePosFilterContext GetStocktakePosFilter()
        {
            return new StocktakePosFilterContext
            {
                IsAll = GetCheckBoxClick(false),
                StocktakeId = m_StocktakeObject,
                StockPlaceId = m_Filter.GetCheckBoxObject() as stock_place,
                IsRecordList = m_Filter.GetChecked(TELRIRIXFilterFrame.FilterState.StocktakePosShowRecord)
            };
        }

        /// <summary>
        /// With true it reports the stock-place box. With false it reports the inverse of the
        /// hide-recorded box.
        /// </summary>
        bool GetCheckBoxClick(bool isStockPlace)
        {
            if (isStockPlace) return m_Filter.GetChecked(TELRIRIXFilterFrame.FilterState.StockPosPlace);
            return !m_Filter.GetChecked(TELRIRIXFilterFrame.FilterState.StocktakePosHideRecord);
        }

        void SearchTextInList(string text)
        {
            UpdateListview(null, text);
        }

        /// <summary>
        /// Opens the tapped position's detail page and re-queries the list when that page reports
        /// closing.
        /// </summary>
        void OnListviewItemTapped(object sender, ItemTappedEventArgs args)
        {
            var selectedStocktakePos = (stocktake_pos)((ListView)sender).SelectedItem;
            var stocktakePage = new StocktakePosPage(m_StockObject, selectedStocktakePos);
            PushPage(stocktakePage);
            stocktakePage.DoCloseStatus = () =>
            {
                UpdateListview();
            };
        }

        /// <summary>
        /// Called by ArticleScan.FindAndSaveStocktakePosArticle. A null position means the scanned
        /// article has no line in this count yet.
        /// </summary>
        async void SaveScanArticle(stocktake_pos stocktakePosObj, article articleObj)
        {
            if (stocktakePosObj == null)
            {
                // The new line has no place and no stock position, and both expected and counted
                // quantity are 0. It is handed to the detail page, and the list refreshes when
                // that page closes.
                var stocktakePos = new stocktake_pos
                {
                    stocktake_id = m_StocktakeObject,
                    article_id = articleObj,
                    stock_place_id = null,
                    stock_pos_id = null,
                    expected_quantity = 0d,
                    stocktake_quantity = 0d, //neue Artikel werden eingefügt, Menge = 0 setzen
                    company_id = m_StocktakeObject.company_id,
                };

                var stocktakePosPage = new StocktakePosPage(m_StockObject, stocktakePos);
                PushPage(stocktakePosPage);
                stocktakePosPage.DoCloseStatus = () =>
                {
                    UpdateListview();
                };
            }
            else
            {
                // For an existing line, the dialog starts at 1 and does not allow subtraction. The
                // entered value replaces the counted quantity instead of adding to it: a line at 4
                // and an entry of 1 saves 1.
                var dialog = new QuantityInputDialog(GetTranslation(TranslationType.StocktakingCounted), startvalue: 1, enableSubtraction: false);
                dialog.SetInfoText(GetTranslation(TranslationType.Article), articleObj.rich_text_id2);
                await Navigation.PushPopupAsync(dialog);
                // The callback is assigned after the popup has been pushed. It writes the quantity
                // to the line in its own transaction.
                dialog.DoGetQuantity = (quantity) =>
                {
                    using (var transaction = CommonSettings.DbRepository.BeginWrite())
                    {
                        stocktakePosObj.stocktake_quantity = quantity;
                        CommonSettings.DbRepository.SaveObj(stocktakePosObj);
                        transaction.Commit();
                    }
                };
            }
        }

        /// <summary>
        /// A count that is not yet managed by the repository gets in-memory lines built from the
        /// store's stock positions: expected is the stock quantity and counted is 0, and nothing is
        /// saved. A managed count returns its stored lines.
        /// </summary>
        private IQueryable<stocktake_pos> GetStocktakePosList()
        {
            IQueryable<stocktake_pos> stocktakePosList = null;
            if (!m_StocktakeObject.IsManaged)
            {
                var stockpos_list = RepositoryItem.StockPos.GetStockPosList(m_StockObject);
                var stocktakePosLst = new List<stocktake_pos>();
                foreach (var stockpos in stockpos_list)
                {
                    stocktakePosLst.Add(new stocktake_pos()
                    {
                        stocktake_id = m_StocktakeObject,
                        article_id = stockpos.article_id,
                        stock_place_id = stockpos.stock_place_id,
                        stock_pos_id = stockpos,
                        expected_quantity = stockpos.stock_quantity,
                        stocktake_quantity = 0,
                        company_id = m_StockObject.company_id
                    });
                }

                stocktakePosList = stocktakePosLst.AsQueryable();
            }
            else
            {
                stocktakePosList = RepositoryItem.StocktakePos.GetStocktakePosList(m_StocktakeObject);
            }
            return stocktakePosList;
        }

        /// <summary>
        /// Looks up in order. An existing line of this count has its counted quantity overwritten.
        /// Otherwise, the store's stock position for the article yields a new saved line with the
        /// entered count. If neither exists, an alert is shown and nothing is written.
        /// </summary>
        private async void GetStocktakeQuantity(article articleId)
        {
            var dialog = new QuantityInputDialog(GetTranslation(TranslationType.StocktakingCounted), startvalue: 1, enableSubtraction: false);
            await Navigation.PushPopupAsync(dialog);
            dialog.DoGetQuantity = (quantity) =>
            {
                var stocktakePos = RepositoryItem.StocktakePos.FindStocktakePosId(m_StocktakeObject, articleId);
                if (stocktakePos != null)
                {
                    using (var transaction = CommonSettings.DbRepository.BeginWrite())
                    {
                        stocktakePos.stocktake_quantity = quantity;
                        CommonSettings.DbRepository.SaveObj(stocktakePos);
                        transaction.Commit();
                    }
                }
                else
                {
                    var stockPosObj = RepositoryItem.StockPos.FindStockPos(m_StockObject, articleId);

                    if (stockPosObj != null)
                    {
                        using (var transaction = CommonSettings.DbRepository.BeginWrite())
                        {
                            CommonSettings.DbRepository.SaveObj(new stocktake_pos()
                            {
                                stocktake_id = m_StocktakeObject,
                                article_id = stockPosObj.article_id,
                                stock_place_id = stockPosObj.stock_place_id,
                                stock_pos_id = stockPosObj,
                                expected_quantity = stockPosObj.stock_quantity,
                                stocktake_quantity = quantity,
                                company_id = stockPosObj.company_id
                            });
                            transaction.Commit();
                        }
                    }
                    else
                    {
                        DisplayAlert(GetTranslation(TranslationType.Message), GetTranslation(TranslationType.MessageInventoryArticleNoFound), GetTranslation(TranslationType.OK));
                    }
                }
            };
        }
        #endregion

        #region Events

        /// <summary>
        /// On UWP the scan result arrives through the UWPScan callback, which is assigned after
        /// ScanUWPAsync is awaited. On other platforms the awaited result is used directly, and a
        /// null or empty result is ignored.
        /// </summary>
        private async void OnArticleScanAddClicked()
        {
            if (CommonSettings.IsUWP)
            {
                await ScannerProvider.ScanUWPAsync();
                ScannerProvider.UWPScan = (txt) =>
                {
                    DorveRio.Ui.Utilities.HelpClass.ArticleScan.FindAndSaveStocktakePosArticle(this, m_StocktakeObject, SaveScanArticle, txt);
                };
            }
            else
            {

                var result = await ScannerProvider.ScanAsync();

                if (!string.IsNullOrEmpty(result))
                {
                    DorveRio.Ui.Utilities.HelpClass.ArticleScan.FindAndSaveStocktakePosArticle(this, m_StocktakeObject, SaveScanArticle, result);
                }
            }
        }

        async void OnEditNoteButtonClicked()
        {
            // The editor opens with the current note. Confirming overwrites the note and saves the
            // count in one transaction.
            var dialog = new TextEditorDialog(m_StocktakeObject.note);
            await Navigation.PushPopupAsync(dialog);
            dialog.DoGetText = (text) =>
            {
                using (var transaction = CommonSettings.DbRepository.BeginWrite())
                {
                    m_StocktakeObject.note = text;
                    CommonSettings.DbRepository.SaveObj(m_StocktakeObject);
                    transaction.Commit();
                }
            };
        }

        /// <summary>
        /// After confirmation, marks the count committed, stamps end_date with now, saves it and
        /// leaves the page. Declining changes nothing.
        /// </summary>
        private async void OnSaveCloseClicked()
        {
            if (!await DisplayAlert(GetTranslation(TranslationType.Message), GetTranslation(TranslationType.AreYouSureConfirmStockCount), GetTranslation(TranslationType.Yes), GetTranslation(TranslationType.No)))
            {
                return;
            }

            var tableRepo = CommonSettings.DbRepository;
            using (var transaction = tableRepo.BeginWrite())
            {
                m_StocktakeObject.closed_state = ClosedStateType.Committed;
                m_StocktakeObject.end_date = DateTimeOffset.Now;
                tableRepo.SaveObj(m_StocktakeObject);
                transaction.Commit();
            }

            PopPage();
        }

        /// <summary>
        /// Annulling returns the count to Active and clears closed_date; end_date is left as it
        /// was.
        /// </summary>
        private async void CorrectionStocktake()
        {
            if (await DisplayAlert(GetTranslation(TranslationType.Message), GetTranslation(TranslationType.AreYouSureAnnul), GetTranslation(TranslationType.Yes), GetTranslation(TranslationType.No)))
            {
                using (var transaction = CommonSettings.DbRepository.BeginWrite())
                {
                    m_StocktakeObject.closed_state = ClosedStateType.Active;
                    m_StocktakeObject.closed_date = null;
                    CommonSettings.DbRepository.SaveObj(m_StocktakeObject);
                    transaction.Commit();
                }

                // The toolbar is cleared and rebuilt so the items for an active count replace the
                // Annul item.
                ToolbarItems.Clear();
                RenderToolbar();
            }
        }

        /// <summary>
        /// After confirmation, removes all of the count's lines and then the count itself in one
        /// transaction, then leaves the page.
        /// </summary>
        private async void DeleteButton_Click()
        {
            if (await DisplayAlert(GetTranslation(TranslationType.Delete), GetTranslation(TranslationType.AreYouSureDeleteStocktakeOrder), GetTranslation(TranslationType.Yes), GetTranslation(TranslationType.Cancel)))
            {
                var items = RepositoryItem.StocktakePos.GetStocktakePosList(m_StocktakeObject);

                var tableRepo = CommonSettings.DbRepository;
                using (var transaction = tableRepo.BeginWrite())
                {
                    foreach (var item in items)
                    {
                        tableRepo.Remove(item);
                    }
                    tableRepo.Remove(m_StocktakeObject);
                    transaction.Commit();
                }
                PopPage();
            }
        }
        #endregion
    }
}
