/*
 * Builds the list cell used for GPS records: one grid row with four text labels and a fixed GPS
 * icon in a fifth column. Each label's text is bound by property path to the item the list assigns
 * to the cell. The column widths (180, 110, 110, star, image width + 2) are the same as the header
 * grid built on the GPS page, so headers and cells line up. The static template creates a new cell
 * each time the list asks for one.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Ui.Component;
using Xamarin.Forms;

namespace DorveRio.Ui.Pages.EvaluationPage
{
    public class GPSRecordView : ViewCell
    {
        public GPSRecordView()
        {
            var gridView = new Grid { Padding = 5d };
            gridView.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(180) });
            gridView.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(110) });
            gridView.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(110) });
            gridView.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            // The last column is the image width plus 2, which is exactly the image's own
            // WidthRequest, so the icon fills its column.
            gridView.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(DorveRio.Common.Fontsheet.DefaultImgWidth + 2) });

            TELRIRIXLabel label = new TELRIRIXLabel("");
            // Labels start empty. Their text comes from the named property of the cell's
            // BindingContext, which the ListView sets to the row's item.
            label.SetBinding(Label.TextProperty, "event_type_string");

            TELRIRIXLabel label2 = new TELRIRIXLabel("");
            label2.SetBinding(Label.TextProperty, "latitude");

            TELRIRIXLabel label3 = new TELRIRIXLabel("");
            label3.SetBinding(Label.TextProperty, "longitude");

            TELRIRIXLabel label4 = new TELRIRIXLabel("");
            label4.SetBinding(Label.TextProperty, "time_stamp_string");

            var img = new Image { Source = ImageSource.FromFile("control_gps_color.png"), HeightRequest = DorveRio.Common.Fontsheet.DefaultImgHeight, WidthRequest = DorveRio.Common.Fontsheet.DefaultImgWidth + 2, HorizontalOptions = LayoutOptions.EndAndExpand };

            // Children.Add(view, column, row) puts each view in row 0 at the given column index,
            // matching the five column definitions above.
            gridView.Children.Add(label, 0, 0);
            gridView.Children.Add(label2, 1, 0);
            gridView.Children.Add(label3, 2, 0);
            gridView.Children.Add(label4, 3, 0);
            gridView.Children.Add(img, 4, 0);

            this.View = gridView;
        }
    }

    public static class GGPSRecordTemplate
    {

        /// <summary>
        /// The field is initialised once. The lambda runs for every cell the ListView creates, and
        /// with RecycleElement caching those cells are reused by rebinding them.
        /// </summary>
        public static DataTemplate GetGPSRecordTemplate = new DataTemplate(() =>
        {
            return new GPSRecordView();
        });
    }
}
