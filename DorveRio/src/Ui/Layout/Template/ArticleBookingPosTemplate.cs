/*
 * Builds the list row for stock booking positions. The template's factory lambda runs for each
 * cell the list creates and binds labels through "Item." paths that start at a booking position
 * and follow the article, its catalog's address, and the booking's stock. Caption lines and labels
 * are stacked in one vertical column, with no grid, and that column sits to the right of the
 * selection check image. Callers read the public field directly because no GetTemplate method
 * picks between variants.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Objects;
using DorveRio.Ui.Component;
using Xamarin.Forms;
using Field = DorveRio.Objects.Field;

namespace DorveRio.Ui.Layout.Template
{
    /// <summary>
    /// Multi-select row for stock booking positions; every binding goes through "Item.".
    /// </summary>
    public static class ArticleBookingPosTemplate
    {
        /// <summary>
        /// Set once by the static initializer, so every list shares this one DataTemplate. Each row
        /// still gets its own labels and bindings, because they are created inside the lambda.
        /// </summary>
        public static DataTemplate GetMultiSelectableArticleTemplate = new DataTemplate(() =>
        {
            var articleNumberLabel = new TELRIRIXLabel(string.Empty, false, false);
            // The path ends in the name of the catalog's address, reached through the article, so
            // this label shows an address name and not an article number.
            articleNumberLabel.SetBinding(Label.TextProperty, "Item." + Field.FieldPropertyInfo.FieldPath(ArticleBookingPos.ArticleId, Article.CatalogId, Catalog.AddressId, Address.Name));

            var articleSearchkeyLabel = new TELRIRIXLabel(string.Empty, true, true);
            // Search key text comes from the referenced article, so it changes when the position's
            // ArticleId points to another article.
            articleSearchkeyLabel.SetBinding(Label.TextProperty, "Item." + Field.FieldPropertyInfo.FieldPath(ArticleBookingPos.ArticleId, Article.NumberSearchkeyLabel));

            var stock = new TELRIRIXLabel(string.Empty, true, false);
            // Follows the booking's source reference to a stock and shows its name.
            stock.SetBinding(Label.TextProperty, "Item." + Field.FieldPropertyInfo.FieldPath(ArticleBookingPos.ArticleBookingId, ArticleBooking.SrcRefId, Stock.Name));

            // These labels are bound but never added to any layout, so they are not shown.
            new TELRIRIXLabel(string.Empty, true, true).SetBinding(Label.TextProperty, "Item." + Field.FieldPropertyInfo.FieldPath(ArticleBookingPos.ArticleBookingId, ArticleBooking.CreateDate));

            // ArticleSearchkey
            new TELRIRIXLabel(string.Empty, true, true).SetBinding(Label.TextProperty, "Item." + Field.FieldPropertyInfo.FieldPath(ArticleBookingPos.ArticleId, Article.Searchkey));

            var quantityLabel = new TELRIRIXLabel(string.Empty, true, false);
            // Quantity is read from the booking position itself, so its path is a single field
            // name after "Item.".
            quantityLabel.SetBinding(Label.TextProperty, "Item." + ArticleBookingPos.Quantity.FieldName);

            // Set to italic below, so the article name stands apart from the plain labels above
            // it.
            var articleNameLabel = new TELRIRIXLabel("", false, false);
            // This path is built from the ArticleAccountTransfer field; the rendered name depends
            // on that path matching the one on a booking position.
            articleNameLabel.SetBinding(Label.TextProperty, "Item." + Field.FieldPropertyInfo.FieldPath(ArticleAccountTransfer.ArticleId, Article.RichTextId1));
            articleNameLabel.FontAttributes = FontAttributes.Italic;

            var priceLabel = new TELRIRIXLabel("", false, false);
            priceLabel.SetBinding(Label.TextProperty, "Item." + Field.FieldPropertyInfo.FieldPath(ArticleBookingPos.ArticleId, Article.SalePrice));

            var priceQantityLabel = new TELRIRIXLabel("", false, false);
            priceQantityLabel.SetBinding(Label.TextProperty, "Item." + Field.FieldPropertyInfo.FieldPath(ArticleBookingPos.ArticleId, Article.PriceUnit));

            var articleUnitTextLabel = new TELRIRIXLabel("", false, false);
            articleUnitTextLabel.SetBinding(Label.TextProperty, "Item." + Field.FieldPropertyInfo.FieldPath(ArticleBookingPos.ArticleId, Article.ArticleUnitId, ArticleUnit.UnitText));

            // Same price line as account transfers: price, euro sign, price unit and unit text.
            var stackTII = DataLayoutProvider.CreateHorizontalLineLayout(
                priceLabel,
                new TELRIRIXLabel("€  / "),
                priceQantityLabel,
                new TELRIRIXLabel(" "),
                articleUnitTextLabel);

            // Booking quantity shown under the "Rest in qty" caption.
            var restLayout =
            DataLayoutProvider.CreateHorizontalLineLayout(
                new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.iB_Label_Rest_In_Qty) + ": ", true, false),
                quantityLabel);

            // Pairs the translated stock caption and ": " with the stock name bound above, on one
            // horizontal line.
            var stockLayout = DataLayoutProvider.CreateHorizontalLineLayout(
                   new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.iB_Label_Stock) + ": ", true, false),
                   stock);

            // Vertical
            var mainLayout = new StackLayout
            {
                Spacing = 3,
                Children =
                {
                    articleSearchkeyLabel,
                    articleNumberLabel,
                    stockLayout,
                    stackTII,
                    restLayout,
                    articleNameLabel,
                }
            };

            // The order of mainLayout's children is the top-to-bottom order on screen: search key,
            // address name, stock, price, quantity, then article name.
            var viewCell = new ViewCell();
            // The check image goes on the left at spacing 10. MinimumHeightRequest asks for at
            // least the default component height, even when the bound texts are empty.
            var customView = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 10,
                MinimumHeightRequest = Fontsheet.DefaultComponentHeight,
                Children =
                {
                    DataLayoutProvider.GetSelectCheckImage(),
                    mainLayout
                }
            };

            // The horizontal stack becomes the cell's view, so the check image and the text column
            // form one row.
            viewCell.View = customView;
            return viewCell;
        });
    }
}
