/*
 * Header filter for article lists with favourite, in-stock and catalog check boxes, plus the
 * ArticleFilter helpers that build and reset it. RenderArticleFilter adds an overview image and
 * the boxes, each wired to a caller's callback. A chosen catalog comes back through
 * ChangeLabelText, which both labels the catalog box and stores the object in CatalogObject.
 * GetArticleFilter reads the box states and that object into an ArticleFilterContext, and
 * SetUnCheckAllFilter clears all of it again.
 */
using DorveRio.Repositories;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Ui.Component {
    public class TELRIRIXFilterArticle : TELRIRIXFilterFrame {
        private TELRIRIXCheckBox m_FavouriteBox;
        private TELRIRIXCheckBox m_InStockBox;
        private TELRIRIXCheckBox m_CatalogBox;

        public object CompanyObject;

        /// <summary>
        /// Set only by ChangeLabelText. GetArticleFilter casts it to catalog, so storing anything
        /// else here makes that call throw.
        /// </summary>
        public object CatalogObject;

        public TELRIRIXFilterArticle(bool isVisible) : base(isVisible) {

            m_FavouriteBox = new TELRIRIXCheckBox(string.Empty);
            m_FavouriteBox.SetTextColor(Xamarin.Forms.Color.White);

            m_InStockBox = new TELRIRIXCheckBox(string.Empty);
            m_InStockBox.SetTextColor(Xamarin.Forms.Color.White);

            m_CatalogBox = new TELRIRIXCheckBox(string.Empty);
            m_CatalogBox.SetTextColor(Xamarin.Forms.Color.White);

            BackgroundColor = Stylesheet.HeaderBackColor;
        }

        /// <summary>
        /// For favourite and in-stock, a true isChecked goes through the toggling SetChecked, which
        /// also updates the image, while false is written to the field. The catalog box always
        /// takes isChecked as a plain field write. Each added box gets SetPadding(), which means 10
        /// on the left and right.
        /// </summary>
        public override Xamarin.Forms.StackLayout AddCheckBox(FilterState state, string labelText, bool isChecked = false) {

          TELRIRIXCheckBox checkOjb =  null;

          if (state == FilterState.Favourite) {
            m_FavouriteBox.ChangeLabelText(labelText, null);
            if (isChecked) {
              m_FavouriteBox.SetChecked();
            }
            else {
              m_FavouriteBox.IsChecked = isChecked;
            }
            checkOjb = m_FavouriteBox;
          }
          else if (state == FilterState.InStock) {
            m_InStockBox.ChangeLabelText(labelText, null);
            if (isChecked) {
              m_InStockBox.SetChecked();
            }
            else {
              m_InStockBox.IsChecked = isChecked;
            }
            checkOjb = m_InStockBox;
          }
          else if (state == FilterState.Catalog) {
            m_CatalogBox.ChangeLabelText(labelText, null);
            m_CatalogBox.IsChecked = isChecked;
            checkOjb = m_CatalogBox;
          }
          checkOjb.SetPadding();

          m_Layout.Children.Add(checkOjb);
          return checkOjb;
        }

        /// <summary>
        /// Toggles a box only when it is checked, so this never turns one on; other states do
        /// nothing.
        /// </summary>
        public override void SetBoxUnChecked(FilterState? state) {
          if (state == FilterState.Favourite) {
            if (m_FavouriteBox.IsChecked) {
              m_FavouriteBox.SetChecked();
            }
          }
          else if (state == FilterState.InStock) {
            if (m_InStockBox.IsChecked) {
              m_InStockBox.SetChecked();
            }
          }
          else if (state == FilterState.Catalog) {
            if (m_CatalogBox.IsChecked) {
              m_CatalogBox.SetChecked();
            }
          }
        }

        public override bool GetChecked(FilterState state) {

          if (state == FilterState.Favourite) {
            return m_FavouriteBox.IsChecked;
          }
          else if (state == FilterState.InStock) {
            return m_InStockBox.IsChecked;
          }
          else if (state == FilterState.Catalog) {
            return m_CatalogBox.IsChecked;
          }
          return false;
        }

        /// <summary>
        /// The object is kept both here and in the catalog box's BindingContext.
        /// </summary>
        public override void ChangeLabelText(string text, object textObj) {
          CatalogObject = textObj;
          m_CatalogBox.ChangeLabelText(text, textObj);
        }

        public ArticleFilterContext GetArticleFilter() {
          var filterObj = new ArticleFilterContext();
          filterObj.IsFavourite = GetChecked(FilterState.Favourite);
          filterObj.IsInStock = GetChecked(FilterState.InStock);
          filterObj.CatalogObject = (catalog)CatalogObject;

          return filterObj;
        }
    }

    public static class ArticleFilter {

      public static TELRIRIXFilterArticle GetArticleFilter(bool isVisible) {
        return new TELRIRIXFilterArticle(isVisible);
      }

      public static void RenderArticleFilter(
          TELRIRIXFilterArticle filterObj,
          System.Action showAllArticle,
          System.Action showFavouriteArticle,
          System.Action showArticleInStock,
          System.Action showCatalogSelect,
          bool withSelectFavorite = false) {

            // AddImage with FilterState.All comes from the base frame; a tap on it calls
            // showAllArticle.
            filterObj.AddImage(TELRIRIXFilterFrame.FilterState.All, TranslationManager.GetTranslation(TranslationType.Overview)).GestureRecognizers.Add(new Xamarin.Forms.TapGestureRecognizer() {
            Command = new Xamarin.Forms.Command(() => {
              showAllArticle();
            })
          });

          // This tap recognizer is added next to the box's own toggle recognizer, so a tap both
          // flips the box and calls the callback.
          filterObj.AddCheckBox(TELRIRIXFilterFrame.FilterState.Favourite, TranslationManager.GetTranslation(TranslationType.Favorites_Module), withSelectFavorite).GestureRecognizers.Add(new Xamarin.Forms.TapGestureRecognizer() {
            Command = new Xamarin.Forms.Command(() => {
              showFavouriteArticle();
            })
          });

          // The in-stock box is added only when a callback is given; otherwise GetChecked stays
          // false for it.
          if (showArticleInStock != null) {
            filterObj.AddCheckBox(TELRIRIXFilterFrame.FilterState.InStock, TranslationManager.GetTranslation(TranslationType.inStock)).GestureRecognizers.Add(new Xamarin.Forms.TapGestureRecognizer() {
              Command = new Xamarin.Forms.Command(() => {
                showArticleInStock();
              })
            });
          }

          filterObj.AddCheckBox(TELRIRIXFilterFrame.FilterState.Catalog, TranslationManager.GetTranslation(TranslationType.Catalog)).GestureRecognizers.Add(new Xamarin.Forms.TapGestureRecognizer() {
            Command = new Xamarin.Forms.Command(() => {
              showCatalogSelect();
            })
          });
      }

      /// <summary>
      /// Clearing the catalog sets its label back to the translated catalog text and passes null,
      /// which on a TELRIRIXFilterArticle also clears CatalogObject.
      /// </summary>
      public static void SetUnCheckAllFilter(TELRIRIXFilterFrame filterObj) {
          filterObj.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.Favourite);
          filterObj.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.InStock);
          filterObj.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.Catalog);
          filterObj.ChangeLabelText(TranslationManager.GetTranslation(TranslationType.Catalog), null);
      }
    }
}
