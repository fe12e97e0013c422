/*
 * Supplies one shared cell template for article units that shows only the unit text of the object
 * in the context's Item property, centred vertically in a horizontal layout.
 */
using Xamarin.Forms;
using DorveRio.Ui.Component;
using DorveRio.Ui;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;

namespace DorveRio.Ui.Layout.Template
{
    public static class ArticleUnitTemplate
    {
        public static DataTemplate GetTemplate(
            bool isMultiSelectable = false,
            bool isAdditional = false)
        {
            // The same shared template is returned for every combination of arguments; the static
            // initializer has run before this first access.
            return GetArticleUnitTemplate;
        }

        private static DataTemplate GetArticleUnitTemplate = new DataTemplate(() =>
        {
            var titleLabel = new TELRIRIXLabel("");
            titleLabel.SetBinding(
                Label.TextProperty,
                "Item." + Objects.ArticleUnit.UnitText.FieldName);
            titleLabel.VerticalOptions = LayoutOptions.CenterAndExpand;

            return new ViewCell()
            {
                View = DataLayoutProvider.CreateHorizontalLayout(
                    titleLabel
                )
            };
        });
    }
}
