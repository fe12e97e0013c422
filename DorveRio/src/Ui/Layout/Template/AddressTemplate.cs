/*
 * Builds the list cell for an address as two stacked rows, full name and then city, both bound
 * through the context's Item property. GetTemplate returns the single static DataTemplate, and
 * Xamarin.Forms calls its factory for each cell it creates.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Objects;
using DorveRio.Ui.Component;
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
    public static class AddressTemplate
    {
        public static DataTemplate GetTemplate(bool isMultiSelectable = false, bool isAdditional = false)
        {
            return GetAddressTemplate;
        }

        private static DataTemplate GetAddressTemplate = new DataTemplate(() =>
        {
            var viewCell = new ViewCell();
            #region viewCell

            // A spacing of 0 keeps the name and city rows flush against each other.
            var customView = new StackLayout
            {
                Spacing = 0,
                Children = {
                    DataLayoutProvider.GetFullNameLayout<address>("Item."),
                    DataLayoutProvider.GetFullCityLayout<address>("Item.")
                },
            };


            viewCell.View = customView;
            return viewCell;
            #endregion
        });
    }
}
