/*
 * Builds the cell for a stock position: a selection check image from DataLayoutProvider on the
 * left, and on the right a column with article number, article text, stock place, a captioned
 * quantity line and the article description. Most values live on related records. Their binding
 * paths are assembled by FieldPropertyInfo.FieldPath from a chain of fields starting at the
 * position's ArticleId or StockPlaceId, all under the row's Item property.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Objects;
using DorveRio.Objects.Field;
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
    /// <summary>
    /// Represents the data-template of a stock.
    /// </summary>
    public static class StockPosTemplate
    {
        private static DataTemplate GetStockPosTemplate = new DataTemplate(
          () =>
          {
              var lblNumber = new Component.TELRIRIXLabel(string.Empty, true);
              lblNumber.SetBinding(Label.TextProperty, $"Item.{FieldPropertyInfo.FieldPath(StockPos.ArticleId, Article.NumberSearchkeyLabel)}");

              var lblArticleText = new Ui.Component.TELRIRIXLabel("");
              // Here the chain runs ArticleId, CatalogId, AddressId and Name, so the text shown is
              // the name field at the end of that chain.
              lblArticleText.SetBinding(Label.TextProperty, $"Item.{FieldPropertyInfo.FieldPath(StockPos.ArticleId, Article.CatalogId, Catalog.AddressId, Address.Name)}");

              var lblStockPlace = new Ui.Component.TELRIRIXLabel("");
              lblStockPlace.SetBinding(Label.TextProperty, $"Item.{FieldPropertyInfo.FieldPath(StockPos.StockPlaceId, StockPlace.Name)}");

              var lblStockQuantity = new Ui.Component.TELRIRIXLabel("");
              lblStockQuantity.SetBinding(Label.TextProperty, $"Item.{StockPos.StockQuantity.FieldName}");

              var lblDescription = new Ui.Component.TELRIRIXLabel("");
              lblDescription.SetBinding(Label.TextProperty, $"Item.{FieldPropertyInfo.FieldPath(StockPos.ArticleId, Article.RichTextId1)}");

              // The quantity caption is translated each time a cell is built, then paired with the
              // bound quantity on one line by CreateHorizontalLineLayout.
              var infoLayout = new StackLayout
              {
                  Spacing = 5,
                  Children =
                {
                    lblNumber,
                    lblArticleText,
                    lblStockPlace,
                    DataLayoutProvider.CreateHorizontalLineLayout(new Ui.Component.TELRIRIXLabel(TranslationManager.GetTranslation( TranslationType.TRAIN_PRODUCT_QUANTITY)), lblStockQuantity),
                    lblDescription
                }
              };

              var viewCell = new ViewCell();
              // A horizontal row with 10 units between the check image and the info column.
              viewCell.View = new StackLayout
              {
                  Orientation = StackOrientation.Horizontal,
                  Spacing = 10,
                  Children =
                {
                    DataLayoutProvider.GetSelectCheckImage(),
                    infoLayout
                }
              };

              return viewCell;
          });

        public static DataTemplate GetTemplate(bool isMultiSelectable = false, bool isAdditional = false)
        {
            return GetStockPosTemplate;
        }
    }
}
