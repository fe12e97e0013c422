/*
 * Builds the multi-select list cell for an article account transfer: a selection check image sits
 * beside a grid showing the article's search key, a name reached through its catalog's address,
 * the price per unit, the rest quantity and the article's rich text. Every label binds to a path
 * under the context's Item property, and paths to related objects come from FieldPath over a chain
 * of fields. The static DataTemplate is exposed directly, and its factory builds new views for
 * each cell.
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
    public static class ArticleAccountTransferTemplate
    {
        public static DataTemplate GetMultiSelectableArticleTemplate = new DataTemplate(() =>
        {
            var articleNumberLabel = new TELRIRIXLabel("", false, false);
            // The path chains ArticleId, CatalogId, AddressId and Name in that order, so the
            // binding follows each reference in turn and shows the value at the end of the chain.
            articleNumberLabel.SetBinding(Label.TextProperty, "Item." + Field.FieldPropertyInfo.FieldPath(ArticleAccountTransfer.ArticleId, Article.CatalogId, Catalog.AddressId, Address.Name));

            var articleSearchkeyLabel = new TELRIRIXLabel(string.Empty, true, true);
            articleSearchkeyLabel.SetBinding(Label.TextProperty, "Item." + Field.FieldPropertyInfo.FieldPath(ArticleAccountTransfer.ArticleId, Article.NumberSearchkeyLabel));

            var quantityLabel = new TELRIRIXLabel(string.Empty, true, false);
            // RestInQuantity is a field of the transfer itself, so it needs no FieldPath chain,
            // only the Item prefix.
            quantityLabel.SetBinding(Label.TextProperty, "Item." + ArticleAccountTransfer.RestInQuantity.FieldName);

            var articleNameLabel = new TELRIRIXLabel("", false, false);
            articleNameLabel.SetBinding(Label.TextProperty, "Item." + Field.FieldPropertyInfo.FieldPath(ArticleAccountTransfer.ArticleId, Article.RichTextId1));
            articleNameLabel.FontAttributes = FontAttributes.Italic;

            var priceLabel = new TELRIRIXLabel("", false, false);
            priceLabel.SetBinding(Label.TextProperty, "Item." + Field.FieldPropertyInfo.FieldPath(ArticleAccountTransfer.ArticleId, Article.SalePrice));

            var priceQantityLabel = new TELRIRIXLabel("", false, false);
            priceQantityLabel.SetBinding(Label.TextProperty, "Item." + Field.FieldPropertyInfo.FieldPath(ArticleAccountTransfer.ArticleId, Article.PriceUnit));

            var articleUnitTextLabel = new TELRIRIXLabel("", false, false);
            articleUnitTextLabel.SetBinding(Label.TextProperty, "Item." + Field.FieldPropertyInfo.FieldPath(ArticleAccountTransfer.ArticleId, Article.ArticleUnitId, ArticleUnit.UnitText));

            // Reads as one line: a sale price of 4.50, a price unit of 100 and a unit text of pcs
            // give "4.50€  / 100 pcs". The literal separators are their own labels, so only the
            // bound parts change from row to row.
            var stackTII = DataLayoutProvider.CreateHorizontalLineLayout(
    priceLabel,
    new TELRIRIXLabel("€  / "),
    priceQantityLabel,
    new TELRIRIXLabel(" "),
    articleUnitTextLabel
    );

            // A translated caption plus ": " comes ahead of the bound rest quantity.
            var restLayout = DataLayoutProvider.CreateHorizontalLineLayout(
                new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.iB_Label_Rest_In_Qty)+": ", true, false),
                quantityLabel);

            //VSP-1361_#6 again vertical
            var quantityLayout = new StackLayout
            {
                Spacing = 3,
                Children =
                {
                    stackTII,
                    restLayout,
                }
            };

            var grid = new Grid();

            // The first column has a fixed width of DefaultLeftWidth minus 20, so a
            // DefaultLeftWidth of 120 gives 100 units; the star column takes all the width left
            // over.
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(Fontsheet.DefaultLeftWidth - 20) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

            // Rows 0 and 1 span both columns, so the search key and the name line use the full
            // width. Row 2 splits the price and quantity block on the left from the italic rich
            // text on the right.
            grid.Children.Add(articleSearchkeyLabel, 0, 0);
            Grid.SetColumnSpan(articleSearchkeyLabel, 2);

            grid.Children.Add(articleNumberLabel, 0, 1);
            Grid.SetColumnSpan(articleNumberLabel, 2);

            grid.Children.Add(quantityLayout, 0, 2);
            grid.Children.Add(articleNameLabel, 1, 2);

            var viewCell = new ViewCell();
            var customView = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 10,
                MinimumHeightRequest = Fontsheet.DefaultComponentHeight,
                Children =
                {
                    DataLayoutProvider.GetSelectCheckImage(),
                    grid
                }
            };

            viewCell.View = customView;
            return viewCell;
        });
    }
}
