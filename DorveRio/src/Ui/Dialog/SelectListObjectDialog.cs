/*
 * Shows a popup dialog that lists objects from a page repository in a selectable list view and
 * reports the chosen objects through public callbacks. In single-selection mode, the first item
 * added to the selection is passed to DoGetObjectCloseDialog and the popup closes at once. In
 * multi-selection mode, a save button is shown, and clicking it hands the list view's whole
 * selection to GetSelectedItems before closing. Subscribers must be set before the user interacts,
 * since the callbacks are read at event time.
 */
using Rg.Plugins.Popup.Extensions;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Objects;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Utilities;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DorveRio.Ui.Dialog
{
    public class SelectListObjectDialog<T> : PopupProvider where T : class, Calnotor.TableObjects.ITableObject
    {
        private readonly SelectListView<T> m_ListView;
        private readonly TELRIRIXButton m_SaveButton;

        /// <summary>
        /// Single-selection result callback, invoked just before the popup is popped; it receives
        /// null when the list view has no selected entry.
        /// </summary>
        public Action<T> DoGetObjectCloseDialog;

        public Action<SelectedItemsList<T>> GetSelectedItems;

        private bool m_IsMultiSelection;

        public SelectListObjectDialog(string title, 
                                      IPageRepository<T> repository, 
                                      DataTemplate template, 
                                      bool isMultiSelection,
                                      object additionalObj = null)
            : base(true)
		{
            m_IsMultiSelection = isMultiSelection;

            // Visible only in multi-selection mode, because in single mode a selection closes the
            // dialog itself.
            m_SaveButton = new TELRIRIXButton
            {
                Text = TranslationManager.GetTranslation(TranslationType.Save),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = m_IsMultiSelection
            };
            m_SaveButton.SetButtonColor(Stylesheet.ActionNormalColor, Color.White);
            m_SaveButton.Clicked += OnSaveClicked;

            // additionalObj is handed to the list view through the search context unchanged.
            var context = new SearchContext<T>();
            context.AdditionalObj = additionalObj;

            m_ListView = new SelectListView<T>(repository, m_IsMultiSelection, context);
            m_ListView.ItemTemplate = template;
            m_ListView.Open();
            m_ListView.HeightRequest = 700;

            m_ListView.ItemAddedToSelection += OnListViewItemTapped;

            var stackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = 10,
                Spacing = 5,
                Children = { m_SaveButton, CloseButton }
            };

            var titleFrame = new TELRIRIXTitleFrame(title, string.Empty, "");
            titleFrame.AddViews(new View[] { m_ListView });
            titleFrame.AddViews(new View[] { stackLayout });

            Content = new ScrollView
            {
                Content = GetPopupBase(titleFrame)
            };
		}

        private void OnListViewItemTapped()
        {
            if (!m_IsMultiSelection)
            {
                // FirstOrDefault plus the null-conditional gives null instead of throwing when
                // nothing is selected.
                T selectedItem = m_ListView.SelectedItems.FirstOrDefault()?.Item;
                DoGetObjectCloseDialog?.Invoke(selectedItem);
                Navigation.PopPopupAsync();
            }
        }

        public async void OnSaveClicked(object sender, EventArgs args)
        {
            if (m_IsMultiSelection)
            {
                GetSelectedItems?.Invoke(m_ListView.SelectedItems);
            }

            // Runs in both modes, so DoCloseDialog fires even when no selection was reported.
            DoCloseDialog?.Invoke();
            await Navigation.PopPopupAsync();
        }
    }
}
