/*
 * Lists the records that the repository's Search returns for a new SearchContext. Tapping a record
 * passes it to the PageClose callback and pops the page. When built with withRubber, a delete
 * toolbar button passes null to the callback instead. The constructor sets the fields before the
 * render calls because RenderToolbar reads m_WithRubber and RenderPage adds m_ListView.
 */
using System;
using DorveRio.BaseObjects.Translation;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Component;
using Xamarin.Forms;
using DorveRio.Repositories;
using Calnotor.TableObjects;

namespace DorveRio.Ui.Utilities
{
    public class SelectPickerListPage<T> : TELRIRIXContentPage where T : class, ITableObject
    {
        private ListView m_ListView;
        private bool m_WithRubber;

        public SelectPickerListPage(string title, IPageRepository<T> repository, DataTemplate template, bool withRubber = false)
        {
            m_ListView = new ListView();
            m_WithRubber = withRubber;

            m_ListView.ItemTemplate = template;
            m_ListView.ItemsSource = repository.Search(new SearchContext());
            m_ListView.ItemTapped += OnItemTapped;

            this.RenderTitle(title);
            this.RenderToolbar();
            this.RenderPage();
        }

        public override void DisposePage()
        {
            m_ListView = null;
        }

        public override void RenderToolbar()
        {
            // Without withRubber the page has no toolbar button, so the only way out that calls
            // PageClose is tapping a record.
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

        /// <summary>
        /// Optional callback; it receives the chosen record, or null from the delete button.
        /// </summary>
        public Action<T> PageClose { get; set; }

        private void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // SelectedItem is cast to T, so the source from Search must yield T records; the
            // callback runs before PopPage.
            PageClose?.Invoke((T)((ListView)sender).SelectedItem);
            PopPage();
        }

        private void OnClosePage()
        {
            PageClose?.Invoke(null);
            PopPage();
        }
    }
}
