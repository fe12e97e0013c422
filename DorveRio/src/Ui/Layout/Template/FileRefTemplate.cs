/*
 * Builds a list cell for a file reference row, with three labels in one grid row: the referenced
 * file's name, its last change time, and whether the file is on the device. The third label binds
 * the referenced file's filename through FileExistsValueConverter. That converter combines the
 * filename with the document folder, asks the platform service whether the file exists, and turns
 * the answer into a translated yes or no. Bindings are relative to the cell's binding context
 * itself, with no "Item." prefix.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Objects;
using DorveRio.Objects.Field;
using DorveRio.Ui.Component;
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
    public class FileRefTemplate
    {
        /// <summary>
        /// The static template is built once and shared, and its lambda runs again for each cell
        /// the list creates.
        /// </summary>
        public static DataTemplate GetFileRefTemplate = new DataTemplate(() =>
        {
            TELRIRIXLabel fileId = new TELRIRIXLabel("") {HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Center};
            // FieldPath builds a nested binding path from the file reference through its file to
            // that file's name.
            fileId.SetBinding(Label.TextProperty, FieldPropertyInfo.FieldPath(FileRef.FileId, File.Name));
            
            TELRIRIXLabel lastChange = new TELRIRIXLabel("") { VerticalOptions = LayoutOptions.Center };
            lastChange.SetBinding(Label.TextProperty, FileRef.LastChangeDatetime.FieldName);
            
            TELRIRIXLabel synced = new TELRIRIXLabel("") { HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Center };
            synced.SetBinding(Label.TextProperty, FieldPropertyInfo.FieldPath(FileRef.FileId, File.Filename), converter: FileExistsValueConverter.Instance);


            
            Grid grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star), });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star), });
            // The two star columns split the width left over after the fixed 50-unit status column
            // equally, so a 350-wide row gives each 150.
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width =  new GridLength(50)});
            // Every row is fixed at 60 units high, whatever the label contents.
            grid.RowDefinitions.Add(new RowDefinition(){Height = new GridLength(60)});
            grid.Children.Add(fileId,0,0);
            grid.Children.Add(lastChange,1,0);
            grid.Children.Add(synced,2,0);
            grid.ColumnSpacing = 0;
            
             
            
            return new ViewCell()
            {
                View = grid
            };
        });
    }
    
    
    public class FileExistsValueConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
         {
            // Null and non-string values skip the file check and are returned unchanged.
            if (value is string s)
            {
                string path = System.IO.Path.Combine(CommonSettings.TELRIRIXMobilDocPath, s);
                
                // The platform implementation is resolved on every conversion, so each binding
                // update checks the file system again.
                if (!DependencyService.Get<INativeFunctions>().FileExists(path))
                {
                    return TranslationManager.GetTranslation(TranslationType.NO);
                }
                return TranslationManager.GetTranslation(TranslationType.YES);
            }

            return value;
        }

        /// <summary>
        /// One shared instance is enough because the converter keeps no state.
        /// </summary>
        public static FileExistsValueConverter Instance { get; } = new FileExistsValueConverter();

        /// <summary>
        /// The input is returned as is, since the label only displays the converted text.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
