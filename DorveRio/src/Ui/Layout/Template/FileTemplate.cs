/*
 * Supplies one shared cell template that shows a file's name in a horizontal layout. The binding
 * goes through the "Item." prefix, so the list items must expose the file through an Item
 * property.
 */
using Xamarin.Forms;
using DorveRio.Ui.Component;
using DorveRio.Common;
using DorveRio.Objects;

namespace DorveRio.Ui.Layout.Template
{
    public static class FileTemplate
    {
        public static DataTemplate GetTemplate()
        {
            return GetFileTemplate;
        }
        
        /// <summary>
        /// GetTemplate returns this same instance on every call, and the lambda builds a fresh cell
        /// each time the list needs one.
        /// </summary>
        public static DataTemplate GetFileTemplate = new DataTemplate(() =>
        {
            TELRIRIXLabel name = new TELRIRIXLabel("");
            name.SetBinding(Label.TextProperty, "Item." + File.Name.FieldName); 
            name.VerticalOptions = LayoutOptions.CenterAndExpand;
            
            

            ViewCell viewCell = new ViewCell();
            viewCell.View = DataLayoutProvider.CreateHorizontalLayout(name);
            return viewCell;
        });
    }
}
