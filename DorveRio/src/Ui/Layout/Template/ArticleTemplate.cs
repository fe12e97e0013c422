/*
 * Builds the list-cell templates for articles: a plain one bound directly to an Article, and two
 * multi-select ones whose bindings all start with "Item.", so their binding context must expose
 * the article as an Item property. Each static DataTemplate runs its factory once per created
 * cell, giving each cell its own labels and layouts. Every cell shows the article's number/search
 * label, the catalog's address name and a bold rich-text line. The plain cell adds a
 * favourite-status column and a price row. The multi-select cells put a select-check image before
 * a three-row grid whose last row carries price and stock, or unit, information.
 */
using Xamarin.Forms;
using DorveRio.Ui.Component;
using DorveRio.Ui;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Objects.Field;

namespace DorveRio.Ui.Layout.Template
{
    public static class ArticleTemplate
    {
        /// <summary>
        /// A horizontal cell with a fixed-width status column that holds the bound favourite
        /// format, followed by a stack of the number/search label, the catalog address name, the
        /// price row and the bold rich text.
        /// </summary>
        public static DataTemplate GetArticleTemplate = new DataTemplate(() =>
        {
            var numberSearchkeyLabel = new TELRIRIXLabel(string.Empty, true, true);
            numberSearchkeyLabel.SetBinding(
                Label.TextProperty,
                Objects.Article.NumberSearchkeyLabel.FieldName);

            var catalogAddressName = new TELRIRIXLabel("");
            // The path walks from the article through CatalogId to its catalog, through AddressId
            // to the address, and ends at Name; the fields are passed to FieldPath in that order.
            catalogAddressName.SetBinding(
                Label.TextProperty,
                FieldPropertyInfo.FieldPath(
                        Objects.Article.CatalogId,
                        Objects.Catalog.AddressId,
                        Objects.Address.Name));

            var salePriceLabel = new TELRIRIXLabel("");
            salePriceLabel.SetBinding(
                Label.TextProperty,
                Objects.Article.SalePrice.FieldName);

            var priceUnitLabel = new TELRIRIXLabel("");
            priceUnitLabel.SetBinding(
                Label.TextProperty,
                Objects.Article.PriceUnit.FieldName);

            var unitTextLabel = new TELRIRIXLabel("");
            unitTextLabel.SetBinding(
               Label.TextProperty,
                FieldPropertyInfo.FieldPath(
                    Objects.Article.ArticleUnitId,
                    Objects.ArticleUnit.UnitText));

            // The labels are laid side by side, so a sale price of 12.50, a price unit of 1 and a
            // unit text of pc read as "12.50€  / 1 pc"; the single-space label keeps the price
            // unit apart from the unit text.
            var priceRow = DataLayoutProvider.CreateHorizontalLineLayout(
                salePriceLabel,
                new TELRIRIXLabel("€  / "),
                priceUnitLabel,
                new TELRIRIXLabel(" "),
                unitTextLabel
                );

            var richtText1Label = new TELRIRIXLabel("")
            {
                FontAttributes = FontAttributes.Bold
            };
            richtText1Label.SetBinding(
                Label.TextProperty,
                Objects.Article.RichTextId1.FieldName);

            // The text is centred horizontally inside the status column and drawn in the
            // header-line colour, on the background colour set on its parent stack.
            var favouriteFormat = new TELRIRIXLabel(string.Empty, true)
            {
                TextColor = Stylesheet.HeaderLineColor,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            favouriteFormat.SetBinding(
                Label.TextProperty,
                Objects.Article.FavouriteFormat.FieldName);

            // The width comes from the font sheet rather than from the bound text, so the status
            // column has the same width in every cell.
            var favouriteStatus = new StackLayout()
            {
                BackgroundColor = Stylesheet.BackgroundColor,
                Spacing = 0,
                WidthRequest = Fontsheet.DefaultStatustWidth,
                Children = {
                    favouriteFormat
                }
            };

            var articleRowStack = new StackLayout
            {
                Spacing = 3,
                Children =
                {
                    numberSearchkeyLabel,
                    catalogAddressName,
                    priceRow,
                    richtText1Label
                }
            };

            return new ViewCell()
            {
                View = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Spacing = 10,
                    Children =
                    {
                        favouriteStatus,
                        articleRowStack
                    }
                }
            };
        });

        /// <summary>
        /// The binding context wraps an Article in Item. In the grid, the number/search label and
        /// the catalog address name each take a full row; the third row puts the price and stock
        /// rows in the left column and the bold rich text in the right column.
        /// </summary>
        public static DataTemplate GetMultiSelectableArticleTemplate = new DataTemplate(() =>
        {
            var catalogAddressName = new TELRIRIXLabel("");
            catalogAddressName.SetBinding(
                Label.TextProperty,
                "Item." + FieldPropertyInfo.FieldPath(
                    Objects.Article.CatalogId,
                    Objects.Catalog.AddressId,
                    Objects.Address.Name));

            var numberSearchkeyLabel = new TELRIRIXLabel(string.Empty, true, true);
            numberSearchkeyLabel.SetBinding(
                Label.TextProperty,
                "Item." + Objects.Article.NumberSearchkeyLabel.FieldName);

            // Shows the article's IsInStockHelper value after the translated stock caption and ":
            // ".
            var catalogStockLabel = new TELRIRIXLabel("");
            catalogStockLabel.SetBinding(
                Label.TextProperty,
                "Item." + Objects.Article.IsInStockHelper.FieldName);

            var inStockRow = DataLayoutProvider.CreateHorizontalLineLayout(
                new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.StockText) + ": "),
                catalogStockLabel);

