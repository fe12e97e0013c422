using DorveRio.BaseObjects.Translation;
using DorveRio.Ui.Extensions;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace DorveRio.Ui.Utilities
{
    /// <summary>
    /// helper page to multiselect with checkbox
    /// </summary>
    public class SelectCheckListPage<T> : TELRIRIXContentPage where T : class, Calnotor.TableObjects.ITableObject
    {
        #region Member

        /// <summary>
        /// The save button is only added in multi-selection mode, so without it the page closes
        /// through navigation only.
        /// </summary>
        bool m_IsMultiSelection;

        CheckItemList<T> m_ItemList;

        /// <summary>
        /// triggers after page close
        /// </summary>
        public System.Action PageClose { get; set; }

        #endregion Member

        #region Constructor

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="titel">page titel</param>
        /// <param name="template">datatemplate</param>
        /// <param name="isMultiSelection">true --> show Multiselecttion</param>
        public SelectCheckListPage(string titel, DataTemplate template, bool isMultiSelection)
        {
            m_IsMultiSelection = isMultiSelection;
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="titel">page titel</param>
        /// <param name="items">CheckItemList<typeparamref name="T"/></param>
        /// <param name="template">datatemplate</param>
        /// <param name="isMultiSelection">true --> show Multiselecttion</param>
        public SelectCheckListPage(string titel, CheckItemList<T> items, DataTemplate template, bool isMultiSelection)
        {
            m_IsMultiSelection = isMultiSelection;
            m_ItemList = items;
        }

        #endregion Constructor

        #region Method

        /// <summary>
        /// cleanup and free ressources used by page
        /// </summary>
        public override void DisposePage()
        {
        }

        /// <summary>
        /// render page content
        /// </summary>
        public override void RenderPage()
        {
            StackLayout content = new StackLayout
            {
                Spacing = 10,
                Padding = 5
            };
            Content = content;
        }

        /// <summary>
        /// render page toolbar
        /// </summary>
        public override void RenderToolbar()
        {
            //select/save toolbar icon
            if (m_IsMultiSelection)
            {
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Ok), "control_save.png", OnSaveClicked, ToolbarItemOrder.Primary, 1));
            }
        }

        /// <summary>
        /// render page titel
        /// </summary>
        /// <param name="title"></param>
        public override void RenderTitle(string title)
        {
            Title = title;
        }

        /// <summary>
        /// toolbar select item clicked
        /// </summary>
        private void OnSaveClicked()
        {
            PopPage();
            PageClose?.Invoke();
        }

        #endregion Method
    }

    /// <summary>
    /// Checked state and display text for one item; IsChecked is a field, so changes raise no
    /// binding notification.
    /// </summary>
    public class CheckItemModel<T> where T : class, Calnotor.TableObjects.ITableObject
    {
        /// <summary>
        /// item checked state
        /// </summary>
        public bool IsChecked;
        /// <summary>
        /// item text
        /// </summary>
        public string CheckItemText;
        /// <summary>
        /// item object
        /// </summary>
        public T Item;

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="itemObj"></param>
        /// <param name="itemText"></param>
        /// <param name="isChecked"></param>
        public CheckItemModel(T itemObj, string itemText, bool isChecked)
        {
            Item = itemObj;
            CheckItemText = itemText;
            IsChecked = isChecked;
        }
    }

    public class CheckItemList<T> where T : class, Calnotor.TableObjects.ITableObject
    {
        private List<CheckItemModel<T>> m_ItemList;

        /// <summary>
        /// ctor
        /// </summary>
        public CheckItemList()
        {
            m_ItemList = new List<CheckItemModel<T>>();
        }

        /// <summary>
        /// add item to check item list
        /// </summary>
        /// <param name="item"></param>
        public void AddItem(CheckItemModel<T> item)
        {
            m_ItemList.Add(item);
        }

        /// <summary>
        /// get checkItem from checkItemList
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public CheckItemModel<T> GetItem(int index)
        {
            if (index < 0 || index >= m_ItemList.Count)
            {
                return null;
            }

            return m_ItemList[index];
        }

    }
}
