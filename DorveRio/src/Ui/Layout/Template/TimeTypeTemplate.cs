/*
 * Supplies one shared cell template showing a time type's name, vertically centred, in a
 * horizontal layout from DataLayoutProvider.
 */
using System.Linq;
using DorveRio.Objects;
using DorveRio.Ui.Component;
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
	public static class TimeTypeTemplate
	{
		/// <summary>
		/// Both flags are ignored, so every caller gets the same template.
		/// </summary>
		public static DataTemplate GetTemplate(bool isMultiSelectable = false, bool isAdditional = false)
        {
            return GetTimeTypeTemplate;
        }

        private static DataTemplate GetTimeTypeTemplate = new DataTemplate(() =>
        {
            var label = new TELRIRIXLabel("", false, false);
            // The Item. prefix means the binding context exposes the time type through an Item
            // property.
            label.SetBinding(Label.TextProperty, string.Concat("Item.", TimeType.Name.FieldName));
            label.VerticalOptions = LayoutOptions.CenterAndExpand;

            var cell = new ViewCell();
            cell.View = DataLayoutProvider.CreateHorizontalLayout(label);

            return cell;
        });
	}
}
