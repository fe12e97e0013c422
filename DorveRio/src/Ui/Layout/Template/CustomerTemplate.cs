/*
 * Defines the list-cell templates for Customer rows as static DataTemplate fields whose factories
 * build fresh controls for each cell. The plain template binds straight to the customer and shows
 * a coloured interested-status column beside the details. The selectable and multi-selectable
 * variants bind through an "Item." prefix, so they expect row objects that expose the customer as
 * Item. The multi-selectable one also puts the select-check image from DataLayoutProvider in
 * front. Name and city blocks come from DataLayoutProvider, which receives the same prefix the
 * labels use.
 */
using DorveRio.Common;
using DorveRio.Objects;
using DorveRio.Objects.Field;
using DorveRio.Ui.Component;
using Xamarin.Forms;


namespace DorveRio.Ui.Layout.Template
{
    public static class CustomerTemplate
    {
        #region Templates 
        /// <summary>
        /// Default row with unprefixed paths, so each list item must be the customer itself; the
        /// number comes from ShowNumber and is shown bold and italic.
        /// </summary>
        public static DataTemplate GetCustomerTemplate = new DataTemplate(() =>
        {
            var numberLabel = new TELRIRIXLabel(isBold: true, isItalic: true);
            var nameLabel = new TELRIRIXLabel { IsVisible = false };
            numberLabel.SetBinding(Label.TextProperty, Customer.ShowNumber.FieldName);
            nameLabel.SetBinding(Label.TextProperty, FieldPropertyInfo.FieldPath(Customer.AddressId, Address.Name));

            var interestedLabel = new TELRIRIXLabel(isBold: true) { HorizontalOptions = LayoutOptions.CenterAndExpand };
            // Both the text and the text colour of the status label come from the customer, so
            // InterestedFormatColor decides how the status looks.
            interestedLabel.SetBinding(Label.TextProperty, Customer.InterestedFormat.FieldName);
            interestedLabel.SetBinding(Label.TextColorProperty, Customer.InterestedFormatColor.FieldName);

            // Status column of fixed DefaultStatustWidth on the stylesheet background, placed to
            // the left of the details in the horizontal stack below.
            var statusLayout = new StackLayout
            {
                BackgroundColor = Stylesheet.BackgroundColor,
                Spacing = 0,
                WidthRequest = Fontsheet.DefaultStatustWidth,
                Children = { interestedLabel }
            };

            var detailLayout = new StackLayout
            {
                Spacing = 0,
                Children =
                                {
                                        numberLabel,
                                        DataLayoutProvider.GetFullNameLayout<Do.customer>(""),
                                        DataLayoutProvider.GetFullCityLayout<Do.customer>(""),
                                        nameLabel
                                }
            };

            var cell = new ViewCell();

            // Horizontal stack of status then details, 10 units apart, filling the cell width.
            var detailGrid = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 10,
                Children =
                              {
                                  statusLayout,
                                  detailLayout
                              }
            };




            cell.View = detailGrid;
            return cell;
        });

        /// <summary>
        /// Selectable variant: number, name and city stacked 5 units apart, with every path
        /// prefixed by "Item." and no status column or check image.
        /// </summary>
        public static DataTemplate GetSelectableCustomerTemplate = new DataTemplate(() =>
        {
            var numberLabel = new TELRIRIXLabel(isBold: true, isItalic: true);

            numberLabel.SetBinding(Label.TextProperty, "Item." + Customer.ShowNumber.FieldName);

            var cell = new ViewCell();

            var detailGrid = new StackLayout
            {
                Spacing = 5,
                Children = {
                                 numberLabel,
                                 DataLayoutProvider.GetFullNameLayout<Do.customer>("Item."),
                                 DataLayoutProvider.GetFullCityLayout<Do.customer>("Item.")
                              }
            };
            cell.View = detailGrid;
            return cell;
        });
        /// <summary>
        /// Multi-select variant: the same three rows as the selectable one but with no spacing,
        /// placed to the right of the select-check image in a horizontal stack.
        /// </summary>
        public static DataTemplate GetMultiSelectableCustomerTemplate = new DataTemplate(() =>
        {
            var numberLabel = new TELRIRIXLabel(isBold: true, isItalic: true);
            numberLabel.SetBinding(Label.TextProperty, "Item." + Customer.ShowNumber.FieldName);

            var detailGrid = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Children = {
                                 numberLabel,
                                 DataLayoutProvider.GetFullNameLayout<Do.customer>("Item."),
                                 DataLayoutProvider.GetFullCityLayout<Do.customer>("Item.")
                              }
            };


            var cell = new ViewCell();
            cell.View = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    DataLayoutProvider.GetSelectCheckImage(),
                    detailGrid
                }
            };
            return cell;
        });

        /// <summary>
        /// Binds Customer.Number rather than ShowNumber and uses unprefixed paths, so it expects
        /// the customer itself as the binding context.
        /// </summary>
        private static DataTemplate GetSingleSelectableCustomerTemplate = new DataTemplate(() =>
        {

            var numberLabel = new TELRIRIXLabel(isBold: true, isItalic: true);

            numberLabel.SetBinding(Label.TextProperty, Customer.Number.FieldName);
            var cell = new ViewCell();

            var detailGrid = new StackLayout
            {
                Spacing = 0,
                Children =
                                {
                                        numberLabel,
                                        DataLayoutProvider.GetFullNameLayout<Do.customer>(""),
                                        DataLayoutProvider.GetFullCityLayout<Do.customer>("")
                                }
            };

            cell.View = detailGrid;
            return cell;


        });


        #endregion
    }
}
