/*
 * Builds Xamarin.Forms views for data screens, mostly labels that are stacked, framed or set side
 * by side, plus separators, icons and colour swatches. The two address methods pick a binding path
 * by the Realm type parameter, so the returned labels show street, city or name through whatever
 * binding context the caller sets. The other methods take literal text or ready views and only
 * arrange them, with sizes from Fontsheet. Every method builds a fresh view tree and keeps no
 * state, so calls can come in any order.
 */
using System;
using DorveRio.Common;
using DorveRio.Ui.Component;
using Xamarin.Forms;
using NCalc;
using DorveRio.Objects;
using Realms;
using DorveRio.Objects.Field;
using static DorveRio.Common.CommonSettings;
using Field = DorveRio.Objects.Field;
using Image = Xamarin.Forms.Image;

namespace DorveRio.Ui.Layout
{
    /// <summary>
    /// Static factory with no fields; each method returns a new, independent view that the caller
    /// is free to attach anywhere.
    /// </summary>
    public static class DataLayoutProvider
    {
        /// <summary>
        /// Returns a vertical, gap-free stack with a street label above a zip-and-city label, both
        /// bound, not filled. itemText is prepended to every path so the same layout works when the
        /// address object sits under a property of the binding context. For example, a prefix
        /// ending in a separator plus the customer path reads the customer's address through that
        /// property.
        /// </summary>
        public static StackLayout GetFullCityLayout<T>(string itemText = "")
            where T : RealmObject
        {
            // Both labels start with empty text, which is what stays visible when T matches none
            // of the branches below, because then no binding is set.
            TELRIRIXLabel LabelZipCity = new TELRIRIXLabel("", false, false);
            TELRIRIXLabel LabelStreet = new TELRIRIXLabel("", false, false);

            // The type is checked by exact match, so a subclass of a listed type falls through
            // every branch and gets unbound labels.
            if (typeof(T) == typeof(Do.address))
            {
                // An address is its own target, so its fields are bound directly by field name
                // with no FieldPath hop.
                LabelStreet.SetBinding(Label.TextProperty, itemText + Address.Street.FieldName);
                LabelZipCity.SetBinding(Label.TextProperty, itemText + Address.FullCity.FieldName);
            }
            else if (typeof(T) == typeof(Do.address_rel))
            {
                // For the remaining types FieldPath chains the reference fields from T to the
                // address, and the address field always comes last.
                LabelStreet.SetBinding(Label.TextProperty,
                                    itemText + Field.FieldPropertyInfo.FieldPath(AddressRel.SubAddressId, Address.Street));
                LabelZipCity.SetBinding(Label.TextProperty,
                                    itemText + Field.FieldPropertyInfo.FieldPath(AddressRel.SubAddressId, Address.FullCity));
            }
            else if (typeof(T) == typeof(Do.catalog))
            {
                LabelStreet.SetBinding(Label.TextProperty,
                                        itemText + Field.FieldPropertyInfo.FieldPath(Catalog.AddressId, Address.Street));
                LabelZipCity.SetBinding(Label.TextProperty,
                                        itemText + Field.FieldPropertyInfo.FieldPath(Catalog.AddressId, Address.FullCity));
            }
            else if (typeof(T) == typeof(Do.company))
            {
                LabelStreet.SetBinding(Label.TextProperty,
                                        itemText + Field.FieldPropertyInfo.FieldPath(Company.AddressId, Address.Street));
                LabelZipCity.SetBinding(Label.TextProperty,
                                        itemText + Field.FieldPropertyInfo.FieldPath(Company.AddressId, Address.FullCity));
            }
            else if (typeof(T) == typeof(Do.c_incident))
            {
                // An incident has no direct address, so the path makes two hops: incident to
                // customer, then customer to address.
                LabelStreet.SetBinding(Label.TextProperty,
                                        itemText + Field.FieldPropertyInfo.FieldPath(CIncident.CustomerId, Customer.AddressId, Address.Street));
                LabelZipCity.SetBinding(Label.TextProperty,
                                        itemText + Field.FieldPropertyInfo.FieldPath(CIncident.CustomerId, Customer.AddressId, Address.FullCity));
            }
            else if (typeof(T) == typeof(Do.customer))
            {
                LabelStreet.SetBinding(Label.TextProperty,
                                        itemText + Field.FieldPropertyInfo.FieldPath(Customer.AddressId, Address.Street));
                LabelZipCity.SetBinding(Label.TextProperty,
                                        itemText + Field.FieldPropertyInfo.FieldPath(Customer.AddressId, Address.FullCity));
            }
            else if (typeof(T) == typeof(Do.employee))
            {
                LabelStreet.SetBinding(Label.TextProperty,
                                        itemText + Field.FieldPropertyInfo.FieldPath(Employee.AddressId, Address.Street));
                LabelZipCity.SetBinding(Label.TextProperty,
                                        itemText + Field.FieldPropertyInfo.FieldPath(Employee.AddressId, Address.FullCity));
            }
            else if (typeof(T) == typeof(Do.supplier))
            {
                LabelStreet.SetBinding(Label.TextProperty,
                                        itemText + Field.FieldPropertyInfo.FieldPath(Supplier.AddressId, Address.Street));
                LabelZipCity.SetBinding(Label.TextProperty,
                                        itemText + Field.FieldPropertyInfo.FieldPath(Supplier.AddressId, Address.FullCity));
            }
            else if (typeof(T) == typeof(Do.scheduler_appointment))
            {
                // An appointment also goes through its real customer and then that customer's
                // address, the same two-hop shape as the incident branch.
                LabelStreet.SetBinding(Label.TextProperty,
                                        itemText + Field.FieldPropertyInfo.FieldPath(SchedulerAppointment.RealCustomerId, Customer.AddressId, Address.Street));
                LabelZipCity.SetBinding(Label.TextProperty,
                                        itemText + Field.FieldPropertyInfo.FieldPath(SchedulerAppointment.RealCustomerId, Customer.AddressId, Address.FullCity));
            }

            // Spacing 0 keeps the street and city lines tight like a printed address. Street is
            // added first so it renders above the city line.
            StackLayout layout = new StackLayout() { Spacing = 0 };
            layout.Children.Add(LabelStreet);
            layout.Children.Add(LabelZipCity);

            return layout;
        }

