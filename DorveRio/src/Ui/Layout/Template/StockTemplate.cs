/*
 * Builds the cell for a stock: a vertically centered label bound to the stock's Name field under
 * the row's Item property, inside DataLayoutProvider's horizontal layout.
 */
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
    /// <summary>
    /// Represents the data-template of a stock.
    /// </summary>
    public static class StockTemplate
    {
        private static DataTemplate GetStockTemplate = new DataTemplate(
           () =>
           {
               var lblName = new Ui.Component.TELRIRIXLabel("");
               lblName.SetBinding(Label.TextProperty, $"Item.{Objects.Stock.Name.FieldName}");
               lblName.VerticalOptions = LayoutOptions.CenterAndExpand;

               var viewCell = new ViewCell();
               viewCell.View = DataLayoutProvider.CreateHorizontalLayout(lblName);
               return viewCell;
           });

        /// <summary>
        /// Returns the one static template; each row still gets its own controls from the factory.
        /// </summary>
        public static DataTemplate GetTemplate(bool isMultiSelectable = false, bool isAdditional = false)
        {
            return GetStockTemplate;
        }
    }
}
