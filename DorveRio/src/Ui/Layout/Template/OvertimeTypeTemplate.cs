/*
 * Supplies a single shared cell template that shows an overtime type's name, bound through
 * "Item.", so the list items must expose the object as Item. GetTemplate is the only way to reach
 * the private template.
 */
using Xamarin.Forms;
using DorveRio.Ui.Component;
using DorveRio.Common;
using DorveRio.Objects;

namespace DorveRio.Ui.Layout.Template
{
    public static class OvertimeTypeTemplate
    {
        public static DataTemplate GetTemplate()
        {
            return GetOvertimeTypeTemplate;
        }
        
        private static DataTemplate GetOvertimeTypeTemplate = new DataTemplate(() =>
        {
            TELRIRIXLabel nameLabel = new TELRIRIXLabel("");
            nameLabel.SetBinding(Label.TextProperty, "Item." + OvertimeType.Name.FieldName); 
            nameLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            

            ViewCell viewCell = new ViewCell();
            viewCell.View = DataLayoutProvider.CreateHorizontalLayout(nameLabel);
            return viewCell;
        });
    }
}