        /// <summary>
        /// Returns a single label bound to the full name of the address linked to T, using the same
        /// type-to-path mapping as GetFullCityLayout. Unlike that method it also handles scheduler
        /// resource users.
        /// </summary>
        public static TELRIRIXLabel GetFullNameLayout<T>(string itemText = "")
            where T : RealmObject
        {
            // If T matches no branch, this label is returned with its empty initial text and no
            // binding.
            TELRIRIXLabel LabelName = new TELRIRIXLabel("", false, false);

            // As in GetFullCityLayout, itemText goes in front of the full path so the binding can
            // start from a nested property of the binding context.
            if (typeof(T) == typeof(Do.address))
            {
                LabelName.SetBinding(Label.TextProperty,
                                        itemText + Address.FullName.FieldName);
            }
            else if (typeof(T) == typeof(Do.address_rel))
            {
                LabelName.SetBinding(Label.TextProperty,
                                        itemText +
                                        Field.FieldPropertyInfo.FieldPath(
                                            AddressRel.SubAddressId,
                                            Address.FullName));
            }
            else if (typeof(T) == typeof(Do.catalog))
            {
                LabelName.SetBinding(Label.TextProperty,
                                        itemText +
                                        Field.FieldPropertyInfo.FieldPath(
                                            Catalog.AddressId,
                                            Address.FullName));
            }
            else if (typeof(T) == typeof(Do.company))
            {
                LabelName.SetBinding(Label.TextProperty,
                                        itemText +
                                        Field.FieldPropertyInfo.FieldPath(
                                            Company.AddressId,
                                            Address.FullName));
            }
            else if (typeof(T) == typeof(Do.c_incident))
            {
                LabelName.SetBinding(Label.TextProperty,
                                        itemText +
                                        Field.FieldPropertyInfo.FieldPath(
                                            CIncident.CustomerId,
                                            Customer.AddressId,
                                            Address.FullName));
            }
            else if (typeof(T) == typeof(Do.customer))
            {
                LabelName.SetBinding(Label.TextProperty,
                                        itemText +
                                        Field.FieldPropertyInfo.FieldPath(
                                            Customer.AddressId,
                                            Address.FullName));
            }
            else if (typeof(T) == typeof(Do.employee))
            {
                LabelName.SetBinding(Label.TextProperty,
                                        itemText +
                                        Field.FieldPropertyInfo.FieldPath(
                                            Employee.AddressId,
                                            Address.FullName));
            }
            else if (typeof(T) == typeof(Do.supplier))
            {
                LabelName.SetBinding(Label.TextProperty,
                                        itemText +
                                        Field.FieldPropertyInfo.FieldPath(
                                            Supplier.AddressId,
                                            Address.FullName));
            }
            else if (typeof(T) == typeof(Do.scheduler_appointment))
            {
                LabelName.SetBinding(Label.TextProperty,
                                        itemText +
                                        Field.FieldPropertyInfo.FieldPath(
                                            SchedulerAppointment.RealCustomerId,
                                            Customer.AddressId,
                                            Address.FullName));
            }
            else if (typeof(T) == typeof(Do.scheduler_resource_user))
            {
                // Resource users reach their address through a user address field instead of an
                // AddressId field, and no customer hop is involved.
                LabelName.SetBinding(Label.TextProperty,
                                        itemText +
                                        Field.FieldPropertyInfo.FieldPath(
                                            SchedulerResourceUser.UserAddressId,
                                            Address.FullName));
            }

            // The label is returned bare, not wrapped in a layout, so callers can place it
            // straight into their own containers.
            return LabelName;
        }

