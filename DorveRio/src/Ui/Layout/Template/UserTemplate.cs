/*
 * Provides two cell templates for user lists, a plain one and a multi-select one, exposed as
 * shared static fields instead of through a GetTemplate method. Both show the user name, a dash
 * separator and the address full name. The multi-select version puts DataLayoutProvider's
 * selection check image in front.
 */
using System.Linq;
using DorveRio.Common;
using DorveRio.Objects;
using DorveRio.Ui.Component;
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
	public static class UserTemplate
	{
		public static DataTemplate GetUserTemplate = new DataTemplate(() =>
        {
			var label = new TELRIRIXLabel(string.Empty, true, false);
			// The path starts with Item., so the cell's binding context wraps the user in an Item
			// property. The address path goes from the user's address reference to the full name.
			label.SetBinding(Label.TextProperty, string.Concat("Item." + User.Username.FieldName));
            label.VerticalOptions = LayoutOptions.Center;

            var addressLabel = new TELRIRIXLabel("", false, false);
            addressLabel.SetBinding(Label.TextProperty, string.Concat("Item." + Objects.Field.FieldPropertyInfo.FieldPath(User.AddressId, Address.FullName)));
            addressLabel.VerticalOptions = LayoutOptions.Center;

            var cell = new ViewCell();
            cell.View = DataLayoutProvider.CreateHorizontalLayout(label, new TELRIRIXLabel(" - ", false, false){ VerticalOptions = LayoutOptions.Center}, addressLabel);

            return cell;
        });

        public static DataTemplate GetMultiSelectUserTemplate = new DataTemplate(() =>
        {
			var label = new TELRIRIXLabel(string.Empty, true, false);
			label.SetBinding(Label.TextProperty, string.Concat("Item." + User.Username.FieldName));
            label.VerticalOptions = LayoutOptions.Center;

            var addressLabel = new TELRIRIXLabel("", false, false);
            addressLabel.SetBinding(Label.TextProperty, string.Concat("Item." + Objects.Field.FieldPropertyInfo.FieldPath(User.AddressId, Address.FullName)));
            addressLabel.VerticalOptions = LayoutOptions.Center;

            var cell = new ViewCell();
            // This is a horizontal row with the check image first and 10 units of spacing. Its
            // minimum height uses the shared default component height.
            var layout = new StackLayout
            { 
	            Orientation = StackOrientation.Horizontal,
	            Spacing = 10,
	            MinimumHeightRequest = Fontsheet.DefaultComponentHeight,
	            Children =
	            {
		            DataLayoutProvider.GetSelectCheckImage(),
		            DataLayoutProvider.CreateHorizontalLayout(label, new TELRIRIXLabel(" - ", false, false){ VerticalOptions = LayoutOptions.Center}, addressLabel)
	            }
            };
            
            cell.View = layout;

            return cell;
        });
	}
}
