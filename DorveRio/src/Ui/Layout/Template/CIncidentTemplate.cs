/*
 * Builds the Xamarin.Forms list-cell templates for CIncident rows and hands them out through
 * GetTemplate. Each template is a DataTemplate in a static field. Its factory lambda runs for each
 * cell, so every cell gets fresh labels bound to its own item. The plain template binds straight
 * to incident fields and adds a coloured status column. The selectable and multi-selectable
 * templates bind through an "Item." prefix, so their rows must expose the incident as an Item
 * property. TemplateHelper supplies the shared address block and takes that prefix as a parameter,
 * so both binding styles can use it.
 */
using DorveRio.Common;
using DorveRio.Objects;
using DorveRio.Objects.Field;
using DorveRio.Ui.Component;
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
    public static class CIncidentTemplate
    {
        /// <summary>
        /// Gibt Template für CIncident zurück.
        /// </summary>
        /// <param name="isMultiSelectable">Wenn <see langword="true"/> wird abweichendes Layout für MultiSelect gesetzt.</param>
        public static DataTemplate GetTemplate(bool isMultiSelectable = false, bool isAdditional = false)
        {
            // isMultiSelectable is checked first, so with both flags set the multi-select template
            // wins; GetSelectableCIncidentTemplate is never returned from here.
            if (isMultiSelectable)
            {
                return GetMultiSelectableCIncidentTemplate;
            }
            if (isAdditional)
            {
                // With only isAdditional set, no template is returned, so callers must be ready to
                // receive null.
                return null;
            }
            return GetCIncidentTemplate;
        }

        /// <summary>
        /// Default row: a fixed-width status column beside a detail column, with every binding path
        /// resolving directly against the CIncident item because no prefix is used.
        /// </summary>
        public static DataTemplate GetCIncidentTemplate = new DataTemplate(() =>
        {
            #region Components

            var numberSubjectLabel = new TELRIRIXLabel();
            numberSubjectLabel.SetBinding(Label.TextProperty, CIncident.SubjectInfo.FieldName);

            var realNumberLabel = new TELRIRIXLabel(isBold: true, isItalic: true);
            realNumberLabel.SetBinding(Label.TextProperty, CIncident.RealNumber.FieldName);
            
            var ClosedStateLabel = new TELRIRIXLabel(isBold: true) { HorizontalOptions = LayoutOptions.CenterAndExpand };
            // Text and colour of the closed state are both bound, so the colour follows whatever
            // ClosedStateColor reports for the item rather than being fixed here.
            ClosedStateLabel.SetBinding(Label.TextProperty, CIncident.ClosedState.FieldName);
            ClosedStateLabel.SetBinding(Label.TextColorProperty, CIncident.ClosedStateColor.FieldName);

            // The service-object line is bound twice: once for its text, and once through
            // ServiceObjectInfoVisible for its IsVisible property.
            var objectInof = new TELRIRIXLabel() { TextColor = Color.Green };
            objectInof.SetBinding(Label.TextProperty, CIncident.ServiceObjectInfo.FieldName);
            objectInof.SetBinding(VisualElement.IsVisibleProperty, CIncident.ServiceObjectInfoVisible.FieldName);


            var addressNameLabel = new TELRIRIXLabel(isBold: true) { TextColor = Color.Green };
            addressNameLabel.SetBinding(Label.TextProperty, FieldPropertyInfo.FieldPath(CIncident.WorkAddressId, Address.Street));

            var addressCityLabel = new TELRIRIXLabel(isBold: true) { TextColor = Color.Green };
            addressCityLabel.SetBinding(Label.TextProperty, FieldPropertyInfo.FieldPath(CIncident.WorkAddressId, Address.FullCity));

            #endregion

            #region Layout

            // WidthRequest equals the width of grid column 0 below, so the status block on the
            // stylesheet background fills exactly the fixed status column.
            var statusLayout = new StackLayout
            {
                BackgroundColor = Stylesheet.BackgroundColor,
                Spacing = 0,
                WidthRequest = Fontsheet.DefaultStatustWidth,
                Children =
                {
                    ClosedStateLabel,
                    new TELRIRIXEmptyLabel(10)
                }
            };


            var infoLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 15,
                Children =
                {
                    DataLayoutProvider.GetFullCityLayout<Do.c_incident>(""),
                    new StackLayout
                    {
                        Spacing = 0,
                        Children =
                                        {
                                           addressNameLabel,
                                           addressCityLabel
                                         }
                    },
                }
            };

            // From top to bottom the rows are real number, full name, the address block from
            // TemplateHelper, subject, then the service-object line; passing "" keeps the name and
            // address bindings unprefixed to match the rest of this template.
            var detailLayout = new StackLayout
            {
                Spacing = 0,
                Children = {
                                 realNumberLabel,
                                 DataLayoutProvider.GetFullNameLayout<Do.c_incident>(""),
                                 TemplateHelper.GetCIncidentAddressLayout(),
                                 numberSubjectLabel,
                                 objectInof
                            }
            };

            // Column 0 is fixed at DefaultStatustWidth and column 1 is a star column taking all
            // remaining width; both children sit in row 0.
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition {Width = new GridLength(Fontsheet.DefaultStatustWidth) },  //Status and Info
                    new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star) }           //Details
                },
                Children =
                {
                    { statusLayout,0,0 },
                    { detailLayout,1,0 }
                }
            };

            #endregion

            return new ViewCell { View = grid };
        });

        /// <summary>
        /// Used for selectable lists: rows are wrappers, so every binding path starts with "Item.",
        /// and there is no status column and no service-object line.
        /// </summary>
        public static DataTemplate GetSelectableCIncidentTemplate = new DataTemplate(() =>
        {
            #region Components

            var numberSubjectLabel = new TELRIRIXLabel();
            numberSubjectLabel.SetBinding(Label.TextProperty, "Item." + CIncident.SubjectInfo.FieldName);

            var realNumberLabel = new TELRIRIXLabel(isBold: true, isItalic: true);
            realNumberLabel.SetBinding(Label.TextProperty, "Item." + CIncident.RealNumber.FieldName);

            #endregion


            #region Layout
               
            var detailLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                Children = {
                                 realNumberLabel,
                                 DataLayoutProvider.GetFullNameLayout<Do.c_incident>("Item."),
                                 TemplateHelper.GetCIncidentAddressLayout(itemText: "Item."),
                                 numberSubjectLabel,
                            }
            };

            var cell = new ViewCell();
            cell.View = detailLayout;
            return cell;
            #endregion
        });
        /// <summary>
        /// Private, so it is reached only through GetTemplate(true); its content matches the
        /// selectable template, with the same "Item." bindings and no select-check image.
        /// </summary>
        private static DataTemplate GetMultiSelectableCIncidentTemplate = new DataTemplate(() =>
        {
            #region Components

            var numberSubjectLabel = new TELRIRIXLabel();
            numberSubjectLabel.SetBinding(Label.TextProperty, "Item." + CIncident.SubjectInfo.FieldName);

            var realNumberLabel = new TELRIRIXLabel(isBold: true, isItalic: true);
            realNumberLabel.SetBinding(Label.TextProperty, "Item." + CIncident.RealNumber.FieldName);

            #endregion


            #region Layout
            var detailLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                Children = {
                                 realNumberLabel,
                                 DataLayoutProvider.GetFullNameLayout<Do.c_incident>("Item."),
                                 TemplateHelper.GetCIncidentAddressLayout(itemText: "Item."),
                                    numberSubjectLabel,
                            }
            };

            var cell = new ViewCell();
            cell.View = detailLayout;
            return cell;
            #endregion
        });
    }

    /// <summary>
    /// Holds the address block shared by the incident templates.
    /// </summary>
    public static class TemplateHelper
    {
        /// <summary>
        /// itemText is prepended to every binding path, so "" binds against the incident itself and
        /// "Item." against a wrapper's Item property; for example the street path becomes "Item."
        /// followed by the path FieldPath builds from WorkAddressId and Street. New controls are
        /// created on every call, so each cell gets its own copy.
        /// </summary>
        public static StackLayout GetCIncidentAddressLayout(string itemText = "")
        {
            var addressNameLabel = new TELRIRIXLabel(isBold: true) { TextColor = Color.Green };
            addressNameLabel.SetBinding(Label.TextProperty, itemText + FieldPropertyInfo.FieldPath(CIncident.WorkAddressId, Address.Street));

            var addressCityLabel = new TELRIRIXLabel(isBold: true) { TextColor = Color.Green };
            addressCityLabel.SetBinding(Label.TextProperty, itemText + FieldPropertyInfo.FieldPath(CIncident.WorkAddressId, Address.FullCity));


            // Horizontal row: the city layout from DataLayoutProvider on the left, then a two-line
            // stack of street and full city, 15 units apart.
            var infoLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 15,
                Children =
                {
                    DataLayoutProvider.GetFullCityLayout<Do.c_incident>(itemText),
                    new StackLayout
                    {
                        Spacing = 0,
                        Children =
                        {
                           addressNameLabel,
                           addressCityLabel
                        }
                    },
                }
            };

            return infoLayout;
        }

    }
}
