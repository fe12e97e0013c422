/*
 * Builds the list cell for a scheduler category: a small colored square followed by the category
 * name, both bound through the row's Item property. The template object is created once and
 * shared, while its factory runs for every cell, so each row gets its own controls.
 */
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
    /// <summary>
    /// Represents the data-template of a scheduler category.
    /// </summary>
    public static class SchedulerCategoryTemplate
    {
        private static DataTemplate GetSchedulerCategoryTemplate = new DataTemplate(
           () =>
           {
               var lbl = new Ui.Component.TELRIRIXLabel("")
               {
                   VerticalOptions = LayoutOptions.CenterAndExpand
               };
               // The "Item." prefix makes the path resolve against the Item property of the row's
               // binding context, not against the context itself.
               lbl.SetBinding(Label.TextProperty, $"Item.{Objects.SchedulerCategory.Name.FieldName}");

               // This empty 25 by 25 label serves only as a color swatch; its background follows
               // the category's BackgroundColor field.
               var bgColor = new Ui.Component.TELRIRIXLabel(string.Empty)
               {
                   HorizontalOptions = LayoutOptions.Start,
                   WidthRequest = 25,
                   HeightRequest = 25
               };
               bgColor.SetBinding(VisualElement.BackgroundColorProperty, $"Item.{Objects.SchedulerCategory.BackgroundColor.FieldName}");


               var viewCell = new ViewCell();
               viewCell.View = new StackLayout()
               {
                   Orientation = StackOrientation.Horizontal,
                   HeightRequest = Common.Fontsheet.DefaultComponentHeight,
                   Spacing = 10,
                   Padding = 5,
                   Children = {
                                bgColor,
                                lbl
                            }
               };

               return viewCell;
           });

        public static DataTemplate GetTemplate()
        {
            return GetSchedulerCategoryTemplate;
        }
    }
}