        /// <summary>
        /// Marked Obsolete, so any call site produces a compiler warning. It builds a
        /// label-and-value row with the caption pushed left and the value pushed right.
        /// </summary>
        [Obsolete("Wird aktuell nicht mehr verwendet!")]
        public static StackLayout GetLabelLineLayout(object left, object right,
                                                        bool hasDoublePoints = true, Color? textColor = null,
                                                        Color? valueColor = null, bool isTextBold = false, bool isValueBold = false)
        {
            // Convert.ToString turns a null object into an empty string, so null input leaves a
            // blank label and does not throw.
            string leftText = Convert.ToString(left);
            string rightText = Convert.ToString(right);

            // The colon is added only when it is missing. For example, "Name" becomes "Name:",
            // while "Name:" stays as it is, so no double colon appears.
            if (hasDoublePoints)
            {
                if (!leftText.EndsWith(":", StringComparison.Ordinal))
                {
                    leftText += ":";
                }
            }

            // Both labels are created with their text already set, and the optional bold and
            // colour settings below change them afterwards.
            TELRIRIXLabel leftLabel = new TELRIRIXLabel(leftText, false, true);
            TELRIRIXLabel rightLabel = new TELRIRIXLabel(rightText, false, false);

            if (isTextBold)
            {
                leftLabel.FontAttributes = FontAttributes.Bold;
            }

            if (isValueBold)
            {
                rightLabel.FontAttributes = FontAttributes.Bold;
            }

            if (textColor != null)
            {
                leftLabel.TextColor = (Color)textColor;
            }

            if (valueColor != null)
            {
                rightLabel.TextColor = (Color)valueColor;
            }

            // Each label sits in its own horizontal stack: StartAndExpand on the left and
            // EndAndExpand on the right share the spare width and push the value to the far edge.
            StackLayout leftContainer = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.StartAndExpand };

            leftContainer.Children.Add(leftLabel);

            StackLayout rightContainer = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.EndAndExpand };

            rightContainer.Children.Add(rightLabel);

            // The outer row has default spacing, so a gap remains between caption and value even
            // when the caption text is long.
            StackLayout outerContainer = new StackLayout { Orientation = StackOrientation.Horizontal };
            outerContainer.Children.Add(leftContainer);
            outerContainer.Children.Add(rightContainer);

