/*
 * Builds the cell for a scheduler resource: its name label sits above the full-name layout from
 * DataLayoutProvider, and both read fields from the row's Item property. The DataTemplate is
 * created once, and its factory builds new controls for each cell.
 */
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
    /// <summary>
    /// Represents the data-template of a scheduler resource.
    /// </summary>
    public static class SchedulerResourceTemplate
    {
        public static DataTemplate GetSchedulerResourceTemplate = new DataTemplate(
           () =>
           {
               var nameLabel = new Ui.Component.TELRIRIXLabel("");
               nameLabel.SetBinding(Label.TextProperty, $"Item.{Objects.SchedulerResource.Name.FieldName}");

               var viewCell = new ViewCell();
               // Spacing 0 with the default vertical orientation puts the full-name block directly
               // under the name.
               viewCell.View = new StackLayout()
               {
                   Spacing = 0,
                   Children = {
                                nameLabel,
                                DataLayoutProvider.GetFullNameLayout<Do.scheduler_resource>("Item.")
                            }
               };

               return viewCell;
           });

        public static DataTemplate GetTemplate()
        {
            return GetSchedulerResourceTemplate;
        }
    }
}
