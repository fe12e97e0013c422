/*
 * Lets the user pick one string from a list. Each string is wrapped in a StringObject row for
 * StringListTemplate, and tapping a row passes that row's LabelText to PageClose and pops the
 * page. With withRubber, a delete toolbar button passes null to PageClose instead. The constructor
 * sets the fields before the render calls because RenderToolbar reads m_WithRubber and RenderPage
 * adds m_ListView.
 */
using System;
using DorveRio.BaseObjects.Translation;
using DorveRio.Ui.Extensions;
using Xamarin.Forms;
using System.Collections.Generic;
using DorveRio.Ui.Layout.Template;

namespace DorveRio.Ui.Utilities
{
    public class SelectStringListPage : TELRIRIXContentPage
    {
        private ListView m_ListView;
        private bool m_WithRubber;

        public SelectStringListPage(string title, List<string> stringList, bool withRubber = false)
        {
            m_ListView = new ListView();
            m_WithRubber = withRubber;

            m_ListView.ItemsSource = GetItemSource(stringList);
            m_ListView.ItemTemplate = StringListTemplate.GetTemplate();
            m_ListView.ItemTapped += OnItemTapped;

            this.RenderTitle(title);
            this.RenderToolbar();
            this.RenderPage();
        }

        public override void RenderPage()
        {
            // Desktop-Row
            StackLayout desktopPane = new StackLayout()
            {
                Spacing = 10,
                Padding = new Thickness(5, 5)
            };
            desktopPane.Children.Add(m_ListView);

            this.Content = desktopPane;
        }

        public override void DisposePage()
        {
            m_ListView = null;
        }

        public override void RenderToolbar()
        {
            if (m_WithRubber)
            {
                ToolbarItems.Add(new ToolbarItem(
                    TranslationManager.GetTranslation(TranslationType.ButtonDelete),
                    "control_rubber.png",
                    OnClosePage,
                    ToolbarItemOrder.Primary,
                    1));
            }
        }

        public override void RenderTitle(string title)
        {
            this.Title = title;
        }

        /// <summary>
        /// Optional callback; it receives the chosen string, or null from the delete button.
        /// </summary>
        public Action<string> PageClose { get; set; }

        private void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // SelectedItem is the tapped StringObject; only its LabelText reaches the caller.
            PageClose?.Invoke(((StringObject)((ListView)sender).SelectedItem).LabelText);
            PopPage();
        }

        private void OnClosePage()
        {
            PageClose?.Invoke(null);
            PopPage();
        }

        /// <summary>
        /// Wraps each string in its own StringObject and keeps order and duplicates; an empty list
        /// gives an empty source.
        /// </summary>
        private List<StringObject> GetItemSource(List<string> stringList)
        {
            List<StringObject> sourceList = new List<StringObject>();
            foreach (var item in stringList)
            {
                StringObject obj = new StringObject();
                obj.LabelText = item;
                sourceList.Add(obj);
            }
            return sourceList;
        }
    }


    /// <summary>
    /// Row wrapper that holds one string as LabelText, which OnItemTapped reads back.
    /// </summary>
    public class StringObject
    {
        public string LabelText { get; set; }
    }

}
