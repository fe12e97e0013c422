/*
 * Shows a caption and, on the right, the text of an object that the user chooses on a separate
 * list page. SetSelectListPageInfo must supply the repository and template before the row is
 * tapped, because the tap builds the page from them and then uses the repository to turn the
 * chosen object into label text. The chosen object is kept in SelectedObject next to the label
 * text. SetSelectedObject sets both at once with text from the caller.
 */
using System;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Repositories;
using DorveRio.Ui.Utilities;
using Calnotor.TableObjects;
using Xamarin.Forms;


namespace DorveRio.Ui.Component
{
    public class TELRIRIXPickerObjectLayout<T> : TELRIRIXRightButtonLayout
                        where T : class, ITableObject
    {
        public T SelectedObject;
        string m_SelectListTitle;

        IPageRepository<T> m_Repository;
        DataTemplate m_Template;

        /// <summary>
        /// The right text starts empty, and an empty pickerTitle falls back to the translated
        /// Choose text.
        /// </summary>
        public TELRIRIXPickerObjectLayout(string leftText, string pickerTitle = "", bool withRightLayout = true)
            : base(leftText, string.Empty, withRightLayout)
        {
            if (!string.IsNullOrEmpty(pickerTitle))
            {
                m_SelectListTitle = pickerTitle;
            }
            else
            {
                m_SelectListTitle = TranslationManager.GetTranslation(TranslationType.Choose);
            }

            SelectedObject = null;

            TapGestureRecognizer showPickerGesture = new TapGestureRecognizer();
            showPickerGesture.Tapped += ShowSelectList;
            GestureRecognizers.Add(showPickerGesture);
        }

        public void SetSelectListPageInfo(IPageRepository<T> repository, DataTemplate template)
        {
            m_Repository = repository;
            m_Template = template;
        }

        public T GetSelectedObject()
        {
            return SelectedObject;
        }

        /// <summary>
        /// Returns the label text, which may come from the repository or from a caller's txtValue.
        /// </summary>
        public string GetSelectedText()
        {
            return m_RightLabel.Text;
        }

        public void SetSelectedObject(T obj, string txtValue)
        {
            SelectedObject = obj;
            m_RightLabel.Text = txtValue;
        }

        async void ShowSelectList(object sender, EventArgs e)
        {
            if (!m_IsEnabled)
            {
                return;
            }

            // The last argument tells the page whether an object is already selected.
            SelectPickerListPage<T> select_page = new SelectPickerListPage<T>(m_SelectListTitle, m_Repository, m_Template, SelectedObject != null);

            await Navigation.PushAsync(select_page, false);

            // The handler is set after the push returns. A null object clears both the object and
            // the label, and any other object is shown through the repository's GetObjectValue.
            select_page.PageClose = ((T obj) =>
                                    {
                                        if (obj is null)
                                        {
                                            SelectedObject = null;
                                            m_RightLabel.Text = string.Empty;
                                        }
                                        else
                                        {
                                            SelectedObject = obj;
                                            m_RightLabel.Text = m_Repository.GetObjectValue(obj);
                                        }
                                    });
        }
    }
}
