/*
 * Generic base page for the main entity lists: a search bar, an optional filter frame and a
 * pull-to-refresh ListView fed by an IPageRepository. The constructor wires the list events, sets
 * the title, calls the overridable SetToolbarItems and creates the empty m_Layout in RenderPage;
 * subclasses then add their controls and set m_Filter. UpdateItemList is the single reload path:
 * it builds the SearchContext from the search text and the visible filter, runs the repository
 * search and refills the LoadedItems cache that backs the list. Load fills the list on first use,
 * and DisposePage drops the page's references.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;


using Xamarin.Forms;

using DorveRio.Common;
using DorveRio.Objects;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.BaseObjects.Base;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Component;
using DorveRio.Ui.Layout;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;
using DorveRio.BaseObjects.Translation;
using DorveRio.Ui.Utilities.HelpClass;

namespace DorveRio.Ui.Utilities
{
    public class MainListPage<T> : TELRIRIXContentPage, IMainListPage
        where T : class, Calnotor.TableObjects.ITableObject
    {
        /// <summary>
        /// The list view is bound to this cache, not to the query; it is cleared and refilled on
        /// every reload.
        /// </summary>
        protected readonly LoadItemsCache<T> LoadedItems = new LoadItemsCache<T>();
        protected IPageRepository<T> m_Repository;
        protected TELRIRIXSearchBar m_SearchBar;
        protected ListView m_ListView;
        /// <summary>
        /// Result of the last search; null until UpdateItemList has run, which Load uses to detect
        /// the first load.
        /// </summary>
        protected IQueryable<T> m_QueryItems;
        protected SearchContext m_SearchContext;
        protected StackLayout m_Layout;
        /// <summary>
        /// Set by subclasses after this constructor returns; the base page leaves it null, and
        /// UpdateItemList allows for that.
        /// </summary>
        protected TELRIRIXFilterFrame m_Filter;
        
        /// <summary>
        /// Called with the total number of matches after each reload.
        /// </summary>
        public Action<int> ItemCountChanged { get; set; }
        public DeviceUserPermissions PagePermission { get; set; }
        public TranslationType PageTitel { get; set; }
        public DebugModeConfigurationType DebugMode { get; set; }



        public MainListPage(IPageRepository<T> repository, DataTemplate listItemTemplate, string titel, string headerText = "", string footerText = "")
        {
            m_Repository = repository;


            m_SearchBar = new TELRIRIXSearchBar(false);
            m_SearchContext = new SearchContext();
            // Search text reported by the bar is stored in the context and triggers a full reload.
            m_SearchBar.DoFilterItemSource = (tex) =>
            {
                m_SearchContext.SearchText = tex;
                UpdateItemList();
            };

            m_ListView = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                ItemTemplate = listItemTemplate,
                SeparatorColor = Stylesheet.SeperatorColor,
                IsPullToRefreshEnabled = true,
                HasUnevenRows = true,
                InputTransparent = false,
                IsGroupingEnabled = false,

                Header = headerText,
                Footer = footerText,
            };

            m_ListView.ItemTapped += OnItemTabbed;
            m_ListView.ItemAppearing += OnItemAppearing;
            m_ListView.Refreshing += OnRefreshing;
            
            // These run in the base constructor before any subclass constructor body, so overrides
            // of SetToolbarItems must not depend on fields the subclass sets later.
            RenderTitle(titel);
            SetToolbarItems();
            RenderPage();
        }

       

        /// <summary>
        /// Afterwards the page's fields are null, so the page must not be used again.
        /// </summary>
        public override void DisposePage()
        {
            m_Repository = null;
            m_SearchBar = null;
            m_ListView = null;
            m_QueryItems = null;
            m_SearchContext = null;
            m_Layout = null;
            m_Filter = null;
        }

        public override void RenderPage()
        {
            m_Layout = new StackLayout
            {
                Spacing = 0,
                Padding = 0
            };


            Content = m_Layout;

        }

        public override void RenderToolbar()
        {

        }

        public override void RenderTitle(string title)
        {
            Title = title;
        }

        public virtual int GetItemCount()
        {
            // Runs the search afresh with the current context instead of counting the loaded
            // cache.
            return m_Repository.Search(m_SearchContext).Count();
        }

        public virtual void Load()
        {
            IsBusy = true;

            // Later calls leave an existing list untouched; reloads go through UpdateItemList
            // directly.
            if (m_QueryItems == null)
            {
                UpdateItemList();
            }

            // UpdateItemList is async void and not awaited, so IsBusy is reset before its queued
            // work has finished.
            IsBusy = false;
        }

        public virtual async void UpdateItemList()
        {
            using (var dialogBox = UserDialogs.Loading())
            {
                // Yields for 50 ms after the loading dialog opens, before the search is queued on
                // the main thread.
                await Task.Delay(50);
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Filters apply only while the frame is visible; a hidden or absent frame
                    // searches with no list filter.
                    if (m_Filter?.IsVisible ?? false)
                    {
                        m_SearchContext.Filters = GetFilter();
                    }
                    else
                    {
                        m_SearchContext.Filters = null;
                    }

                    m_QueryItems = m_Repository.Search(m_SearchContext);

                    // Detaching the source first makes the list view rebind to the refilled cache
                    // when it is assigned below.
                    m_ListView.ItemsSource = null;

                    LoadedItems.Clear();
                    LoadedItems.AddItems<T>(m_QueryItems, item => item);

                    m_ListView.ItemsSource = LoadedItems;

                    // Count() evaluates the query again to report the total number of matches.
                    ItemCountChanged?.Invoke(m_QueryItems.Count());
                });

               
            }             
        }

        protected virtual void RemoveItems(T item)
        {
            m_QueryItems.ToList().Remove(item);
        }

        /// <summary>
        /// Search gets priority 1 and filter priority 2; subclasses add their own add button with
        /// priority 3 after calling this.
        /// </summary>
        protected virtual void SetToolbarItems()
        {
            ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Search), "control_search.png", () =>
            {
                ShowSearchBar();
            }, ToolbarItemOrder.Primary, 1));

            ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Filter_ThreePoints), "control_filter.png", () =>
            {
                ShowFilter();
            }, ToolbarItemOrder.Primary, 2));
        }

        private void ShowSearchBar()
        {

            // The toolbar button toggles the bar; focus is requested only when the bar becomes
            // visible.
            if (!m_SearchBar.IsVisible)
            {
                m_SearchBar.IsVisible = true;
                m_SearchBar.Focus();
            }
            else
            {
                m_SearchBar.IsVisible = false;
            }
        }

        protected virtual void ShowFilter()
        {
            // Toggles the frame, and the next reload follows its new visibility; m_Filter must be
            // set before this runs.
            m_Filter.ShowHide(!m_Filter.IsVisible);
        }

        /// <summary>
        /// Null means no list filter; subclasses that have a filter frame override this to read its
        /// checkboxes.
        /// </summary>
        protected virtual ListFilter GetFilter()
        {
            return null;
        }

        protected virtual void OnItemTabbed(object sender, ItemTappedEventArgs e)
        {
            ITableObject selected_object = (ITableObject)((ListView)sender).SelectedItem;
            // Incidents and customers carry a company: their detail page opens only if the
            // logged-in employee belongs to that company, otherwise EmployeeCompany shows an alert
            // and the tap is dropped. The cast to ICompanyTable relies on both types implementing
            // it.
            if (selected_object is c_incident || selected_object is customer)
            {
                if (!EmployeeCompany.IsEmployeeCompany(this, (selected_object as ICompanyTable).company_id))
                {
                    return;
                }
            }

            // Other item types open their detail page directly; the selected item is read from the
            // sender again.
            CommonSettings.MasterDetailPage.ShowDetailPage(PageManager.GetDetailPage<ITableObject>((ITableObject)((ListView)sender).SelectedItem, false));
        }

        private void OnItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // Passes the appearing item together with the whole query, so the cache works against
            // the full result and not only the loaded items.
            LoadedItems.OnItemAppearing(e.Item, m_QueryItems, item => item);
        }

        private void OnRefreshing(object sender, EventArgs e)
        {
            // The reload is queued asynchronously, so EndRefresh below stops the spinner without
            // waiting for it; the search bar is hidden as well.
            UpdateItemList();
            m_SearchBar.IsVisible = false;
            m_ListView.EndRefresh();
        }
    }
}
