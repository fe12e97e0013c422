/*
 * Shows a caption and an object chosen from a list page, with an optional filter or context
 * object, an optional prompt to clear the current choice, and two callbacks. SetSelectListPageInfo
 * must run before a tap. A tap or ShowSelectListObject checks m_IsEnabled, may offer to clear,
 * builds the page, calls OnClicked and pushes the page. When the page closes, the first chosen
 * item becomes SelectedObject, its repository text fills the label, and OnRightLabelChanged is
 * raised.
 */
using System;
using System.Linq;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Repositories;
using DorveRio.Ui.Utilities;
using Calnotor.TableObjects;
using Xamarin.Forms;


namespace DorveRio.Ui.Component
{
    public class TELRIRIXSelectListObjectLayout<T> : TELRIRIXRightButtonLayout
                            where T : class, ITableObject
    {
        string m_SelectListTitle;
        public T SelectedObject;
        /// <summary>
        /// Raised only when the list page returns at least one object; SetSelectedObject and
        /// SetText do not raise it.
        /// </summary>
        public Action<T> OnRightLabelChanged;
        /// <summary>
        /// Invoked just before the page is pushed and, if it is set, again when the page reports
        /// that it disappeared with true.
        /// </summary>
        public Action OnClicked;
        /// <summary>
        /// When true and an object is selected, a tap first asks whether to clear the selection.
        /// </summary>
        public bool WithDeleteSelectedObject = false;

        IPageRepository<T> m_Repository;
        DataTemplate m_Template;
        /// <summary>
        /// Passed to the page either directly or inside the search context as AdditionalObj.
        /// </summary>
        object m_Object;
        ListFilter m_UserFilter;

        public TELRIRIXSelectListObjectLayout(string leftText, string rightText, string selectListTitle = "", bool withRightLayout = true)
            : base(leftText, rightText, withRightLayout)
        {
            m_SelectListTitle = selectListTitle;
            TapGestureRecognizer showPickerGesture = new TapGestureRecognizer();
            showPickerGesture.Tapped += ShowSelectList;
            GestureRecognizers.Add(showPickerGesture);
        }

        public void SetSelectListPageInfo(IPageRepository<T> repository, DataTemplate template, object userObject = null,
                                          ListFilter filterObj = null)
        {
            m_Repository = repository;
            m_Template = template;
            m_Object = userObject;
            m_UserFilter = filterObj;
        }

        public void SetSelectedObject(T obj, string txtValue)
        {
            SelectedObject = obj;
            m_RightLabel.Text = txtValue;
        }

        /// <summary>
        /// Drops the object and keeps only the text; the clear path calls it with an empty string.
        /// </summary>
        public void SetText(string txtValue)
        {
            SelectedObject = null;
            m_RightLabel.Text = txtValue;
        }

        public T GetSelectedObject()
        {
            return SelectedObject;
        }

        public string GetSelectedText()
        {
            return m_RightLabel.Text;
        }

        /// <summary>
        /// Opens the list as a tap would; the handler does not use the null arguments.
        /// </summary>
        public void ShowSelectListObject()
        {
            ShowSelectList(this, null);
        }

        async void ShowSelectList(object sender, EventArgs e)
        {
            if (!m_IsEnabled)
            {
                return;
            }

            if (WithDeleteSelectedObject && SelectedObject != null)
			{
				// If the user answers yes, the selection is cleared and the list is not opened; if
				// the user answers no, the list opens as usual.
				if (await UserDialogs.ConfirmAsync(TranslationManager.GetTranslation(TranslationType.Entry_Cancel),
												   TranslationManager.GetTranslation(TranslationType.DialogTitle),
												   TranslationManager.GetTranslation(TranslationType.Yes),
												   TranslationManager.GetTranslation(TranslationType.No)))
				{
					SetText(string.Empty);
					return;
				}
			}

			SelectListPage<T> select_page;

            // With a filter, a SearchContext carries both the filter and the user object;
            // otherwise the user object is passed on its own.
            if (m_UserFilter != null)
            {
                SearchContext<T> tContext = new SearchContext<T>();
                tContext.Filters = m_UserFilter;
                tContext.AdditionalObj = m_Object;
                select_page = new SelectListPage<T>(m_SelectListTitle, m_Repository, m_Template, false, false, false, tContext);
            }
            else
            {
                select_page = new SelectListPage<T>(m_SelectListTitle, m_Repository, m_Template, false, false, false, m_Object);
            }

            if (OnClicked != null)
            {
                OnClicked();
            }

            await Navigation.PushAsync(select_page, false);

            // The handler is set after the push. Only the first selected item is used, and an
            // empty selection leaves the previous object and label in place.
            select_page.PageClose = (() =>
                                     {
                                         if (select_page.SelectedObjects.Count > 0)
                                         {
                                             var obj = select_page.SelectedObjects.First().Item;

                                             SelectedObject = obj;
                                             m_RightLabel.Text = m_Repository.GetObjectValue(obj);

                                             if (OnRightLabelChanged != null)
                                             {
                                                 OnRightLabelChanged(SelectedObject);
                                             }
                                         }
                                     });

            // PageDisappeared is assigned only when OnClicked is set at the time of the tap.
            if (OnClicked != null)
            {
                select_page.PageDisappeared = ((bool ret) =>
                                                {
                                                    if (ret)
                                                    {
                                                        OnClicked();
                                                    }
                                                });
            }
        }
    }
}
