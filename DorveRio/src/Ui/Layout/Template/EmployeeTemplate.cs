/*
 * Provides the two list-cell templates for Employee rows, and GetTemplate picks between them by
 * the multi-select flag. Both bind through an "Item." prefix, so rows must expose the employee as
 * Item. Both place the bold number and the full-name block side by side, vertically centred.
 */
using DorveRio.Common;
using DorveRio.Objects;
using DorveRio.Ui.Component;
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
    public static class EmployeeTemplate
    {
        /// <summary>
        /// Gibt Template für Employees zurück.
        /// </summary>
        public static DataTemplate GetTemplate(bool isMultiSelectable = false)
        {
            if (isMultiSelectable)
            {
                return GetMultiSelectableEmployeeTemplate;
            }
            return GetEmployeeTemplate;
        }

        public static DataTemplate GetEmployeeTemplate = new DataTemplate(() =>
        {
            var numberLabel = new TELRIRIXLabel(isBold: true, isItalic: false);
            numberLabel.SetBinding(Label.TextProperty, "Item." + Employee.Number.FieldName);
            numberLabel.VerticalOptions = LayoutOptions.CenterAndExpand;

            // VerticalOptions is set on the returned layout so that the name block centres against
            // the number label in the horizontal row.
            var nameLabel = DataLayoutProvider.GetFullNameLayout<Do.employee>("Item.");
            nameLabel.VerticalOptions = LayoutOptions.CenterAndExpand;

            var cell = new ViewCell();
            cell.View = DataLayoutProvider.CreateHorizontalLayout(numberLabel, nameLabel);
            return cell;
        });
        public static DataTemplate GetMultiSelectableEmployeeTemplate = new DataTemplate(() =>
        {
            var numberLabel = new TELRIRIXLabel(isBold: true, isItalic: false);
            numberLabel.SetBinding(Label.TextProperty, "Item." + Employee.Number.FieldName);
            numberLabel.VerticalOptions = LayoutOptions.CenterAndExpand;


            var nameLabel = DataLayoutProvider.GetFullNameLayout<Do.employee>("Item.");
            nameLabel.VerticalOptions = LayoutOptions.CenterAndExpand;

            var cell = new ViewCell();
            // The multi-select cell puts the select-check image before the same number-and-name
            // row and fixes the row height to DefaultComponentHeight.
            cell.View = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HeightRequest= Fontsheet.DefaultComponentHeight,
                Children =
                {
                    DataLayoutProvider.GetSelectCheckImage(),
                    DataLayoutProvider.CreateHorizontalLayout(numberLabel,nameLabel)
                }
            };
            return cell;
        });
    }
}
