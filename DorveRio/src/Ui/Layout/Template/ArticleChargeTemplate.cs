/*
 * Builds list cells for article charge lists, with a plain variant and a multi-select variant that
 * GetTemplate chooses between. The plain variant binds straight to article fields on the binding
 * context, while the multi-select one binds under Item and adds a selection check image on the
 * left. Both show the article number above its rich text.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Objects;
using DorveRio.Ui.Component;
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
    public static class ArticleChargeTemplate
    {
        public static DataTemplate GetTemplate(bool isMultiSelectable = false, bool isAdditional = false)
        {
            // Only isMultiSelectable picks the template. The multi-select cell needs a context
            // that exposes the article as Item, so passing true for a list bound directly to
            // articles would leave both labels empty.
            if (isMultiSelectable)
                return GetMultiSelectableArticleChargeTemplate;
            return GetArticleChargeTemplate;
        }

        private static DataTemplate GetArticleChargeTemplate = new DataTemplate(() =>
        {
            var articleNumberLabel = new TELRIRIXLabel(string.Empty, true, true);
            // There is no "Item." prefix here, so the binding context of this cell must be the
            // article itself.
            articleNumberLabel.SetBinding(Label.TextProperty, Article.Number.FieldName);

            var articleNameLabel = new TELRIRIXLabel("", false, false);
            articleNameLabel.SetBinding(Label.TextProperty, Article.RichTextId1.FieldName);

            var viewCell = new ViewCell();
            #region viewCell
            var customView = new StackLayout
            {
                Spacing = 0,
                Children = {
                     articleNumberLabel,
                     articleNameLabel
                },
            };


            viewCell.View = customView;
            return viewCell;
            #endregion
        });



        private static DataTemplate GetMultiSelectableArticleChargeTemplate = new DataTemplate(() =>
        {
            var articleNumberLabel = new TELRIRIXLabel(string.Empty, true, true);
            articleNumberLabel.SetBinding(Label.TextProperty, "Item." + Article.Number.FieldName);

            var articleNameLabel = new TELRIRIXLabel("", false, false);
            articleNameLabel.SetBinding(Label.TextProperty, "Item." + Article.RichTextId1.FieldName);

            var customView = DataLayoutProvider.GetVerticalLayout(
                   articleNumberLabel,
                   articleNameLabel);
            // Centers the text block vertically against the check image when the row is taller
            // than the text.
            customView.VerticalOptions = LayoutOptions.Center;

            var viewCell = new ViewCell();

            var vc = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 10,
                MinimumHeightRequest = Fontsheet.DefaultComponentHeight,
                Children =
                {
                    DataLayoutProvider.GetSelectCheckImage(),
                    customView
                }
            };

            viewCell.View = vc;

            return viewCell;
        });

    }
}
