/*
 * Lists articles under a filter bar and a search bar, with the filter controls built once by
 * ArticleFilter and wired to handlers here. Each handler reloads the list through UpdateItemList.
 * The catalog handler either clears the catalog filter or opens a catalog picker and uses the
 * picked catalog as the filter value.
 */
using System.Linq;
using DorveRio.BaseObjects.Translation;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Utilities;

namespace DorveRio.Ui.Utilities
{
    public class ArticleMainListPage : MainListPage<article>
    {
        public ArticleMainListPage(IPageRepository<article> repository) : base(repository, ArticleTemplate.GetArticleTemplate, TranslationManager.GetTranslation(TranslationType.PageTitleArticle))
        {
            // m_Filter is assigned before ShowFilter runs, and GetFilter later casts it to
            // TELRIRIXFilterArticle.
            m_Filter = new TELRIRIXFilterArticle(false);
            m_Layout.Children.Add(m_Filter);
            m_Layout.Children.Add(m_SearchBar);
            m_Layout.Children.Add(m_ListView);

            ShowFilter();

            Content = m_Layout;
        }

        #region Filter
        protected override void ShowFilter()
        {
            base.ShowFilter();

            if (!m_Filter.IsRendered)
            {
                // The same handler is passed for two callback positions, so both controls just
                // reload the list. IsRendered below prevents building the controls twice.
                ArticleFilter.RenderArticleFilter(m_Filter as TELRIRIXFilterArticle, ShowAllArticle, ShowFavouriteIsInStockOnly, ShowFavouriteIsInStockOnly, ShowCatalogSelect, false);

                m_Filter.IsRendered = true;
            }
        }

        protected override ListFilter GetFilter()
        {
            return ((TELRIRIXFilterArticle)m_Filter).GetArticleFilter();
        }

        #region FilterEvents
        private void ShowAllArticle()
        {
            // Unchecks every filter box, then reloads.
            ArticleFilter.SetUnCheckAllFilter(m_Filter);
            UpdateItemList();
        }

        private void ShowFavouriteIsInStockOnly()
        {
            UpdateItemList();
        }

        private void ShowCatalogSelect()
        {
            // An unchecked catalog box resets the label to all catalogs, drops the search
            // context's filters and reloads.
            if (!m_Filter.GetChecked(TELRIRIXFilterFrame.FilterState.Catalog))
            {
                m_Filter.ChangeLabelText(TranslationManager.GetTranslation(TranslationType.AllCatalog), null);
                m_SearchContext.Filters = null;
                UpdateItemList();
            }
            else
            {
                // The picker lists catalogs of kind collectionMax with no company restriction.
                var select_page = new SelectListPage<catalog>(
                    TranslationManager.GetTranslation(TranslationType.Catalog),
                    RepositoryItem.Catalog,
                    CatalogTemplate.GetTemplate(),
                    false, false, false,
                    new SearchContext<catalog>()
                    {
                        Filters = new CatalogFilterContext()
                        {
                            FilterCompanyObj = null,
                            KindType = Calnotor.ERP.Shared.CatalogKindType.collectionMax
                        }
                    });

                PushPage(select_page);

                // Only the first selected catalog is used. Its address name, which may be null,
                // becomes the label, and the catalog becomes the filter value. Closing with
                // nothing selected leaves the label and list unchanged.
                select_page.PageClose = () =>
                {
                    if (select_page.SelectedObjects.Count > 0)
                    {
                        var catalog = select_page.SelectedObjects.First().Item;
                        m_Filter.ChangeLabelText(catalog.address_id?.name, catalog);

                        UpdateItemList();
                    }
                };
            }
        }
        #endregion
        #endregion
    }
}
