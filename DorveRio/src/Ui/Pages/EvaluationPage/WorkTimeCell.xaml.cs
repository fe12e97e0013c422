/*
 * Supplies two Xamarin.Forms templates for a grouped list: a header row of four bound labels
 * placed side by side, and an item row of two labels stacked vertically. Each template's delegate
 * runs for every cell the list creates, so no labels are shared between rows.
 */
using DorveRio.Do;
using DorveRio.Repositories;

namespace DorveRio.Ui.Pages.EvaluationPage
{
    using Xamarin.Forms;

    using Component;
    using Layout;

    public static class ModelTemplate
    {
        public static DataTemplate GetGroupHeaderTemplate = new DataTemplate(() =>
        {
            var labelHeadLine = new TELRIRIXLabel("") { HorizontalOptions = LayoutOptions.Center };
            labelHeadLine.SetBinding(Label.TextProperty, "HeadingText");
            var status = new TELRIRIXLabel("");
            status.SetBinding(Label.TextProperty, "SumText");
            var price = new TELRIRIXLabel("");
            price.SetBinding(Label.TextProperty, "WorkDate");
            var lazColor = new TELRIRIXLabel("");
            lazColor.SetBinding(Label.TextProperty, "WorkTimeDiff");

            // Header cells show HeadingText, WorkDate, SumText and WorkTimeDiff left to right;
            // this array's order, not the declaration order above, decides the layout.
            var value = new ViewCell { View = DataLayoutProvider.CreateHorizontalLayout(new[] { labelHeadLine, price, status, lazColor }) };
            return value;
            
        });
        public static DataTemplate GetModelTemplate = new DataTemplate(() =>
        {
            var lblWorkTime = new TELRIRIXLabel("");
            lblWorkTime.SetBinding(Label.TextProperty, "WorkTimeText");
            var lblWorkTimeType = new TELRIRIXLabel("");
            lblWorkTimeType.SetBinding(Label.TextProperty,"WorkTimeTypeName");

            var value = new ViewCell{View= new StackLayout{Spacing=10,Children={lblWorkTime,lblWorkTimeType}}};
            return value;
        });
    }
}
