/*
 * Builds the two-column cell for a scheduler task. The narrow left column holds the status text
 * and the start date, and the wide right column holds the subject, the linkup and the task
 * address. Unlike most templates here, its bindings have no "Item." prefix, so they resolve
 * directly against each row's object. One DataTemplate is shared, and its factory runs per cell
 * and builds fresh controls each time.
 */
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
    /// <summary>
    /// Represents the data-template of a scheduler task.
    /// </summary>
    public static class SchedulerTaskTemplate
    {
        public static DataTemplate GetSchedulerTaskTemplate = new DataTemplate(
           () =>
           {
               var lblPrimaryInfoSubject = new Ui.Component.TELRIRIXLabel(string.Empty, true)
               {
                   TextColor = Common.Stylesheet.HeaderLineColor,
               };
               lblPrimaryInfoSubject.SetBinding(Label.TextProperty, Objects.SchedulerTask.Subject.FieldName);

               var lblRightColumnUp = new Ui.Component.TELRIRIXLabel("")
               {
                   VerticalOptions = LayoutOptions.CenterAndExpand,
                   HorizontalOptions = LayoutOptions.CenterAndExpand,
               };
               lblRightColumnUp.SetBinding(Label.TextProperty, Objects.SchedulerTask.StartDateString.FieldName);

               var lblSecondaryInfoLinkup = new Ui.Component.TELRIRIXLabel("");
               lblSecondaryInfoLinkup.SetBinding(Label.TextProperty, Objects.SchedulerTask.Linkup.FieldName);

               var lblTaskAddress = new Ui.Component.TELRIRIXLabel("");
               lblTaskAddress.SetBinding(Label.TextProperty, Objects.SchedulerTask.TaskAddress.FieldName);

               var lblSecondaryInfoCustomer = new Ui.Component.TELRIRIXLabel("");
               lblSecondaryInfoCustomer.SetBinding(Label.TextProperty, Objects.SchedulerTask.CustomerNumberName.FieldName);

               var taskStatus = new Ui.Component.TELRIRIXLabel(string.Empty, true)
               {
                   VerticalOptions = LayoutOptions.CenterAndExpand,
                   HorizontalOptions = LayoutOptions.CenterAndExpand
               };
               // Both the status text and its color come from the row, so the color is picked per
               // task by its TaskStatusColor field rather than fixed here.
               taskStatus.SetBinding(Label.TextProperty, $"{Objects.SchedulerTask.TaskStatus.FieldName}");
               taskStatus.SetBinding(Label.TextColorProperty, $"{Objects.SchedulerTask.TaskStatusColor.FieldName}");
               taskStatus.HorizontalOptions = LayoutOptions.CenterAndExpand;

               // The left column has the fixed width DefaultStatustWidth so the status column
               // lines up across rows; the empty label sits above status and date as a spacer.
               var colors = new StackLayout()
               {
                   BackgroundColor = Common.Stylesheet.BackgroundColor,
                   Padding = 0,
                   Spacing = 0,
                   WidthRequest = Common.Fontsheet.DefaultStatustWidth,
                   Children = {
                       new Ui.Component.TELRIRIXLabel(""),
                       taskStatus,
                       lblRightColumnUp
                   }
               };

               // The right column fills the remaining width; the subject box is its first child,
               // followed by linkup and address with 10 units between them.
               var colors2 = new StackLayout()
               {
                   HorizontalOptions = LayoutOptions.FillAndExpand,
                   Spacing = 10,
                   Children = {
                        new StackLayout()
                        {
                            // The subject box gets its own background, plus padding on the left,
                            // top and bottom but none on the right, following Thickness(left, top,
                            // right, bottom).
                            BackgroundColor = Common.Stylesheet.BackgroundColor,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            Padding = new Thickness(5, 5, 0 ,5),
                            Spacing = 0,
                            Children = {
                                lblPrimaryInfoSubject,
                            }
                        },
                        lblSecondaryInfoLinkup,
                        lblTaskAddress,
                   }
               };

               var viewCell = new ViewCell();
               // A horizontal row with no spacing, so the two columns touch.
               viewCell.View = new StackLayout()
               {
                   HorizontalOptions = LayoutOptions.FillAndExpand,
                   Orientation = StackOrientation.Horizontal,
                   Spacing = 0,
                   Children = {
                               colors,
                               colors2
                            }
               };

               return viewCell;
           });

        public static DataTemplate GetTemplate()
        {
            return GetSchedulerTaskTemplate;
        }
    }
}
