/*
 * Supplies the single list-cell template for Company rows, which is a horizontal line of three
 * vertically centred labels bound through the row's Item property.
 */
using DorveRio.Objects;
using DorveRio.Objects.Field;
using DorveRio.Ui.Component;
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
    public static class CompanyTemplate
    {
        /// <summary>
        /// Gibt Template zurück.
        /// </summary>
        /// <param name="isMultiSelectable">Wenn <see langword="true"/> wird abweichendes Layout für MultiSelect gesetzt.</param>
        public static DataTemplate GetTemplate(bool isMultiSelectable = false, bool isAdditional = false)
        {
            // Both flags are ignored, so every caller gets the same template.
            return GetCompanyTemplate;
        }

        private static DataTemplate GetCompanyTemplate = new DataTemplate(() =>
        {
            var label1 = new TELRIRIXLabel("") { VerticalOptions = LayoutOptions.CenterAndExpand };
            // Paths start with "Item.", so rows must expose the company as Item; the second and
            // third labels follow AddressId to the address's Name and Name2.
            label1.SetBinding(Label.TextProperty, "Item." +Company.Id.FieldName);


            var label2 = new TELRIRIXLabel("") { VerticalOptions = LayoutOptions.CenterAndExpand };
            label2.SetBinding(Label.TextProperty, "Item." + FieldPropertyInfo.FieldPath(Company.AddressId, Address.Name));

            var label3 = new TELRIRIXLabel("") { VerticalOptions = LayoutOptions.CenterAndExpand };
            label3.SetBinding(Label.TextProperty, "Item." + FieldPropertyInfo.FieldPath(Company.AddressId, Address.Name2));

            var cell = new ViewCell();
            cell.View = DataLayoutProvider.CreateHorizontalLayout(label1,label2,label3);
            return cell;
        });
    }
}
