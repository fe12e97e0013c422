/*
 * Builds the cell for a stock place: a vertically centered label bound to the Name field under the
 * row's Item property, placed in DataLayoutProvider's horizontal layout.
 */
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
    /// <summary>
    /// Represents the data-template of a stock place.
    /// </summary>
    public static class StockPlaceTemplate
    {
        private static DataTemplate GetStockPlaceTemplate = new DataTemplate(
           () =>
           {
               var lblName = new Ui.Component.TELRIRIXLabel("");
               lblName.SetBinding(Label.TextProperty, $"Item.{Objects.StockPlace.Name.FieldName}");
               lblName.VerticalOptions = LayoutOptions.CenterAndExpand;

               var viewCell = new ViewCell();
               viewCell.View = DataLayoutProvider.CreateHorizontalLayout(lblName);

               return viewCell;
           });

        /// <summary>
        /// Returns the one shared template instance; its factory still builds separate controls for
        /// each row.
        /// </summary>
        public static DataTemplate GetTemplate(bool isMultiSelectable = false, bool isAdditional = false)
        {
            return GetStockPlaceTemplate;
        }
    }
}