            var salePriceLabel = new TELRIRIXLabel("");
            salePriceLabel.SetBinding(
                Label.TextProperty,
                "Item." + Objects.Article.SalePrice.FieldName);

            var richText1Label = new TELRIRIXLabel("")
            {
                FontAttributes = FontAttributes.Bold
            };
            richText1Label.SetBinding(
                Label.TextProperty,
                "Item." + Objects.Article.RichTextId1.FieldName);

            var priceUnitLabel = new TELRIRIXLabel("");
            priceUnitLabel.SetBinding(
                Label.TextProperty,
                "Item." + Objects.Article.PriceUnit.FieldName);
            
            var unitTextLabel = new TELRIRIXLabel("");
            unitTextLabel.SetBinding(
               Label.TextProperty,
               "Item." + FieldPropertyInfo.FieldPath(
                Objects.Article.ArticleUnitId,
                   Objects.ArticleUnit.UnitText));

            var priceRow = DataLayoutProvider.CreateHorizontalLineLayout(
                salePriceLabel,
                new TELRIRIXLabel("€  / "),
                priceUnitLabel,
                new TELRIRIXLabel(" "),
                unitTextLabel);

            var articleRowStack = new StackLayout
            {
                Spacing = 3,
                Children =
                {
                    priceRow,
                    inStockRow
                }
            };

            // The left column is the font sheet's left width minus 10, so a left width of 120
            // gives 110 units; the star column takes the remaining width, and the Auto rows size
            // to their content.
            var articleRowGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition{ Width = new GridLength(Fontsheet.DefaultLeftWidth - 10) },
                    new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
                    
                },
                RowDefinitions = {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) },
                    }
            };
            // Children.Add takes the view, then the column, then the row; a column span of 2 lets
            // the top two labels use the full width instead of only the narrow left column.
            articleRowGrid.Children.Add(numberSearchkeyLabel, 0, 0);
            Grid.SetColumnSpan(numberSearchkeyLabel, 2);

            articleRowGrid.Children.Add(catalogAddressName, 0, 1);
            Grid.SetColumnSpan(catalogAddressName, 2);
            articleRowGrid.Children.Add(articleRowStack, 0, 2);
            articleRowGrid.Children.Add(richText1Label, 1, 2);

            // The minimum height request keeps each cell at least the default component height
            // tall.
            return new ViewCell()
            {
                View = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 10,
                    MinimumHeightRequest = Fontsheet.DefaultComponentHeight,
                    Children =
                    {
                        DataLayoutProvider.GetSelectCheckImage(),
                        articleRowGrid
                    }
                }
            };
        });

        /// <summary>
        /// Uses the same grid as the multi-select article template, but the third row shows a
        /// translated unit caption with the unit text instead of price and stock.
        /// </summary>
        public static DataTemplate GetMultiSelectableArticleSetTemplate = new DataTemplate(() =>
        {
            var catalogAddressName = new TELRIRIXLabel("");
            catalogAddressName.SetBinding(
                Label.TextProperty,
                "Item." + FieldPropertyInfo.FieldPath(
                    Objects.Article.CatalogId,
                    Objects.Catalog.AddressId,
                    Objects.Address.Name));

            var numberSearchkeyLabel = new TELRIRIXLabel(string.Empty, true, true);
            numberSearchkeyLabel.SetBinding(
                Label.TextProperty,
                "Item." + Objects.Article.NumberSearchkeyLabel.FieldName);

            var richText1Label = new TELRIRIXLabel("")
            {
                FontAttributes = FontAttributes.Bold
            };
            richText1Label.SetBinding(
                Label.TextProperty,
                "Item." + Objects.Article.RichTextId1.FieldName);

            var unitTextLabel = new TELRIRIXLabel("");
            unitTextLabel.SetBinding(
               Label.TextProperty,
               "Item." + FieldPropertyInfo.FieldPath(
                Objects.Article.ArticleUnitId,
                   Objects.ArticleUnit.UnitText));

            // This row holds the translated Unit caption and the unit text reached through
            // ArticleUnitId; no stock value is bound.
            var inStockRow = DataLayoutProvider.CreateHorizontalLineLayout(
                new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Unit) + ": "),
                unitTextLabel);

            var articleRowGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition{ Width = new GridLength(Fontsheet.DefaultLeftWidth - 10) },
                    new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
                    
                },
                RowDefinitions = {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) },
                    }
            };
            articleRowGrid.Children.Add(numberSearchkeyLabel, 0, 0);
            Grid.SetColumnSpan(numberSearchkeyLabel, 2);

            articleRowGrid.Children.Add(catalogAddressName, 0, 1);
            Grid.SetColumnSpan(catalogAddressName, 2);
            articleRowGrid.Children.Add(inStockRow, 0, 2);
            articleRowGrid.Children.Add(richText1Label, 1, 2);

            // Unlike the multi-select article template, this cell sets no minimum height.
            return new ViewCell()
            {
                View = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 10,
                    Children =
                    {
                        DataLayoutProvider.GetSelectCheckImage(),
                        articleRowGrid
                    }
                }
            };
        });
    }
}
