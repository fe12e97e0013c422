/*
 * Builds the list cell for a scheduler appointment: a header strip with the subject, then a
 * three-column row. The row holds a colour bar, a status column with dates, times and a total, and
 * a details column with number, name, address, description, service info and resource. All
 * bindings are relative to the appointment object itself. Boolean fields on that object decide
 * whether the end date, the times and the service info are shown. Address parts are reached
 * through nested paths on the work address.
 */
namespace DorveRio.Ui.Layout.Template
{
    using DorveRio.Common;
    using DorveRio.Objects;
    using DorveRio.Objects.Field;
    using DorveRio.Ui.Component;
    using Xamarin.Forms;

    public static class SchedulerAppointmentTemplate
    {
        /// <summary>
        /// This one static template is shared by every list that uses it, and the lambda builds a
        /// new set of views per cell.
        /// </summary>
        public static DataTemplate GetSchedulerAppointmentTemplate = new DataTemplate(() =>
        {
            TELRIRIXLabel subject = new TELRIRIXLabel("") { HorizontalOptions = LayoutOptions.CenterAndExpand };
            // The label named subject shows the local start date; the appointment's subject is
            // shown by projectName in the header strip.
            subject.SetBinding(Label.TextProperty, SchedulerAppointment.LocalStartDate.FieldName);

            TELRIRIXLabel real = new TELRIRIXLabel(""){HorizontalOptions = LayoutOptions.CenterAndExpand};
            real.SetBinding(Label.TextProperty, SchedulerAppointment.LocalEndDate.FieldName);
            // The end date appears only while ShowEnddate is true, and the start and end times
            // share ShowDatetime, so they show or hide together.
            real.SetBinding(VisualElement.IsVisibleProperty, SchedulerAppointment.ShowEnddate.FieldName);

            TELRIRIXLabel startTime = new TELRIRIXLabel(string.Empty){HorizontalOptions = LayoutOptions.CenterAndExpand};
            startTime.SetBinding(Label.TextProperty, SchedulerAppointment.StartTime.FieldName);
            startTime.SetBinding(VisualElement.IsVisibleProperty, SchedulerAppointment.ShowDatetime.FieldName);

            TELRIRIXLabel endTime = new TELRIRIXLabel(string.Empty) { HorizontalOptions = LayoutOptions.CenterAndExpand };
            endTime.SetBinding(Label.TextProperty, SchedulerAppointment.EndTime.FieldName);
            endTime.SetBinding(VisualElement.IsVisibleProperty, SchedulerAppointment.ShowDatetime.FieldName);

            // EndAndExpand pushes the total toward the bottom of the status column when the row
            // has spare height.
            TELRIRIXLabel sumTime = new TELRIRIXLabel(string.Empty) { VerticalOptions = LayoutOptions.EndAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand };
            sumTime.SetBinding(Label.TextProperty, SchedulerAppointment.SumTime.FieldName);

            TELRIRIXLabel status = new TELRIRIXLabel(string.Empty, true) { HorizontalOptions = LayoutOptions.CenterAndExpand };
            status.SetBinding(Label.TextProperty, SchedulerAppointment.AppointmentStatus.FieldName);
            // The status text takes its colour from the appointment's status colour field.
            status.SetBinding(Label.TextColorProperty, SchedulerAppointment.AppointmentStatusColor.FieldName);

            // Spacer labels of 5 and 10 units split this column into groups: status, start, end,
            // then total.
            StackLayout statusLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Stylesheet.BackgroundColor,
                Spacing = 0,
                Children =
                {
                    status,
                    new TELRIRIXEmptyLabel(5),
                    subject,
                    startTime,
                    new TELRIRIXEmptyLabel(10),
                    real,
                    endTime,
                    new TELRIRIXEmptyLabel(10),
                    sumTime,
                }
            };

            TELRIRIXLabel projectName = new TELRIRIXLabel(string.Empty, true, true){ TextColor = Stylesheet.HeaderLineColor, HorizontalOptions = LayoutOptions.Center}; 
            projectName.SetBinding(Label.TextProperty, SchedulerAppointment.Subject.FieldName);

            TELRIRIXLabel projectNumber = new TELRIRIXLabel(string.Empty, true, true); 
            projectNumber.SetBinding(Label.TextProperty, SchedulerAppointment.RealNumber2.FieldName);
            
            TELRIRIXLabel projectDescription = new TELRIRIXLabel(string.Empty);
            projectDescription.FontAttributes = FontAttributes.Italic;
            projectDescription.SetBinding(Label.TextProperty, SchedulerAppointment.Description.FieldName);

            TELRIRIXLabel locationAddress = new TELRIRIXLabel(string.Empty, true);
            locationAddress.SetBinding(Label.TextProperty, SchedulerAppointment.Location.FieldName);
            
            Label invisible = new TELRIRIXLabel(string.Empty){IsVisible = false};
            invisible.SetBinding(Label.TextProperty, FieldPropertyInfo.FieldPath(Customer.AddressId, Address.Name));

            TELRIRIXLabel locationAddressName = new TELRIRIXLabel(string.Empty) { TextColor = Color.Green };
            locationAddressName.SetBinding(Label.TextProperty, SchedulerAppointment.ServiceObjectInfo.FieldName);
            // The service info line is shown only while ServiceObjectInfoVisible is true.
            locationAddressName.SetBinding(VisualElement.IsVisibleProperty, SchedulerAppointment.ServiceObjectInfoVisible.FieldName);
         
            TELRIRIXLabel locationStreet = new TELRIRIXLabel(string.Empty, true) { TextColor = Color.Green };
            // FieldPath walks from the appointment's work address reference to the address's
            // street; the next label does the same for the full city.
            locationStreet.SetBinding(Label.TextProperty, FieldPropertyInfo.FieldPath(SchedulerAppointment.WorkAddressId, Address.Street));

            TELRIRIXLabel locationCity = new TELRIRIXLabel(string.Empty, true) { TextColor = Color.Green };
            locationCity.SetBinding(Label.TextProperty, FieldPropertyInfo.FieldPath(SchedulerAppointment.WorkAddressId, Address.FullCity));

            var resourceName = new TELRIRIXLabel(string.Empty) {TextColor = Stylesheet.HeaderLineColor, VerticalOptions =LayoutOptions.EndAndExpand};
            resourceName.SetBinding(Label.TextProperty, SchedulerAppointment.ResourceName.FieldName);

            // The helper-built city block and the street and city column sit side by side with 15
            // units between them.
            StackLayout btn = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal, 
                Spacing = 15,
                Children =
                {
                    DataLayoutProvider.GetFullCityLayout<Do.scheduler_appointment>(""),
                    new StackLayout()
                    {
                        Spacing = 0,
                        Children =
                        {
                            locationStreet,
                            locationCity
                        }
                    }
                }
            };
            
