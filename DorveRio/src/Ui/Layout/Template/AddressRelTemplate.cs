/*
 * Builds the list cell for an address relation: a relation-type label sits above the full-name and
 * city rows, and all of them bind under the cell context's Item property. GetTemplate hands out
 * one shared DataTemplate, and Xamarin.Forms runs its factory once for each cell, so every cell
 * gets its own new views.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Objects;
using DorveRio.Ui.Component;
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
    public static class AddressRelTemplate
    {
        public static DataTemplate GetTemplate(bool isMultiSelectable = false, bool isAdditional = false)
        {
            return GetAddressRelTemplate;
        }

        private static DataTemplate GetAddressRelTemplate = new DataTemplate(() =>
        {
            var addressRelTypeLabel = new TELRIRIXLabel("", false, false);
            // The "Item." prefix means the binding context must expose the relation as an Item
            // property; if it doesn't, the binding finds nothing and the label stays empty.
            addressRelTypeLabel.SetBinding(Label.TextProperty, "Item." + AddressRel.RelTypeHelperName.FieldName);

            var viewCell = new ViewCell();
            #region viewCell


            var customView = new StackLayout
            {
                Spacing = 0,
                Children = {
                      addressRelTypeLabel,
                      DataLayoutProvider.GetFullNameLayout<address_rel>("Item."),
                      DataLayoutProvider.GetFullCityLayout<address_rel>("Item.")
                },
            };


            viewCell.View = customView;
            return viewCell;
            #endregion
        });
    }
}
