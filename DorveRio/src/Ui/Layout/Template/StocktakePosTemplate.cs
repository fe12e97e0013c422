/*
 * Builds the cell for a stocktake position: article number, stock place, expected quantity,
 * counted quantity and article description, stacked in one padded column. Its bindings have no
 * "Item." prefix, so they resolve against the row object itself. Article and stock place values
 * come through paths that FieldPropertyInfo.FieldPath builds from field chains. The counted
 * quantity and its caption both take their text color from the row's QuantityStateColor field.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Objects;
using DorveRio.Objects.Field;
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
    /// <summary>
    /// Represents the data-template of a stocktake pos.
    /// </summary>
    public static class StocktakePosTemplate
    {
        private static DataTemplate GetStocktakePosTemplate = new DataTemplate(
           () =>
           {
               var lblArticleNumber = new Component.TELRIRIXLabel(string.Empty, true);
               lblArticleNumber.SetBinding(Label.TextProperty, $"{FieldPropertyInfo.FieldPath(StocktakePos.ArticleId, Article.NumberSearchkeyLabel)}");

               var lblStockPlace = new Ui.Component.TELRIRIXLabel("");
               lblStockPlace.SetBinding(Label.TextProperty, $"{FieldPropertyInfo.FieldPath(StocktakePos.StockPlaceId, StockPlace.Name)}");

               var lblExpectedQuantity = new Ui.Component.TELRIRIXLabel("");
               lblExpectedQuantity.SetBinding(Label.TextProperty, $"{StocktakePos.ExpectedQuantity.FieldName}");

               // The caption text is fixed when the cell is built, from the translation plus ": ".
               // Only its color is bound, so it changes color together with the counted value.
               var lblStocktakeQuantityHeader = new Ui.Component.TELRIRIXLabel
                   ($"{TranslationManager.GetTranslation(TranslationType.TRAIN_STOCKTAKE_QUANTITY)}: ", true);
               lblStocktakeQuantityHeader.SetBinding(Label.TextColorProperty, $"{StocktakePos.QuantityStateColor.FieldName}");

               var lblStocktakeQuantity = new Ui.Component.TELRIRIXLabel(string.Empty, true);
               lblStocktakeQuantity.SetBinding(Label.TextProperty, $"{StocktakePos.StocktakeQuantity.FieldName}");
               lblStocktakeQuantity.SetBinding(Label.TextColorProperty, $"{StocktakePos.QuantityStateColor.FieldName}");

               var lblDescription = new Ui.Component.TELRIRIXLabel("");
               lblDescription.SetBinding(Label.TextProperty, $"{FieldPropertyInfo.FieldPath(StocktakePos.ArticleId, Article.RichTextId1)}");

               var viewCell = new ViewCell();

               // Thickness(10, 0, 5, 0) indents the column 10 units on the left and 5 on the
               // right, with no vertical padding. The two quantity lines each pair a caption with
               // its value through CreateHorizontalLineLayout.
               var labelStack = new StackLayout
               {
                   Padding = new Thickness(10, 0, 5, 0),
                   Spacing = 5,
                   Children =  {
                                lblArticleNumber,
                                lblStockPlace,
                                DataLayoutProvider.CreateHorizontalLineLayout(new Ui.Component.TELRIRIXLabel( $"{TranslationManager.GetTranslation(TranslationType.TRAIN_EXPECTED_QUANTITY)}: ") , lblExpectedQuantity),
                                DataLayoutProvider.CreateHorizontalLineLayout(lblStocktakeQuantityHeader,lblStocktakeQuantity),
                                lblDescription
                    }
               };
               viewCell.View = labelStack;

               return viewCell;
           });

        public static DataTemplate GetTemplate(bool isMultiSelectable = false, bool isAdditional = false)
        {
            return GetStocktakePosTemplate;
        }
    }
}
