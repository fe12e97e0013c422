/*
 * Builds the cell for a supplier: the supplier number followed by the full-name layout from
 * DataLayoutProvider. Both are vertically centered in one horizontal row and bound below the row's
 * Item property.
 */
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
    /// <summary>
    /// Represents the data-template of a supplier.
    /// </summary>
    public static class SupplierTemplate
    {
        private static DataTemplate GetSupplierTemplate = new DataTemplate(
           () =>
           {
               var number = new Ui.Component.TELRIRIXLabel("");
               number.SetBinding(Label.TextProperty, $"Item.{Objects.Supplier.Number.FieldName}");
               number.VerticalOptions = LayoutOptions.CenterAndExpand;

               var lblFullname = DataLayoutProvider.GetFullNameLayout<Do.supplier>("Item.");
               lblFullname.VerticalOptions = LayoutOptions.CenterAndExpand;

               var viewCell = new ViewCell();
               viewCell.View = DataLayoutProvider.CreateHorizontalLayout(number, lblFullname);
               return viewCell;
           });

        public static DataTemplate GetTemplate(bool isMultiSelectable = false)
        {
            // With isMultiSelectable true the caller receives null instead of a template and has
            // to cope with that; the default false yields the shared supplier cell.
            if (isMultiSelectable)
                return null;

            return GetSupplierTemplate;
        }
    }
}
