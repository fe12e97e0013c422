/*
 * Shows a page that lists the items of an IPageRepository in a SelectListView and lets the user
 * pick one item or several. The constructor checks which RepositoryItem instance it was given and
 * sets up matching parts: article, stock position, incident or customer filter panels, or an "add"
 * button for rooms and address relations. Every filter callback builds a new filter context,
 * stores it in m_ListView.SearchContext.Filters and calls Open on the list view so the new filter
 * takes effect. Save pops the page and then calls PageClose, where callers read SelectedObjects.
 * The catalog and stock place filters open a nested single-selection SelectListPage and read its
 * choice back the same way.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using DorveRio.Repositories;
using Calnotor.TableObjects;
using System.Threading.Tasks;
using DorveRio.Repository;
using Acr.UserDialogs;
using DorveRio.BaseObjects.Translation;
using Rg.Plugins.Popup.Extensions;
using DorveRio.Common;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Utilities.HelpClass;
using DorveRio.Ui.Dialog;
using System.Linq;
using DorveRio.Ui.Component;
using DorveRio.Ui.Layout.Template;
using DorveRio.Do;
using Calnotor.ERP.Shared;

namespace DorveRio.Ui.Utilities
{
    /// <summary>
    /// T must be a reference type that implements ITableObject, so the "as T" casts in the add
    /// methods give null when the saved object is not a T.
    /// </summary>
    public class SelectListPage<T> : TELRIRIXContentPage where T : class, ITableObject
    {
        /// <summary>
        /// All four filter panels always exist and RenderPage always adds them to the layout; the
        /// constructor's repository checks decide which ones get shown and rendered.
        /// </summary>
        private TELRIRIXFilterArticle m_Filter = new TELRIRIXFilterArticle(false);
        private TELRIRIXFilterCIncident m_FilterIncident = new TELRIRIXFilterCIncident(false);
        private TELRIRIXFilterCustomer m_FilterCustomer = new TELRIRIXFilterCustomer(false);
        private TELRIRIXFilterStockPos m_StockPosFilter = new TELRIRIXFilterStockPos(false);
        private readonly string m_Title;
        /// <summary>
        /// Kept so Search, ShowCheckList and ShowCatalogSelect can compare it by reference against
        /// the RepositoryItem instances.
        /// </summary>
        private readonly IPageRepository<T> m_Repository;
        private readonly TELRIRIXSearchBar m_SearchBar = new TELRIRIXSearchBar(true);
        /// <summary>
        /// Made visible only for Article and ArticleSet in multi-selection mode; its SearchFields
        /// value is copied into each ArticleFilterContext this page builds.
        /// </summary>
        private ArticleSearchFieldsSelection m_SelectionFields = new ArticleSearchFieldsSelection(false);
        private SubMenuToolBar m_SubMenu;

        private readonly SelectListView<T> m_ListView;

        /// <summary>
        /// The (object) cast on null makes the call bind to the object-typed constructor rather
        /// than the SearchContext&lt;T&gt; one, so the null becomes the AdditionalObj of a new
        /// SearchContext.
        /// </summary>
        public SelectListPage(string titel, IPageRepository<T> repository, DataTemplate template, bool isMultiSelection, bool withQuantityDialog, bool isWithSaveButton)
            : this(titel, repository, template, isMultiSelection, withQuantityDialog, isWithSaveButton, (object)null)
        {
        }
        
        /// <summary>
        /// isSearchEnabled false hides the search bar; isToolbarEnabled false removes the
        /// toolbar items.
        /// </summary>
        public SelectListPage(string titel, IPageRepository<T> repository, DataTemplate template, bool isMultiSelection = false, bool withQuantityDialog = false, bool isWithSaveButton = false, object additionalObj = null, bool isSearchEnabled = true, bool isToolbarEnabled = true)
            : this(titel, repository, template, isMultiSelection, withQuantityDialog, isWithSaveButton, new SearchContext<T> { AdditionalObj = additionalObj })
        {
            // These run after the chained constructor has already built the toolbar and rendered
            // the page, so Clear removes every toolbar item, including the save button.
            m_SearchBar.IsVisible = isSearchEnabled;
            if (!isToolbarEnabled)
                ToolbarItems.Clear();
        }

        /// <summary>
        /// Does all the setup; the other two constructors end up here.
        /// </summary>
        public SelectListPage(string titel, IPageRepository<T> repository, DataTemplate template, bool isMultiSelection, bool withQuantityDialog, bool isWithSaveButton, SearchContext<T> searchContext)
        {
            m_Repository = repository;
            m_Title = titel;
            // The list view keeps this searchContext, and the filter methods below replace its
            // Filters property in place.
            m_ListView = new SelectListView<T>(repository, isMultiSelection, searchContext);

            m_SubMenu = new SubMenuToolBar();
            if (isMultiSelection)
            {
                // The icon depends on isWithSaveButton, but both icons run the same Save action.
                this.ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.SecSave), isWithSaveButton ? "control_save.png" : "control_book.png", Save, ToolbarItemOrder.Primary, 1));
                m_SubMenu.IsVisible = true;
                // Gives the sub menu a Clear entry that empties the list view's selection.
                m_SubMenu.AddSubMenu(TranslationManager.GetTranslation(TranslationType.SecClear), m_ListView.ClearSelectedObjects, false);                

                // Sets the order of the checklist button: 2 by default, 3 for articles and article
                // sets, where the filter button takes order 2.
                var menuIndex = 2;
                if (repository == (object)RepositoryItem.Article ||
                    repository == (object)RepositoryItem.ArticleSet)
                {
                    menuIndex = menuIndex + 1;
                    m_SelectionFields.IsVisible = true;
                    m_SelectionFields.OnSearchFieldChanged = Search;

                    // Read back in ShowCatalogSelect, where it is cast to Do.company for the
                    // catalog filter.
                    m_Filter.CompanyObject = searchContext.AdditionalObj;

                    // For articles, the toggle makes the filter visible and renders it once.
                    // Article sets get an empty ArticleFilterContext so Search can set
                    // SearchFields on it.
                    if (repository == (object)RepositoryItem.Article)
                        ShowArticleFilter(true);
                    else
                        m_ListView.SearchContext.Filters = new ArticleFilterContext();

                    // The lambda recomputes the article check on each click so the filter toggles
                    // with the right layout.
                    this.ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.ToFilter), "control_filter.png",()=> { ShowArticleFilter(repository == (object)RepositoryItem.Article); }, ToolbarItemOrder.Primary, 2));
                }
                else if(repository == (object)RepositoryItem.StockPos)
                {
                    // Shows and renders the stock position filter at once; this has no toolbar
                    // button to toggle it.
                    ShowStockPosFilter();           
                }

                // Opens a popup that summarises the current multi-selection.
                this.ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.ToFilter), "control_checklist.png", ()=> { ShowCheckList() ; }, ToolbarItemOrder.Primary, menuIndex));
            }
            else if(repository == (object)RepositoryItem.CIncident)
            {
                // Picking a company in the incident filter reloads the list with the updated
                // filter.
                m_FilterIncident.OnCompanySelected = () => { ShowCompanyCIncident(); };
                // The first call makes the panel visible and renders it; the toolbar button then
                // toggles it.
                ShowCIncidentFilter();
                this.ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.ToFilter), "control_filter.png", ()=> { ShowCIncidentFilter(); }, ToolbarItemOrder.Primary, 2));
            }
            else if(repository == (object)RepositoryItem.Customer)
            {
                m_FilterCustomer.OnCompanySelected = () => { ShowCompanyCustomer(); };
                ShowCustomerFilter();
                this.ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.ToFilter), "control_filter.png", ()=> { ShowCustomerFilter(); }, ToolbarItemOrder.Primary, 2));
            }
            else if(repository == (object)RepositoryItem.OsmRoom)
            {
                // AdditionalObj is cast to c_incident only when the button is tapped.
                this.ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.ToAdd), "control_toolbar_add.png", () => { ShowAddNewOsmRoom((c_incident)searchContext.AdditionalObj); }, ToolbarItemOrder.Primary, 0));
            }
            else if(repository == (object)RepositoryItem.AddressRel)
            {
                // Same pattern as rooms, with AdditionalObj cast to customer.
                this.ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.ToAdd), "control_toolbar_add.png", () => { ShowAddNewAddressRel((customer)searchContext.AdditionalObj); }, ToolbarItemOrder.Primary, 0));
            }

            m_ListView.ItemTemplate = template;
            m_ListView.WithQuantityDialog = withQuantityDialog;
            // Single selection saves and closes on the first pick. Multi selection shows the count
            // in the title, e.g. 3 picks give "3 " plus the Selected translation, and 0 picks
            // restore the original title.
            m_ListView.ItemAddedToSelection = () =>  
            {

                if (!isMultiSelection)
                {
                    Save();
                }
                else
                {
                    if (m_ListView.SelectedItems.Count>0)
                        RenderTitle(string.Format("{0} {1}", m_ListView.SelectedItems.Count, TranslationManager.GetTranslation(TranslationType.Selected)));
                    else
                        RenderTitle(m_Title);
                }
                
            };

            // Each search from the search bar goes through Search(string), which also applies the
            // article search fields.
            m_SearchBar.DoFilterItemSource = (text) => { Search(text); };
            RenderTitle(titel);
            RenderToolbar();
            // Builds the layout and triggers the first load of the list.
            RenderPage();
        }
        /// <summary>
        /// Only drops the article filter panel.
        /// </summary>
        public override void DisposePage()
        {
           
            m_Filter = null;
        }

        /// <summary>
        /// The order of the children sets the vertical order. Hidden panels stay in the tree, so
        /// showing or hiding one never rebuilds the layout.
        /// </summary>
        public override void RenderPage()
        {
            StackLayout stackLayout = new StackLayout() { Spacing = 10 };
            stackLayout.Padding = 5;
            stackLayout.Children.Add(m_SubMenu);
            stackLayout.Children.Add(m_Filter);
            stackLayout.Children.Add(m_FilterIncident);
            stackLayout.Children.Add(m_FilterCustomer);
            stackLayout.Children.Add(m_SelectionFields);
            stackLayout.Children.Add(m_StockPosFilter);
            stackLayout.Children.Add(m_SearchBar);

            stackLayout.Children.Add(m_ListView);

            Content = stackLayout;

            m_ListView.Open();
        }      
        /// <summary>
        /// Left empty because the constructor adds all toolbar items.
        /// </summary>
        public override void RenderToolbar()
        {

        }
        public override void RenderTitle(string title)
        {
            Title = title;
        }

        /// <summary>
        /// Returns the list view's own selection collection, so the add methods put new objects
        /// straight into the list view's selection.
        /// </summary>
        public SelectedItemsList<T> SelectedObjects { get { return m_ListView.SelectedItems; } }

        /// <summary>
        /// Called only from Save, after the page is popped. Nested pages use it to hand their
        /// choice back.
        /// </summary>
        public Action PageClose { get; set; }
        /// <summary>
        /// Called from OnDisappearing, always with true.
        /// </summary>
        public Action<bool> PageDisappeared { get; set; }
        /// <summary>
        /// Pops the page before notifying, so a PageClose handler runs after this page has left the
        /// navigation stack.
        /// </summary>
        private void Save()
        {
   
            PopPage();

            if (PageClose != null)
                PageClose();
        }

        protected override void OnDisappearing()
        {
            if (PageDisappeared != null)
                PageDisappeared(true);

            base.OnDisappearing();
        }

        /// <summary>
        /// Copies the chosen search fields into the article filter only when some field is selected
        /// and the repository is Article or ArticleSet. It then sets the text and reloads.
        /// </summary>
        private void Search(string text)
        {
            try
            {
                if (m_SelectionFields.SearchFields != ArticleSearchFields.None)
                {
                    if (m_Repository == (object)RepositoryItem.Article ||
                    m_Repository == (object)RepositoryItem.ArticleSet)
                    {
                        ((ArticleFilterContext)m_ListView.SearchContext.Filters).SearchFields = m_SelectionFields.SearchFields;
                    }
                }

                m_ListView.SearchText = text;                
                m_ListView.Open();
            }
            catch(Exception ex)
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), ex.Message, TranslationManager.GetTranslation(TranslationType.SecOk));
            }
        }
        /// <summary>
        /// Used when the search field selection changes. It repeats the search only if the bar has
        /// text, so changing fields with an empty bar does nothing until the next search.
        /// </summary>
        private void Search()
        {
            if (!string.IsNullOrEmpty(m_SearchBar.Text))
                Search(m_SearchBar.Text);
        }

        /// <summary>
        /// Each call flips visibility; the panel content is rendered lazily on the first call only.
        /// Article sets pass null for the third callback and false as the last argument.
        /// </summary>
        protected virtual void ShowArticleFilter(bool isArticle)
        {
            m_Filter.ShowHide(!m_Filter.IsVisible);
            if (!m_Filter.IsRendered)
            {
                if(isArticle)
                    ArticleFilter.RenderArticleFilter(m_Filter, ShowAllArticle, ShowFavouriteIsInStockOnly, ShowFavouriteIsInStockOnly, ShowCatalogSelect, true);
                else
                    ArticleFilter.RenderArticleFilter(m_Filter, ShowAllArticle, ShowFavouriteIsInStockOnly, null, ShowCatalogSelect, false);

                m_Filter.IsRendered = true;
            }
        }
        /// <summary>
        /// Refuses with an error dialog when nothing is selected. Otherwise it lists each selected
        /// item as "quantity x value".
        /// </summary>
        protected virtual void ShowCheckList()
        {
            if(m_ListView.SelectedItems.Count<=0)
            {
                UserDialogs.Error("Es wurde keine Daten ausgewählt", "Fehler", "Ok");
                return;
            }
            
            List<string> list = new List<string>();
            foreach (WrappedSelection<T> item in m_ListView.SelectedItems)
            {
                // A quantity of 0 or less shows as 1, e.g. Quantity 0 gives "1 x" plus the object
                // value.
                var quantity = item.Quantity > 0 ? item.Quantity : 1;
                list.Add(quantity.ToString() + " x " + m_Repository.GetObjectValue(item.Item));
            }

            var page = new StringListDialog(list, TranslationManager.GetTranslation(TranslationType.SecCheckList), TranslationManager.GetTranslation(TranslationType.SecQuantity),true);

            Navigation.PushPopupAsync(page);
        }
        /// <summary>
        /// Shows a loading indicator, yields for 50 ms, clears every filter checkbox and rebuilds
        /// the filter from the panel.
        /// </summary>
        private async void ShowAllArticle()
        {
            using (UserDialogs.Loading())
            {
                await Task.Delay(50);

                ArticleFilter.SetUnCheckAllFilter(m_Filter);

                // The old context is kept so its IncidentAddressObject survives the rebuild; the
                // new context from GetArticleFilter gets it copied back.
                ArticleFilterContext addrRelFilter = (ArticleFilterContext)m_ListView.SearchContext.Filters;

                var filter = m_Filter.GetArticleFilter();
                m_ListView.SearchContext.Filters = filter;
                if (addrRelFilter != null)
                    ((ArticleFilterContext)m_ListView.SearchContext.Filters).IncidentAddressObject = addrRelFilter.IncidentAddressObject;
                ((ArticleFilterContext)m_ListView.SearchContext.Filters).SearchFields = m_SelectionFields.SearchFields;
                m_ListView.Open();
            }

        }

        /// <summary>
        /// Same rebuild as ShowAllArticle but keeps the checkbox states the user set.
        /// </summary>
        private async void ShowFavouriteIsInStockOnly()
        {
            using (UserDialogs.Loading())
            {
                await Task.Delay(50);

                ArticleFilterContext addrRelFilter = (ArticleFilterContext)m_ListView.SearchContext.Filters;

                var filter = m_Filter.GetArticleFilter();
                m_ListView.SearchContext.Filters = filter;
                if (addrRelFilter != null)
                    ((ArticleFilterContext)m_ListView.SearchContext.Filters).IncidentAddressObject = addrRelFilter.IncidentAddressObject;
                ((ArticleFilterContext)m_ListView.SearchContext.Filters).SearchFields = m_SelectionFields.SearchFields;
                m_ListView.Open();
            }


        }
        
        /// <summary>
        /// If the Catalog box is unchecked, it resets the label and loads with a plain filter that
        /// keeps only the search fields. If checked, it opens a single-selection catalog list
        /// limited to the company and to Article or Plan kind, depending on this page's repository.
        /// </summary>
        private void ShowCatalogSelect()
        {
            if (!m_Filter.GetChecked(TELRIRIXFilterFrame.FilterState.Catalog))
            {
                m_Filter.ChangeLabelText(TranslationManager.GetTranslation(TranslationType.Sec0Catalog), null);
                m_ListView.SearchContext.Filters = new ArticleFilterContext();
                ((ArticleFilterContext)m_ListView.SearchContext.Filters).SearchFields = m_SelectionFields.SearchFields;
                m_ListView.Open();
                return;
            }


            var select_page = new SelectListPage<DorveRio.Do.catalog>(TranslationManager.GetTranslation(TranslationType.Catalog), RepositoryItem.Catalog, CatalogTemplate.GetTemplate(),
                                                                    false, false, false, new SearchContext<DorveRio.Do.catalog>()
                                                                    {
                                                                        Filters = new CatalogFilterContext()
                                                                        {
                                                                            FilterCompanyObj = (Do.company)m_Filter.CompanyObject,
                                                                            KindType = m_Repository == (object)RepositoryItem.Article ?
                                                                                  CatalogKindType.Article :
                                                                                  CatalogKindType.Plan
                                                                        }
                                                                    });
            PushPage(select_page);
            // The nested page is single selection, so its first pick calls Save and then this
            // handler; only the first selected item is used.
            select_page.PageClose = () =>
            {
                if (select_page.SelectedObjects.Count > 0)
                {
                    var selected = select_page.SelectedObjects.First().Item;
                    // Shows the catalog's address name, or null when there is no address, and
                    // stores the catalog on the panel.
                    m_Filter.ChangeLabelText(selected.address_id?.name, selected);
                    // This new context keeps only the favourite flag, the catalog and the search
                    // fields; any IncidentAddressObject from the earlier context is not carried
                    // over.
                    m_ListView.SearchContext.Filters = new ArticleFilterContext()
                    {
                        IsFavourite = m_Filter.GetChecked(TELRIRIXFilterFrame.FilterState.Favourite),
                        CatalogObject = selected,
                        SearchFields = m_SelectionFields.SearchFields
                    };
                    m_ListView.Open();
                }

            };

            // When the catalog list closes without a catalog in the filter, the Catalog box is
            // unchecked so the panel matches the active filter.
            select_page.PageDisappeared = (isDisappeared) => 
            {
                if (m_Filter.GetChecked(TELRIRIXFilterFrame.FilterState.Catalog) && m_ListView.SearchContext.Filters != null && ((ArticleFilterContext)m_ListView.SearchContext.Filters).CatalogObject == null)
                {
                    m_Filter.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.Catalog);
                }
            };
        }

        /// <summary>
        /// Toggles the incident panel and renders it once; ShowActivCIncident serves as both the
        /// second and the third callback.
        /// </summary>
        protected virtual void ShowCIncidentFilter()
        {
            m_FilterIncident.ShowHide(!m_FilterIncident.IsVisible);
            if (!m_FilterIncident.IsRendered)
            {
                CIncidentFilter.RenderCIncidentFilter(m_FilterIncident, ShowAllInvoice, ShowActivCIncident, ShowActivCIncident, ShowConfirmInvoice, ShowNewCIncident, true);
                m_FilterIncident.IsRendered = true;
            }
        }

        /// <summary>
        /// Clears every incident checkbox, then loads with the filter read from the now-empty
        /// panel.
        /// </summary>
        private async void ShowAllInvoice()
        {
            using (UserDialogs.Loading())
            {
                await Task.Delay(50);
                CIncidentFilter.SetUnCheckAllFilter(m_FilterIncident);
                m_ListView.SearchContext.Filters = m_FilterIncident.GetCIncidentFilter();
                m_ListView.Open();
            }

        }
        /// <summary>
        /// Reloads with whatever checkboxes are currently set, without changing them.
        /// </summary>
        private async void ShowActivCIncident()
        {
            using (UserDialogs.Loading())
            {
                await Task.Delay(50);

                m_ListView.SearchContext.Filters = m_FilterIncident.GetCIncidentFilter();
                m_ListView.Open();
            }

        }

        /// <summary>
        /// Unchecks NewCincident first, so the confirmed and new states are never both active.
        /// </summary>
        private async void ShowConfirmInvoice()
        {
            using (UserDialogs.Loading())
            {
                await Task.Delay(50);
                m_FilterIncident.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.NewCincident);
                m_ListView.SearchContext.Filters = m_FilterIncident.GetCIncidentFilter();
                m_ListView.Open();
            }
        }

        /// <summary>
        /// The mirror of ShowConfirmInvoice: it unchecks Accepted before rebuilding the filter.
        /// </summary>
        private async void ShowNewCIncident()
        {
            using (UserDialogs.Loading())
            {
                await Task.Delay(50);
                m_FilterIncident.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.Accepted);
                m_ListView.SearchContext.Filters = m_FilterIncident.GetCIncidentFilter();
                m_ListView.Open();
            }
           
        }

        /// <summary>
        /// Runs when a company is picked in the incident panel and rebuilds the filter from the
        /// panel state.
        /// </summary>
        private async void ShowCompanyCIncident()
        {
            using (UserDialogs.Loading())
            {
                await Task.Delay(50);
                m_ListView.SearchContext.Filters = m_FilterIncident.GetCIncidentFilter();
                m_ListView.Open();
            }
        }

        /// <summary>
        /// Toggles the customer panel and renders it once with the three mode callbacks.
        /// </summary>
        protected virtual void ShowCustomerFilter()
        {
            m_FilterCustomer.ShowHide(!m_FilterCustomer.IsVisible);
            if (!m_FilterCustomer.IsRendered)
            {
                CustomerFilter.RenderCustomerFilter(m_FilterCustomer, ShowAllCustomer, ShowInterested, ShowCustomerOnly);
                m_FilterCustomer.IsRendered = true;
            }
        }

        private void ShowAllCustomer()
        {
            ShowCustomerData(true, false, false);
        }
        private void ShowInterested()
        {
            ShowCustomerData(false, true, false);
        }

        private void ShowCustomerOnly()
        {
            ShowCustomerData(false, false, true);
        }

        /// <summary>
        /// Keeps the modes exclusive before reading the panel. "All" clears both boxes,
        /// "interested" clears Customer and "customer" clears Interested. Only the first true flag
        /// is applied.
        /// </summary>
        private async void ShowCustomerData(bool isAll, bool isInteressent, bool isCustomer)
        {
            if (isAll)
            {
                m_FilterCustomer.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.Interested);
                m_FilterCustomer.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.Customer);
            }
            else if (isInteressent)
            {
                m_FilterCustomer.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.Customer);
            }
            else if (isCustomer)
            {
                m_FilterCustomer.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.Interested);
            }


            using (UserDialogs.Loading())
            {
                await Task.Delay(50);
                m_ListView.SearchContext.Filters = m_FilterCustomer.GetCustomerFilter();
                m_ListView.Open();
            }
        }

        /// <summary>
        /// Runs when a company is picked in the customer panel and reloads with the panel's filter.
        /// </summary>
        private async void ShowCompanyCustomer()
        {
            using (UserDialogs.Loading())
            {
                await Task.Delay(50);
                m_ListView.SearchContext.Filters = m_FilterCustomer.GetCustomerFilter();
                m_ListView.Open();
            }
        }


        /// <summary>
        /// The room count is read once before the dialog opens; the pre-increment makes the new
        /// order_nr count+1, e.g. 4 existing rooms give 5. The counter is captured, so each later
        /// save from the same dialog adds one more.
        /// </summary>
        private async void ShowAddNewOsmRoom(c_incident cIncidentObj)
        {
            int order_nr = RepositoryItem.OsmRoom.GetOsmRoomCount(cIncidentObj);
            var dialog = new TextInputDialog("", Keyboard.Text, false);
            // Limits room names to 40 characters.
            dialog.SetTextMaxLength(40);

            await Navigation.PushPopupAsync(dialog);
            // Runs for each text the dialog returns. Empty text is ignored, an existing room with
            // id > 0 gives an error, and any other non-null result does nothing.
            dialog.DoGetText = async (text) =>
            {
                if (ControlExtensions.IsTextFilled(text))
                {
                    osm_room m_pObject = RepositoryItem.OsmRoom.CheckNewOsmRoom(cIncidentObj, text);
                    if (m_pObject == null)
                    {
                        osm_room newObject = new osm_room()
                        {
                            company_id = cIncidentObj.company_id,
                            c_incident_id = cIncidentObj,
                            order_nr = (short)++order_nr,
                            name = text
                        };
                        // The new room is written inside a write transaction and committed before
                        // it is selected.
                        using(var trans = CommonSettings.DbRepository.BeginWrite())
                        {
                            CommonSettings.DbRepository.SaveObj(newObject);
                            trans.Commit();
                        }

                        // Selects the new room with quantity 1, waits briefly and then closes
                        // through Save, so PageClose sees the room.
                        WrappedSelection<T> osmRoom = new WrappedSelection<T>(newObject as T);
                        osmRoom.Quantity = 1;
                        SelectedObjects.Add(osmRoom);
                        await Task.Delay(50);
                        Save();
                    }
                    else if (m_pObject.id > 0)
                    {
                        await DisplayAlert("Fehler", "Aufmassort '" + m_pObject.name + "' ist schon vorhanden", "Ok");
                    }
                }
            };
        }

        /// <summary>
        /// Saves the address, the relation and every contact of the address in one transaction. It
        /// then selects the relation with quantity 1 and closes through Save.
        /// </summary>
        private async void ShowAddNewAddressRel(customer customerObj)
        {
            var dialog = new DeliveryAddressDialog(customerObj, true);

            await Navigation.PushPopupAsync(dialog);
            dialog.DoGetAddressObj = async (addrObj, addrRelObj) =>
            {
                //save
                using (var trans = CommonSettings.DbRepository.BeginWrite())
                {
                    CommonSettings.DbRepository.SaveObj(addrObj);
                    CommonSettings.DbRepository.SaveObj(addrRelObj);
                    foreach (var item in addrObj.address_contact_list)
                    {
                        CommonSettings.DbRepository.SaveObj(item);
                    }                 
                    trans.Commit();                  
                }

                WrappedSelection<T> addrRel = new WrappedSelection<T>(addrRelObj as T);
                addrRel.Quantity = 1;
                SelectedObjects.Add(addrRel);
                await Task.Delay(50);
                Save();
            };
        }

        /// <summary>
        /// Toggles the stock position panel and renders it once with the stock place callback.
        /// </summary>
        protected virtual void ShowStockPosFilter()
        {
            m_StockPosFilter.ShowHide(!m_StockPosFilter.IsVisible);
            if (!m_StockPosFilter.IsRendered)
            {
                ArticleStockPosFilter.RenderArticleStockPosFilter(m_StockPosFilter, ShowStockPosPlaceSelect);
                m_StockPosFilter.IsRendered = true;
            }
        }

        /// <summary>
        /// If the box is unchecked, it clears the stock place filter and reloads. If checked, it
        /// opens a stock place list through the object-typed constructor, passing the stock from
        /// AdditionalObj.
        /// </summary>
        protected virtual void ShowStockPosPlaceSelect()
        {
            if (!m_StockPosFilter.GetChecked(TELRIRIXFilterFrame.FilterState.StockPosPlace))
            {
                m_StockPosFilter.ChangeLabelText(TranslationManager.GetTranslation(TranslationType.Sec0StockPlace), null);
                m_ListView.SearchContext.Filters = new StockPosFilterContext() { StockPlaceObject = null };
                m_ListView.Open();
                return;
            }


            var select_page = new SelectListPage<DorveRio.Do.stock_place>(TranslationManager.GetTranslation(TranslationType.StockPlace), RepositoryItem.StockPlace, StockPlaceTemplate.GetTemplate(false, false),
                                                                    false, false, false, (object)(Do.stock)m_ListView.SearchContext.AdditionalObj);
            PushPage(select_page);
            // The first selected stock place becomes both the panel label and the only criterion
            // of the new filter context.
            select_page.PageClose = () =>
            {
                if (select_page.SelectedObjects.Count > 0)
                {
                    var selected = select_page.SelectedObjects.First().Item;
                    m_StockPosFilter.ChangeLabelText(selected.name, selected);
                    m_ListView.SearchContext.Filters = new StockPosFilterContext()
                    {
                        StockPlaceObject = selected
                    };
                    m_ListView.Open();
                }

            };
        }
    }
}