            StackLayout dataStackLayout = new StackLayout
            {
                Padding = new Thickness(5, 0),
                Spacing = 0,
                Children =
                {
                    projectNumber,
                    DataLayoutProvider.GetFullNameLayout<Do.scheduler_appointment>(""),
                    btn,
                    new TELRIRIXEmptyLabel(10),
                    locationAddress,
                    projectDescription,
                    new TELRIRIXEmptyLabel(10),
                    locationAddressName,
                    new TELRIRIXEmptyLabel(10),
                    resourceName,
                }
            };

            StackLayout statusColorLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                WidthRequest = 25,
                Spacing = 0,
                Padding = 0,
                Children =
                {
                    new TELRIRIXLabel(string.Empty),
                }
            };
            
            // The narrow strip's colour is bound to the appointment's BackgroundColor field, so
            // each appointment gets its own colour bar.
            statusColorLayout.SetBinding(VisualElement.BackgroundColorProperty, SchedulerAppointment.BackgroundColor.FieldName);

            // The header strip carries only the subject, with padding on the top, left and bottom
            // but none on the right.
            StackLayout backgroundLayout = new StackLayout
            {
                BackgroundColor = Stylesheet.BackgroundColor,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 5, 0, 5),
                Spacing = 0,
                Children =
                {
                    projectName
                }
            };

            Grid grid = new Grid();
            // The colour strip column is 20 wide and the status column gets DefaultStatustWidth
            // minus 20, so together they span DefaultStatustWidth; a value of 120 would leave 100
            // for status. The details column takes the rest.
            grid.ColumnDefinitions.Add(new ColumnDefinition() {Width = new GridLength(20)});
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(Fontsheet.DefaultStatustWidth-20) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            grid.Children.Add(statusColorLayout, 0, 0);
            grid.Children.Add(statusLayout, 1, 0);
            grid.Children.Add(dataStackLayout, 2, 0);
            grid.ColumnSpacing = 0;

            // The header strip sits directly above the grid with no spacing between them.
            return new ViewCell
            {
                View = new StackLayout 
                { 
                    Spacing = 0, 
                    Children = 
                    {
                        backgroundLayout,
                        grid,
                    } 
                }
            };
        });
    }
}
