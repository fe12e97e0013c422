/*
 * Builds the cell for a scheduler resource user. It shows only the full-name layout that
 * DataLayoutProvider creates for the type, bound below the row's Item property and centered
 * vertically inside the horizontal row layout.
 */
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
    /// <summary>
    /// Represents the data-template of a scheduler resource user.
    /// </summary>
    public static class SchedulerResourceUserTemplate
    {
        private static DataTemplate GetSchedulerResourceUserTemplate = new DataTemplate(
           () =>
           {
               var lblFullname = DataLayoutProvider.GetFullNameLayout<Do.scheduler_resource_user>("Item.");
               // CenterAndExpand keeps the name centered when the row is taller than its content.
               lblFullname.VerticalOptions = LayoutOptions.CenterAndExpand;

               var viewCell = new ViewCell();
               viewCell.View = DataLayoutProvider.CreateHorizontalLayout(lblFullname);

               return viewCell;
           });

        public static DataTemplate GetTemplate()
        {
            return GetSchedulerResourceUserTemplate;
        }
    }
}
