/*
 * Supplies the list cell template for time-flow article rows. GetTemplate returns the one shared
 * DataTemplate only when neither multi-select nor the additional mode is requested, and returns
 * null otherwise. Each time the list needs a cell, the template's factory builds fresh controls.
 * These are a bold article number and Ean line, a price and unit line, and a numeric amount entry,
 * stacked vertically.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Objects;
using DorveRio.Objects.Field;
using DorveRio.Ui.Component;
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
    public static class TimeFlowArticleTemplate
    {
        public static DataTemplate GetTemplate(bool isMultiSelectable = false, bool isAdditional = false)
        {
            if(isMultiSelectable)
                return null;
            
            if(isAdditional)
                return null;
            
            return GetTimeFlowArticleTemplate;
        }

        /// <summary>
        /// The template is created once at type initialisation and shared by every caller. The
        /// lambda, not the field, runs for each cell, so no control is shared between rows.
        /// </summary>
        static DataTemplate GetTimeFlowArticleTemplate = new DataTemplate(() =>
        {
            
            var articleNumber = new TELRIRIXLabel("", false, false)
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Fontsheet.GetFontSize(FontSizeType.Label)
            };
            
            // Paths start at the row's own ArticleId field and follow it to the referenced
            // article, so the binding context is the time-flow article record itself.
            articleNumber.SetBinding(Label.TextProperty, FieldPropertyInfo.FieldPath(TimeFlowArticle.ArticleId, Article.Number));
            
            var articleEan = new TELRIRIXLabel("", false, false)
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Fontsheet.GetFontSize(FontSizeType.Label)
            };
                            
            articleEan.SetBinding(Label.TextProperty, FieldPropertyInfo.FieldPath(TimeFlowArticle.ArticleId, Article.Ean));
            
            var articlePrice = new TELRIRIXLabel("", false, false);
            
            articlePrice.SetBinding(Label.TextProperty, FieldPropertyInfo.FieldPath(TimeFlowArticle.ArticleId, Article.SalePrice));
            
            var articleUnit = new TELRIRIXLabel("", false, false);
            
            // This binding goes one step further than the others: from the article to its unit
            // record, then to that unit's text.
            articleUnit.SetBinding(Label.TextProperty, FieldPropertyInfo.FieldPath(TimeFlowArticle.ArticleId, Article.ArticleUnitId, ArticleUnit.UnitText));
            
            // Each line pairs translated captions with bound values, for example the Number
            // caption, the number, a slash separator, then the Ean.
            var numbers = new StackLayout{ Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand };
            numbers.Children.Add(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Number)));
            numbers.Children.Add(articleNumber);
            numbers.Children.Add(new TELRIRIXLabel(" / "));
            numbers.Children.Add(articleEan);
            
            var price = new StackLayout{ Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand };
            price.Children.Add(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Price)));
            price.Children.Add(articlePrice);
            price.Children.Add(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Unit)));
            price.Children.Add(articleUnit);
            
            var entry = new TELRIRIXEntry
            {
                Placeholder = TranslationManager.GetTranslation(TranslationType.Amount),
                IsPassword = false,
                Keyboard = Keyboard.Numeric,
                HeightRequest = 40
            };
            
            var cell = new ViewCell();
            // Spacing 0 keeps the two text lines and the entry tight together, and FillAndExpand
            // lets the stack take the cell's full height.
            var layout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Children =
                {
                    numbers,
                    price,
                    entry
                }
            };
            cell.View = layout;

            return cell;
        });
    }
}
