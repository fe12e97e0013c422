using Rg.Plugins.Popup.Extensions;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Dialog;
using DorveRio.Ui.Utilities.HelpClass;
using System;
using System.Linq;
using Xamarin.Forms;
using Calnotor.TableObjects;

namespace DorveRio.Ui.Utilities
{
    /// <summary>
    /// Select list item(s) to return
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SelectListView<T> : ListView where T : class, ITableObject
    {
        #region Member

        /// <summary>
        /// repository to load data from
        /// </summary>
        private readonly IPageRepository<T> m_Repository;

        /// <summary>
        /// true --> multi selection
        /// </summary>
        private readonly bool m_IsMultiSelection;

        /// <summary>
        /// List of selected objects
        /// </summary>
        public readonly SelectedItemsList<T> SelectedItems = new SelectedItemsList<T>();

        /// <summary>
        /// ListView ItemsSource
        /// </summary>
        private readonly LoadItemsCache<WrappedSelection<T>> LoadedItems = new LoadItemsCache<WrappedSelection<T>>();

        /// <summary>
        /// Search Context to load data
        /// </summary>
        public SearchContext<T> SearchContext;

        #region DB Member

        /// <summary>
        /// find for search context
        /// </summary>
        private IQueryable<T> Items;

        #endregion DB Member

        #endregion Member

        #region Constructor

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="isMultiSelection"></param>
        /// <param name="searchContext"></param>
        public SelectListView(IPageRepository<T> repository, bool isMultiSelection, SearchContext<T> searchContext) : base(ListViewCachingStrategy.RecycleElement)
        {
            m_Repository = repository;
            m_IsMultiSelection = isMultiSelection;
            SearchContext = searchContext;
            SeparatorColor = Stylesheet.SeperatorColor;
            HasUnevenRows = true;
            InputTransparent = false;
            IsGroupingEnabled = false;
            ItemAppearing += OnItemAppearing;
            ItemTapped += OnItemTapped;
        }

        #endregion Constructor

        #region Property

        public bool WithQuantityDialog { get; set; }

        public string SearchText
        {
            get
            {
                return SearchContext.SearchText;
            }
            set
            {
                SearchContext.SearchText = value;
            }
        }

        /// <summary>
        /// triggers if an item is added to the selection
        /// </summary>
        public Action ItemAddedToSelection { get; set; }

        #endregion Property

        #region Method

        /// <summary>
        /// execute seach context to load data
        /// </summary>
        public void Open()
        {
            Items = m_Repository.Search(SearchContext);
            ItemsSource = null;
            LoadedItems.Clear();
            LoadedItems.AddItems(Items, item => new WrappedSelection<T>(item));
            ItemsSource = LoadedItems;
        }

        /// <summary>
        /// clear all selections
        /// </summary>
        public void ClearSelectedObjects()
        {
            BeginRefresh();
            foreach (var selectedItem in SelectedItems)
            {
                selectedItem.IsSelected = false;
                selectedItem.Quantity = 0;
                // The list is marked refreshing inside the loop; nothing happens when
                // SelectedItems is empty.
                IsRefreshing = true;
            }
            EndRefresh();
            SelectedItems.Clear();
            ItemAddedToSelection?.Invoke();
        }

        /// <summary>
        /// fires when item is appearing to load more items
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // Loads the next part of the query when an item near the end appears, with the same
            // wrapping as Open.
            LoadedItems.OnItemAppearing(e.Item, Items, item => new WrappedSelection<T>(item));
        }

        /// <summary>
        /// fires only if an item is tabbed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Disabling the list during handling blocks a second tap while the quantity popup
            // opens.
            IsEnabled = false;
            try
            {
                var tapped_item = (WrappedSelection<T>)((ListView)sender).SelectedItem;
                // A selected item is removed on tap with no dialog; unselected Group or Lot
                // positions are ignored.
                if (tapped_item.IsSelected)
                {
                    //unselect
                    RemoveSelectedItem(tapped_item);
                }
                else if (IsClickable(tapped_item))
                {
                    //select
                    if (WithQuantityDialog)
                    {
                        QuantityInputDialog dialog = new QuantityInputDialog(TranslationManager.GetTranslation(TranslationType.Quantity), 1, false);
                        SetQuantityDialogInfoText(dialog, tapped_item);
                        // Selection happens only when the dialog returns a quantity; closing the
                        // dialog without one leaves the item unselected.
                        dialog.DoGetQuantity = (quantity) => AddSelectedItem(tapped_item, quantity);
                        // Not awaited, so the finally block enables the list again before the
                        // dialog closes.
                        Navigation.PushPopupAsync(dialog);
                    }
                    else
                    {
                        // Without the dialog an item is selected with quantity 0.
                        AddSelectedItem(tapped_item, 0);
                    }
                }
                // Clearing the list selection lets the same row be tapped again.
                SelectedItem = null;
            }
            catch (Exception ex)
            {
                // Errors are logged, not thrown, so a failed tap leaves the selection as it was.
                SaveErrorJournal.SaveError("SelectListView\n" + ex.Message);
            }
            finally
            {
                IsEnabled = true;
            }
        }

        /// <summary>
        /// add tapped item to selection
        /// </summary>
        /// <param name="item"></param>
        /// <param name="quantity"></param>
        private void AddSelectedItem(WrappedSelection<T> item, double quantity)
        {
            item.IsSelected = true;
            item.Quantity = quantity;
            SelectedItems.Add(item);
            ItemAddedToSelection?.Invoke();
        }

        /// <summary>
        /// remove tapped item from selection
        /// </summary>
        /// <param name="item"></param>
        private void RemoveSelectedItem(WrappedSelection<T> item)
        {
            item.IsSelected = false;
            item.Quantity = 0;
            SelectedItems.Remove(item);
            ItemAddedToSelection?.Invoke();
        }

        /// <summary>
        /// Set Helptext for Quantity Dialog
        /// </summary>
        /// <param name="dialog"></param>
        /// <param name="obj"></param>
        private void SetQuantityDialogInfoText(QuantityInputDialog dialog, WrappedSelection<T> obj)
        {
            // Info text is only set for boq_pos, and for article when it is a material or
            // narrative text article.
            if (typeof(T).Equals(typeof(boq_pos)))
            {
                dialog.SetInfoText(TranslationManager.GetTranslation(TranslationType.Info), (obj.Item as boq_pos).long_rich_text_id);
            }
            else if (typeof(T).Equals(typeof(article)))
            {
                var article = obj.Item as article;
                if (article.type == Calnotor.ERP.Shared.ArticleType.MaterialArticle || article.type == Calnotor.ERP.Shared.ArticleType.NarrativeTextArticle)
                {
                    dialog.SetInfoText(TranslationManager.GetTranslation(TranslationType.Info), article.rich_text_id2);
                }
            }
        }

        /// <summary>
        /// Is the selected item clickable
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool IsClickable(WrappedSelection<T> obj)
        {
            if (typeof(T).Equals(typeof(boq_pos)))
            {
                // Group and Lot positions are headings and cannot be selected.
                if ((obj.Item as boq_pos).pos_type_helper == "Group" || (obj.Item as boq_pos).pos_type_helper == "Lot")
                    return false;
            }
            return true;
        }

        #endregion Method
    }
}
