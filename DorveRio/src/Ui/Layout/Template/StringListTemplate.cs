/*
 * Builds the cell for a plain string list entry: one vertically centered label whose text binds to
 * a LabelText property read directly from the row object, not through Item. The label is wrapped
 * in DataLayoutProvider's horizontal layout, and the shared template builds new controls for every
 * row.
 */
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
    /// <summary>
    /// Represents the data-template of a string list entry.
    /// </summary>
    public static class StringListTemplate
    {
        private static DataTemplate GetStringListTemplate = new DataTemplate(
           () =>
           {
               var lblDescription = new Ui.Component.TELRIRIXLabel("")
               {
                   VerticalOptions = LayoutOptions.Center
               };

               lblDescription.SetBinding(Label.TextProperty, "LabelText");

               var viewCell = new ViewCell();
               viewCell.View = DataLayoutProvider.CreateHorizontalLayout(lblDescription);
               return viewCell;
           });

        public static DataTemplate GetTemplate()
        {
            return GetStringListTemplate;
        }
    }
}