            return outerContainer;
        }

        /// <summary>
        /// Builds three unbound lines from literal strings, in this order: person, street, then
        /// country and zip together with the city.
        /// </summary>
        public static StackLayout GetAddressLabelLayout(string street, string country, string zipcode,
                                                        string city, string prefix = "", string givenname = "",
                                                        string surname = "", Color? color = null)
        {
            // The person line passes prefix, a space separator and the given name with a trailing
            // space to Utils.MergeText, then appends the surname directly to its result.
            string constructedPerson = Utils.MergeText(prefix, " ", givenname + " ") + surname;

            // The city line uses the same scheme: country and zip code go through MergeText with a
            // "-" separator, and the city is appended after the zip code's trailing space.
            string constructedCity = Utils.MergeText(country, "-", zipcode + " ") + city;

            TELRIRIXLabel leftLabel = new TELRIRIXLabel(constructedPerson, false, false);
            TELRIRIXLabel middleLabel = new TELRIRIXLabel(street, false, false);
            TELRIRIXLabel rightLabel = new TELRIRIXLabel(constructedCity, false, false);

            // A single optional colour applies to all three lines. When it is null, each label
            // keeps the colour TELRIRIXLabel gives it.
            if (color != null)
            {
                leftLabel.TextColor = (Color)color;
                middleLabel.TextColor = (Color)color;
                rightLabel.TextColor = (Color)color;
            }

            StackLayout outerContainer = new StackLayout { Orientation = StackOrientation.Vertical, Spacing = 0 };
            outerContainer.Children.Add(leftLabel);
            outerContainer.Children.Add(middleLabel);
            outerContainer.Children.Add(rightLabel);

            return outerContainer;
        }

        /// <summary>
        /// Builds a list-style cell with a square image on the left and a text column on the right.
        /// The column holds the main text and, if one is given, a description below it.
        /// </summary>
        public static StackLayout GetImageCellLayout(ImageSource source, string text, string description = null, ImageSizeType type = ImageSizeType.Normal,
                                                        FontAttributes fontattributes = FontAttributes.None)
        {
            // The text column is centred vertically and has no spacing, so the description sits
            // directly under the main text. Only the main text gets the caller's font attributes
            // and the Label font size.
            StackLayout imageText = new StackLayout()
            {
                VerticalOptions = LayoutOptions.Center,
                Spacing = 0,
                Children = {
                    new TELRIRIXLabel("") {
                        Text = text,
                        FontAttributes = fontattributes,
                        FontSize = Fontsheet.GetFontSize(FontSizeType.Label)
                    }
                }
            };

            // A null or empty description adds no second label, so the column then holds just one
            // line.
            if (!string.IsNullOrEmpty(description))
            {
                imageText.Children.Add(new TELRIRIXLabel("")
                {
                    Text = description
                });
            }

            // The image's height and width both come from the int value of the ImageSizeType
            // member, so the image is always square. Padding is 15 horizontally and 5 vertically.
            StackLayout outer = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 5, 15, 5),
                Children = {
                    new Image() { Source = source, HeightRequest =(int)type,WidthRequest =(int)type },
                    imageText
                }
            };

            return outer;
        }

        /// <summary>
        /// Erzeugt StackLayout <para>
        /// -Erstellt TELRIRIXLabel mit leftText</para>
        /// <para>-Erstellt TELRIRIXLabel mit RightText (encapsuliert in Stacklayout)</para>
        /// </summary>
        /// <returns>The horizontal layout.</returns>
        /// <param name="leftText">Left text.</param>
        /// <param name="rightText">Right text.</param>
        public static StackLayout GetHorizontalLayout(string leftText, string rightText)
        {
            // Builds a row with the left text, then a nested stack of fixed width,
            // Fontsheet.DefaultLeftWidth, pushed to the end. That stack holds the right text
            // followed by the edit icon "control_edit_color.png".
            StackLayout childLayout = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Children = {
                    new TELRIRIXLabel(leftText, false, true),
                    new StackLayout{
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.EndAndExpand,
                        WidthRequest = Fontsheet.DefaultLeftWidth,
                        Children = {
                            new TELRIRIXLabel(rightText,true,true)
                            {
                                // Start keeps the value text against the left edge of the
                                // fixed-width box, while the icon's EndAndExpand sends it to the
                                // box's far edge.
                                HorizontalOptions = LayoutOptions.Start
                            },
                            new Image()
                            {
                                Source = ImageSource.FromFile("control_edit_color.png"),
                                HeightRequest = Fontsheet.DefaultImgHeight,
                                WidthRequest = Fontsheet.DefaultImgWidth,
                                HorizontalOptions = LayoutOptions.EndAndExpand
                            },
                        }
                    }
                }
            };

            return childLayout;
        }

        /// <summary>
        /// Gets the view with icon.
        /// </summary>
        /// <returns>The view with icon.</returns>
        /// <param name="image">Image.</param>
        /// <param name="input">Input.</param>
        public static StackLayout GetViewWithIcon(string image, View input)
        {
            // Two columns: a star column takes all width left over, and an auto column is only as
            // wide as the input needs.
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });

            // Added without a column or row, the image lands in cell 0,0, the star column. The
            // input goes into column 1, row 0, the auto column, so the input sits at the right
            // edge.
            grid.Children.Add(new Image { Source = image, WidthRequest = Fontsheet.DefaultImgWidth, HeightRequest = Fontsheet.DefaultImgHeight });
            grid.Children.Add(input, 1, 0);

            StackLayout content = new StackLayout();
            // Thickness(8, 12) means 8 horizontally and 12 vertically around the grid.
            content.Padding = new Thickness(8, 12);
            content.Children.Add(grid);

            return content;
        }

        /// <summary>
        /// Erzeugt eine horizontale Linie mit optionaler Farbe
        /// </summary>
        /// <returns>The line seperator.</returns>
        /// <param name="color">Color.</param>
        public static BoxView GetLineSeperator(Color? color = null)
        {
            // Both branches build the same 100 by 0.5 BoxView and differ only in colour: the
            // caller's colour if one is given, otherwise gray.
            if (color != null)
            {
                return new BoxView { Color = (Color)color, WidthRequest = 100, HeightRequest = 0.5 };
            }

            return new BoxView { Color = Color.Gray, WidthRequest = 100, HeightRequest = 0.5 };
        }

        /// <summary>
        /// Gets the view line seperator.
        /// </summary>
        /// <returns>The view line seperator.</returns>
        /// <param name="color">Color.</param>
        public static View GetViewLineSeperator(Color? color = null)
        {
            // On UWP the line is a Frame with no padding, drawn through BorderColor at height 0.5.
            // On every other platform it delegates to GetLineSeperator, so the colour handling is
            // the same on both paths.
            if (IsUWP)
            {
                if (color != null)
                {
                    return new Frame { HeightRequest = 0.5, Padding = 0, BorderColor = (Color)color };
                }

                return new Frame { HeightRequest = 0.5, Padding = 0, BorderColor = Color.Gray };
            }

            return DataLayoutProvider.GetLineSeperator(color);
        }

        /// <summary>
        /// Gets the vertical line seperator.
        /// </summary>
        /// <returns>The vertical line seperator.</returns>
        /// <param name="color">Color.</param>
        public static View GetVerticalLineSeperator(Color? color = null)
        {
            // Vertical counterpart of GetViewLineSeperator: on UWP a 0.5-wide Frame drawn through
            // its border, elsewhere a BoxView.
            if (IsUWP)
            {
                if (color != null)
                {
                    return new Frame { WidthRequest = 0.5, Padding = 0, BorderColor = (Color)color };
                }

                return new Frame { WidthRequest = 0.5, Padding = 0, BorderColor = Color.Gray };
            }

            // Outside UWP the BoxView gets FillAndExpand vertically, so it stretches to the height
            // of its parent row. No height is set explicitly.
            if (color != null)
            {
                return new BoxView { Color = (Color)color, WidthRequest = 0.5, VerticalOptions = LayoutOptions.FillAndExpand };
            }

            return new BoxView { Color = Color.Gray, WidthRequest = 0.5, VerticalOptions = LayoutOptions.FillAndExpand };
        }

        /// <summary>
        /// Returns a spacer: a stack holding one empty BoxView with height 16, so it takes vertical
        /// room and shows nothing.
        /// </summary>
        public static StackLayout GetEmptyComponent()
        {
            StackLayout layout = new StackLayout();
            // The BoxView has no colour set, so only its height request matters here.
            layout.Children.Add(new BoxView { HeightRequest = 16 });

            return layout;
        }

        /// <summary>
        /// Wraps the title label in a shadowed TELRIRIXFrame inside a layout with no padding and no
        /// spacing, so the frame sits flush with whatever holds it.
        /// </summary>
        public static StackLayout GetTitleLayout(string title)
        {
            // The title label is created unbound with the given text and placed inside an inner
            // stack, which is the frame's content.
            var label = new TELRIRIXLabel(title, false, false);

            return new StackLayout
            {
                Padding = 0,
                Spacing = 0,
                Children =
                {
                    new TELRIRIXFrame {
                        HasShadow = true,
                        Content = new StackLayout {
                            Children = { label }
                        }
                    }
                }
            };
        }

        #region public static Methods

        /// <summary>
        /// Puts the given labels in a row, centred vertically, at the default component height.
        /// With no arguments it returns an empty row of that height.
        /// </summary>
        public static StackLayout CreateHorizontalLayout(params TELRIRIXLabel[] children)
        {
            StackLayout stack = new StackLayout()
            {
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                HeightRequest = Fontsheet.DefaultComponentHeight,
            };

            // Children are added in argument order, so the first label is the leftmost. An
            // explicitly passed null array throws when the loop iterates it.
            foreach (var child in children)
            {
                stack.Children.Add(child);
            }

            return stack;
        }

        /// <summary>
        /// Like CreateHorizontalLayout, but it takes any views and sets spacing to 0 with no height
        /// request. Separator views can then touch their neighbours with no gap.
        /// </summary>
        public static StackLayout CreateHorizontalLineLayout(params View[] children)
        {
            StackLayout stack = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0
            };

            foreach (var child in children)
            {
                stack.Children.Add(child);
            }

            return stack;
        }

        /// <summary>
        /// Stacks the labels top to bottom in argument order with no spacing between them. Passing
        /// no labels yields an empty stack.
        /// </summary>
        public static StackLayout GetVerticalLayout(params TELRIRIXLabel[] children)
        {
            StackLayout stack = new StackLayout()
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0
            };

            foreach (var child in children)
            {
                stack.Children.Add(child);
            }

            return stack;
        }

        /// <summary>
        /// Returns an image sized to the default icon dimensions whose source comes only from the
        /// binding set below.
        /// </summary>
        public static Image GetSelectCheckImage()
        {
            Image img = new Image()
            {
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = Fontsheet.DefaultImgHeight,
                WidthRequest = Fontsheet.DefaultImgWidth
            };

            // The path "ImageSrc" resolves against the image's binding context, so the shown icon
            // follows that property on the bound item.
            img.SetBinding(Image.SourceProperty, "ImageSrc");

            return img;
        }

        /// <summary>
        /// Returns a coloured strip of the given width, default 25, that fills its parent's height
        /// below a top margin of 7.
        /// </summary>
        public static BoxView GetColorBoxView(string colorValue, int width = 25)
        {
            // Exactly the string "#E6E6E6" is swapped for "#FFFFFF" before parsing. The comparison
            // is case-sensitive, so "#e6e6e6" is parsed unchanged.
            string color = colorValue == "#E6E6E6" ? "#FFFFFF" : colorValue;

            return new BoxView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex(color),
                WidthRequest = width,
                Margin = new Thickness(0, 7, 0, 0)
            };
        }

        /// <summary>
        /// Sets the two views' HorizontalOptions, changing the caller's own objects, so that one is
        /// pinned left and the other right in a horizontal stack. That stack is what the method
        /// returns.
        /// </summary>
        public static StackLayout GetLeftRightFrameLayout(View leftView,View rightView)
        {
            leftView.HorizontalOptions = LayoutOptions.StartAndExpand;
            rightView.HorizontalOptions = LayoutOptions.EndAndExpand;

            StackLayout stack = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Children ={
                    leftView,
                    rightView
                }   
            };
            Frame frame = new TELRIRIXFrame()
            {
                Content = stack
            };

            return stack;
        }

        #endregion
    }
}
