/*
 * Builds the two chat-row cells: an incoming row with the avatar on the left, and an outgoing row
 * that mirrors it with the avatar on the right. Each cell binds its labels and its image to the
 * bound message's properties: message_text, message_datetime_string, creator_address_name,
 * full_file_name and has_attachement. The spacer column width is copied from
 * ContentDimension.OneThreeWidth when a cell is constructed. A later resize therefore affects only
 * cells created after it, and a cell built before any value is set gets a width of 0.
 */
using System;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using Xamarin.Forms;

namespace DorveRio.Ui.Pages
{
    /// <summary>
    /// Three columns (avatar, bubble, spacer) and two rows (bubble, creator/timestamp line).
    /// </summary>
    public class IncomingViewCell : ViewCell
    {
        private Grid m_IncomingGrid;

        /// <summary>
        /// Constructs an IncomingViewCell Object.
        /// </summary>
        public IncomingViewCell()
        {
            m_IncomingGrid = new Grid();
            m_IncomingGrid.ColumnSpacing = 2;
            m_IncomingGrid.Padding = 10;

            // The avatar column is fixed at 40. The bubble takes the remaining star width, and the
            // right spacer keeps the bubble off the far edge; for example, a tablet page 900 wide
            // gives a spacer of 300.
            m_IncomingGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(40) });
            m_IncomingGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            m_IncomingGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(ContentDimension.OneThreeWidth) });

            // Row 0 stretches to hold the bubble, and row 1 sizes to the creator/timestamp labels
            // beneath it.
            m_IncomingGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            m_IncomingGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

            var textFrame = new TELRIRIXFrame()
            {
                CornerRadius = 10,
                BackgroundColor = Color.FromHex("#03A9F4")
            };
            // Shadow is off on iOS and on for Android; on any other platform neither branch runs
            // and the frame keeps its default.
            if (CommonSettings.IsIOS)
                textFrame.HasShadow = false;
            else if (CommonSettings.IsAndroid)
                textFrame.HasShadow = true;

            var incomingText = new TELRIRIXLabel("", false, false)
            {
                TextColor = Color.Gray,
                HorizontalTextAlignment = TextAlignment.Start
            };
            // The binding path must match the property name on the item the cell is bound to, or
            // the label stays empty.
            incomingText.SetBinding(TELRIRIXLabel.TextProperty, "message_text");

            var timestampLabel = new TELRIRIXLabel("", false, false)
            {
                FontSize = Fontsheet.GetFontSize(FontSizeType.LittleLabel),
                TextColor = Color.Gray
            };
            timestampLabel.SetBinding(TELRIRIXLabel.TextProperty, "message_datetime_string");

            var creatorLabel = new TELRIRIXLabel("", false, false)
            {
                FontSize = Fontsheet.GetFontSize(FontSizeType.LittleLabel),
                TextColor = Color.Gray,
            };
            creatorLabel.SetBinding(TELRIRIXLabel.TextProperty, "creator_address_name");

            var userImage = new Image();
            userImage.HeightRequest = 26;
            userImage.WidthRequest = 26;
            userImage.Aspect = Aspect.AspectFill;
            userImage.HorizontalOptions = LayoutOptions.Center;
            userImage.VerticalOptions = LayoutOptions.Center;
            // The avatar is a fixed resource rather than a binding, so every incoming row shows
            // the same picture.
            userImage.Source = "control_bureau_color.png";

            var incomingImage = new Image();
            incomingImage.HeightRequest = 120;
            incomingImage.WidthRequest = 120;
            incomingImage.Aspect = Aspect.AspectFill;
            incomingImage.HorizontalOptions = LayoutOptions.StartAndExpand;
            incomingImage.VerticalOptions = LayoutOptions.Center;
            // The attachment image shows full_file_name and is visible only while has_attachement
            // is true, so text-only messages collapse to just the label.
            incomingImage.SetBinding(Image.SourceProperty, "full_file_name");
            incomingImage.SetBinding(Image.IsVisibleProperty, "has_attachement");

            // The image sits above the text inside the rounded bubble.
            var imageStack = new StackLayout
            {
                Children = {
                    incomingImage,
                    incomingText
                }
            };
            textFrame.Content = imageStack;
            
            var descriptionLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = 15,
                Children = {
                    creatorLabel,
                    timestampLabel
                }
            }; 

            // Column 2 gets no child and acts only as the empty spacer; the description line sits
            // under the bubble in row 1.
            m_IncomingGrid.Children.Add(userImage, 0, 0);
            m_IncomingGrid.Children.Add(textFrame, 1, 0);
            m_IncomingGrid.Children.Add(descriptionLayout, 1, 1);
            View = m_IncomingGrid;
        }
    }


    /// <summary>
    /// Mirror of IncomingViewCell: the spacer is on the left, the avatar on the right, and the text
    /// and labels are aligned to the end.
    /// </summary>
    public class OutgoingViewCell : ViewCell
    {
        private Grid m_OutgoingGrid;

        /// <summary>
        /// Constructs an OutgoingViewCell Object.
        /// </summary>
        public OutgoingViewCell()
        {
            m_OutgoingGrid = new Grid();
            m_OutgoingGrid.ColumnSpacing = 2;
            m_OutgoingGrid.Padding = 10;

            // The column order is reversed from the incoming cell: the OneThreeWidth spacer comes
            // first and the 40-wide avatar column last.
            m_OutgoingGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(ContentDimension.OneThreeWidth) });
            m_OutgoingGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            m_OutgoingGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(40) });

            m_OutgoingGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            m_OutgoingGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

            var textFrame = new TELRIRIXFrame()
            {
                CornerRadius = 10
            };

            // The background colour is set only inside these platform branches, so on any other
            // platform the outgoing bubble keeps the frame's default background.
            if (CommonSettings.IsIOS)
            {
                textFrame.HasShadow = false;
                textFrame.BackgroundColor = Color.FromHex("#F5F5F5");
            }
            else if (CommonSettings.IsAndroid)
            {
                textFrame.HasShadow = true;
                textFrame.BackgroundColor = Color.White;
            }

            var outgoingText = new TELRIRIXLabel("",false,false)
            {
                TextColor = Color.Gray,
                HorizontalTextAlignment = TextAlignment.End
            };
            outgoingText.SetBinding(TELRIRIXLabel.TextProperty, "message_text");

            var timestampLabel = new TELRIRIXLabel("", false, false)
            {
                FontSize = Fontsheet.GetFontSize(FontSizeType.LittleLabel),
                HorizontalTextAlignment = TextAlignment.End,
                TextColor = Color.Gray
            };
            timestampLabel.SetBinding(TELRIRIXLabel.TextProperty, "message_datetime_string");

            var creatorLabel = new TELRIRIXLabel("", false, false)
            {
                FontSize = Fontsheet.GetFontSize(FontSizeType.LittleLabel),
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.Gray
            };
            creatorLabel.SetBinding(TELRIRIXLabel.TextProperty, "creator_address_name");

            var userImage = new Image();
            userImage.HeightRequest = 26;
            userImage.WidthRequest = 26;
            userImage.Aspect = Aspect.AspectFill;
            userImage.HorizontalOptions = LayoutOptions.Center;
            userImage.VerticalOptions = LayoutOptions.Center;
            // This uses a fixed silhouette resource for the sender's avatar, not a bound image.
            userImage.Source = "user_silhouette.png";

            var outgoingImage = new Image();
            outgoingImage.HeightRequest = 120;
            outgoingImage.WidthRequest = 120;
            outgoingImage.Aspect = Aspect.AspectFill;
            // EndAndExpand pushes the attachment image to the right edge of the bubble, matching
            // the end-aligned text.
            outgoingImage.HorizontalOptions = LayoutOptions.EndAndExpand;
            outgoingImage.VerticalOptions = LayoutOptions.Center;
            outgoingImage.SetBinding(Image.SourceProperty, "full_file_name");
            outgoingImage.SetBinding(Image.IsVisibleProperty, "has_attachement");

            var imageStack = new StackLayout
            {
                Children = {
                    outgoingImage,
                    outgoingText
                }
            };
            textFrame.Content = imageStack;

            var descriptionLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = 15,
                Children = {
                    creatorLabel,
                    timestampLabel
                }
            };

            // The avatar goes into column 2, so column 0 stays the empty spacer on the left.
            m_OutgoingGrid.Children.Add(userImage, 2, 0);
            m_OutgoingGrid.Children.Add(textFrame, 1, 0);
            m_OutgoingGrid.Children.Add(descriptionLayout, 1, 1);
            View = m_OutgoingGrid;
        }
    }
}
