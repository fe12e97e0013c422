/*
 * Frame whose content is one vertical stack, m_Layout, made of rows: first a header line built
 * from the title, action and optional centre label, then whatever rows callers append. Most Add
 * methods wrap views in a zero-spacing horizontal stack, pin the right-hand view to the end and
 * give three-part rows a fixed left width, so columns line up across rows. The two constructors
 * build the header differently. ClearContent wipes every row and rebuilds the header from the same
 * three label fields.
 */
using DorveRio.Common;
using DorveRio.Ui.Layout;
using System.Linq;
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
    public class TELRIRIXTitleFrame : TELRIRIXFrame
    {
        private readonly TELRIRIXLabel m_TitleLabel;
        private readonly TELRIRIXLabel m_ActionLabel;
        private readonly TELRIRIXLabel m_CenterLabel;
        private readonly StackLayout m_Layout = new StackLayout { Spacing = 2 };
        /// <summary>
        /// Fixed width for the left column of three-part rows, shared by the header and AddViewLine
        /// so their centre columns start at the same place.
        /// </summary>
        private int m_CenterWidthRequest = (Fontsheet.DefaultLeftWidth + 20);

        public TELRIRIXTitleFrame(string title, string actiontext = "", string centertext = "")
        {
            this.m_TitleLabel = new TELRIRIXLabel(title, isBold: true, isItalic: true) { TextColor = Stylesheet.HeaderLineColor };
            this.m_ActionLabel = new TELRIRIXLabel(actiontext, isBold: true) { TextColor = Color.Gray, HorizontalOptions = LayoutOptions.EndAndExpand };
            this.m_CenterLabel = new TELRIRIXLabel(centertext, isBold: true) { TextColor = Stylesheet.HeaderLineColor, HorizontalOptions = LayoutOptions.CenterAndExpand, IsVisible = false };
            // A non-empty centre text makes the header a three-part row with a fixed-width title;
            // otherwise the centre label stays hidden and out of the header.
            if (!string.IsNullOrEmpty(centertext))
            {
                this.m_CenterLabel.IsVisible = true;
                this.m_TitleLabel.WidthRequest = m_CenterWidthRequest;
                this.AddViewLine(m_TitleLabel, m_CenterLabel, m_ActionLabel);
            }
            else
                this.AddViewLine(m_TitleLabel, m_ActionLabel);

            // Transparent box 5 units high that leaves a small gap after the header.
            this.m_Layout.Children.Add(new BoxView { Color = Color.Transparent, HeightRequest = 5 });
            this.Content = m_Layout;
        }

        public TELRIRIXTitleFrame(string title, string actiontext, bool istTextBold, bool withActionTextColor = true)
        {
            this.m_TitleLabel = new TELRIRIXLabel(title);
            this.m_ActionLabel = new TELRIRIXLabel(actiontext) { TextColor = Color.Gray, FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.EndAndExpand };
            this.m_CenterLabel = new TELRIRIXLabel("") { IsVisible = false };
            if (istTextBold)
                this.m_TitleLabel.FontAttributes = FontAttributes.Bold;
            // The action text stays gray unless withActionTextColor, which defaults to true, turns
            // it to the header line colour.
            if (withActionTextColor)
                this.m_ActionLabel.TextColor = Stylesheet.HeaderLineColor;
            this.AddViewLine(m_TitleLabel, m_ActionLabel);

            // This constructor keeps the centre label empty and hidden, so SetFrameTitle and
            // ClearContent on such a frame find an unused centre label.
            m_Layout.Spacing = 15;
            this.Content = m_Layout;
        }

        public void SetTitleAlignmentCenter()
        {
            this.m_TitleLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
        }

        /// <summary>
        /// Appends a three-part row with the shared labels after whatever m_Layout already holds;
        /// it does not remove the existing header, and AddViewLine resets the title width.
        /// </summary>
        public void SetFrameTitle(string title, string actiontext)
        {
            this.m_TitleLabel.Text = title;
            this.m_ActionLabel.Text = actiontext;
            this.AddViewLine(m_TitleLabel, m_CenterLabel, m_ActionLabel);
        }

        /// <summary>
        /// Appends a row with white title and action text on the header background colour, reusing
        /// the same label fields as the header.
        /// </summary>
        public void SetColorFrameTitle(string title, string actiontext)
        {
            this.m_TitleLabel.Text = title;
            this.m_ActionLabel.Text = actiontext;
            this.m_TitleLabel.WidthRequest = m_CenterWidthRequest;
            this.m_TitleLabel.TextColor = Color.White;
            this.m_ActionLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
            this.m_ActionLabel.TextColor = Color.White;
            var lyt = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0, BackgroundColor = Stylesheet.HeaderBackColor };
            lyt.Children.Add(m_TitleLabel);
            lyt.Children.Add(m_ActionLabel);
            this.m_Layout.Children.Add(lyt);
        }

        public void SetFrameActionText(string actiontext)
        {
            this.m_ActionLabel.Text = actiontext;
        }

        public void SetPadding(int padding = 0)
        {
            // The int converts to a uniform Thickness, so 0 removes all padding and 8 gives 8 on
            // every side.
            this.Padding = padding;
        }

        public StackLayout AddLabelLine(string left_text, string right_text = "", bool hasDoublePoints = false, bool isRightTextBold = false)
        {
            var titleLabel = new TELRIRIXLabel { Text = left_text };
            var valueLabel = new TELRIRIXLabel { Text = right_text, HorizontalOptions = LayoutOptions.EndAndExpand };

            // Appends a colon to the left text, so "Name" becomes "Name:".
            if (hasDoublePoints)
                titleLabel.Text = left_text + ":";
            if (isRightTextBold)
                valueLabel.FontAttributes = FontAttributes.Bold;
            var lyt = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
            lyt.Children.Add(titleLabel);
            lyt.Children.Add(valueLabel);

            this.m_Layout.Children.Add(lyt);
            return lyt;
        }

        public TELRIRIXLabel AddLabelInfoLine(string text, bool isSmall = true)
        {
            var label = new TELRIRIXLabel { Text = text, TextColor = Color.Gray };
            if (isSmall)
                label.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));

            this.m_Layout.Children.Add(label);
            return label;
        }

        public StackLayout AddThreeLabelLine(string leftText, string rightText = "", string centerText = "")
        {
            // Note the argument order: the centre label is placed between left and right, although
            // centerText is the last parameter.
            return AddViewLine(new TELRIRIXLabel(leftText), new TELRIRIXLabel(centerText), new TELRIRIXLabel(rightText));
        }

        /// <summary>
        /// Two-part row: overwrites the right control's HorizontalOptions so it sits at the row's
        /// end, and returns nothing, unlike the three-part overload.
        /// </summary>
        public void AddViewLine(View left_control, View right_control)
        {
            right_control.HorizontalOptions = LayoutOptions.EndAndExpand;

            var lyt = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
            lyt.Children.Add(left_control);
            lyt.Children.Add(right_control);
            this.m_Layout.Children.Add(lyt);
        }

        /// <summary>
        /// Overwrites the left width and the centre and right options of the passed views, so
        /// earlier settings on them are lost.
        /// </summary>
        public StackLayout AddViewLine(View leftControl, View centerControl, View rightControl)
        {
            leftControl.WidthRequest = m_CenterWidthRequest;
            centerControl.HorizontalOptions = LayoutOptions.CenterAndExpand;
            rightControl.HorizontalOptions = LayoutOptions.EndAndExpand;

            var lyt = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
            lyt.Children.Add(leftControl);
            lyt.Children.Add(centerControl);
            lyt.Children.Add(rightControl);
            this.m_Layout.Children.Add(lyt);
            return lyt;
        }

        /// <summary>
        /// Wraps the single view in its own horizontal row, while AddViews below adds each view
        /// straight to m_Layout without a wrapper.
        /// </summary>
        public void AddView(View control)
        {
            var lyt = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
            lyt.Children.Add(control);

            this.m_Layout.Children.Add(lyt);
        }

        public void AddViews(params View[] controls)
        {
            foreach (var item in controls)
                this.m_Layout.Children.Add(item);
        }

        public void AddLayout(params StackLayout[] args)
        {
            for (int i = 0; i < args.Length; i++)
                this.m_Layout.Children.Add(args[i]);
        }

        /// <summary>
        /// Puts control to the left of m_Layout in a new horizontal stack that becomes Content;
        /// later Add calls still go into m_Layout, which now fills the rest of the width.
        /// </summary>
        public StackLayout SetHorizontalLayout(View control)
        {
            this.m_Layout.HorizontalOptions = LayoutOptions.FillAndExpand;
            var lyt = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 10 };
            lyt.Children.Add(control);
            lyt.Children.Add(m_Layout);
            this.Content = lyt;
            return lyt;
        }

        /// <summary>
        /// Drops every row, caller rows included, and rebuilds the header from the centre label's
        /// visibility; the spacer is added even for frames from the second constructor, which had
        /// none before.
        /// </summary>
        public void ClearContent()
        {
            this.m_Layout.Children.Clear();
            if (this.m_CenterLabel.IsVisible)
                this.AddViewLine(m_TitleLabel, m_CenterLabel, m_ActionLabel);
            else
                this.AddViewLine(m_TitleLabel, m_ActionLabel);
            this.m_Layout.Children.Add(new BoxView { Color = Color.Transparent, HeightRequest = 5 });
        }
        /// <summary>
        /// Counts direct children of m_Layout, so the header row and any spacer are included.
        /// </summary>
        public int GetItemCount()
        {
            return m_Layout.Children.Count();
        }
        public void AddSeparator()
        {
            // The spacer and line are added only on iOS and UWP; elsewhere nothing is added.
            if (CommonSettings.IsIOS || CommonSettings.IsUWP)
            {
                this.m_Layout.Children.Add(DataLayoutProvider.GetEmptyComponent());
                this.m_Layout.Children.Add(DataLayoutProvider.GetViewLineSeperator());
            }
        }
        /// <summary>
        /// Adds the spacer and a black line on every platform.
        /// </summary>
        public void AddUWPBlackSeparator()
        {
            this.m_Layout.Children.Add(DataLayoutProvider.GetEmptyComponent());
            this.m_Layout.Children.Add(DataLayoutProvider.GetViewLineSeperator(Color.Black));
        }

        public void AddEmptyLine()
        {
            this.m_Layout.Children.Add(DataLayoutProvider.GetEmptyComponent());
        }

        public void AddColorLabelLine(string left_text, Color color, bool isBold = false, string right_text = "")
        {
            // An empty right_text adds the coloured label on its own line; otherwise the coloured
            // label is paired with a plain right-aligned label in one row.
            if (right_text == "")
                this.m_Layout.Children.Add(new TELRIRIXLabel(left_text, isBold) { TextColor = color });
            else
            {
                var lyt = this.m_Layout.Children;
                var line = new StackLayout { Spacing = 0, Orientation = StackOrientation.Horizontal };
                line.Children.Add(new TELRIRIXLabel(left_text, isBold) { TextColor = color });
                line.Children.Add(new TELRIRIXLabel(right_text) { HorizontalOptions = LayoutOptions.EndAndExpand });
                lyt.Add(line);
            }
        }
    }
}
