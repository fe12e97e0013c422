/*
 * Supplies the list cell template for time-flow position rows. GetTemplate hands back one shared
 * DataTemplate unless multi-select or the additional mode is requested, in which case it returns
 * null. Each cell built by the factory has two columns. A fixed-width summary column shows the
 * closed state and summed time. To its right, a header column holds the incident number, start and
 * end times, time type and employee name.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Objects;
using DorveRio.Objects.Field;
using DorveRio.Ui.Component;
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
    public static class TimeFlowPosTemplate
    {
        public static DataTemplate GetTemplate(bool isMultiSelectable = false, bool isAdditional = false)
        {
            if(isMultiSelectable)
                return null;
            
            if(isAdditional)
                return null;
            
            return GetTimeFlowPosTemplate;
        }
        
        /// <summary>
        /// The template is initialised once and shared. Its factory lambda runs for every cell,
        /// building new labels each time.
        /// </summary>
        static DataTemplate GetTimeFlowPosTemplate = new DataTemplate(() =>
        {
            
            var cIncidentIdLabel = new TELRIRIXLabel("", false, false);
            
            // This follows the position's incident reference to the incident number; the binding
            // context is the position record itself.
            cIncidentIdLabel.SetBinding(Label.TextProperty, FieldPropertyInfo.FieldPath(TimeFlowPos.CIncidentId, CIncident.Number));
            
            var startTimeLabel = new TELRIRIXLabel("", false, false);
            
            // Start and end bind straight to the position's own formatted fields rather than to a
            // related record. They are bold to stand out between their captions.
            startTimeLabel.SetBinding(Label.TextProperty, TimeFlowPos.FullStartFormat.FieldName);
            startTimeLabel.FontAttributes = FontAttributes.Bold;
            
            var endTimeLabel = new TELRIRIXLabel("", false, false);
            
            endTimeLabel.SetBinding(Label.TextProperty, TimeFlowPos.FullEndFormat.FieldName);
            endTimeLabel.FontAttributes = FontAttributes.Bold;
            
            var employeeLabel = new TELRIRIXLabel("", false, false);
            
            // The path takes two hops: from the position to its employee, then to the employee's
            // address, ending at the full name.
            employeeLabel.SetBinding(Label.TextProperty, FieldPropertyInfo.FieldPath(TimeFlowPos.EmployeeId, Employee.AddressId, Address.FullName));
            
            var timeTypeLabel = new TELRIRIXLabel("", false, false);
            
            timeTypeLabel.SetBinding(Label.TextProperty, FieldPropertyInfo.FieldPath(TimeFlowPos.TimeTypeId, TimeType.Name));
            
            var labelState = new TELRIRIXLabel(string.Empty, true, false);
            // The closed text is read from the parent time flow, not from the position, so every
            // position of one flow shows the same state.
            labelState.SetBinding(Label.TextProperty, FieldPropertyInfo.FieldPath(TimeFlowPos.TimeFlowId, Objects.TimeFlow.ClosedText));
            
            labelState.TextColor = Stylesheet.HeaderLineColor;
            labelState.HorizontalOptions = LayoutOptions.CenterAndExpand;
            
            var summeTime = new TELRIRIXLabel(string.Empty, false, false);
            summeTime.SetBinding(Label.TextProperty, TimeFlowPos.SumTime.FieldName);
            summeTime.HorizontalOptions = LayoutOptions.CenterAndExpand;
            
            // The fixed 115 width keeps the summary column the same size in every row, and its
            // background sets it apart from the header.
            var summeLayout = new StackLayout
            {
                BackgroundColor = Stylesheet.BackgroundColor,
                WidthRequest = 115,
                Spacing = 0,
                Children =
                {
                    labelState,
                    summeTime
                }
            };
            
            // Each time line reads caption, value, then the translated Clock word, for example
            // Start, the formatted start time, Clock.
            var headerLayout = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    cIncidentIdLabel,
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children =
                        {
                            new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Start)),
                            startTimeLabel,
                            new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Clock))
                        }
                    },
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children =
                        {
                            new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.End)),
                            endTimeLabel,
                            new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Clock))
                        }
                    },
                    timeTypeLabel,
                    employeeLabel
                }
            };
            
            
            var cell = new ViewCell();
            // This is a horizontal row with 10 units between the summary column and the header
            // column.
            var layout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 10,
                Children =
                {
                    summeLayout,
                    headerLayout
                }
            };
            cell.View = layout;

            return cell;
        });
    }
}
