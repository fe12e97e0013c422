/*
 * Horizontal white row whose left side is a vertical stack, m_ViewLayout, that starts with a title
 * label, and whose right side, RightLayout, holds one image pushed to the row's end. Callers grow
 * the left stack with labels, views, layouts and separators, so the row gets taller while the
 * image stays on the right. RightLayout is public, so outside code can reach the image container
 * directly.
 */
namespace DorveRio.Ui.Component.Layout
{
    using global::DorveRio.Common;
    using global::DorveRio.Ui.Layout;
    using Xamarin.Forms;

    public class TELRIRIXRightImageButtonLayout : StackLayout
    {
        public StackLayout RightLayout;
        protected TELRIRIXLabel m_TitleLabel;
        protected StackLayout m_ViewLayout;
        protected bool m_IsEnabled = true;

        /// <summary>
        /// imgName is loaded as a file image and sized square to Fontsheet.DefaultImgWidth;
        /// withtitleColor switches the title to the header line colour.
        /// </summary>
        public TELRIRIXRightImageButtonLayout(string titleText, string imgName = "control_down_color.png", bool withtitleColor = false)
        {
            this.m_TitleLabel = new TELRIRIXLabel(titleText);
            if (withtitleColor)
                this.m_TitleLabel.TextColor = Stylesheet.HeaderLineColor;
            this.RightLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                 new Image
                    {
                      Source = ImageSource.FromFile(imgName),
                      HeightRequest = Fontsheet.DefaultImgWidth,
                      WidthRequest = Fontsheet.DefaultImgWidth
                    }
                }
            };
            this.m_ViewLayout = new StackLayout { Spacing = 10 };
            this.m_ViewLayout.Children.Add(m_TitleLabel);

            this.Padding = new Thickness(15, 0, 12, 0);
            this.Orientation = StackOrientation.Horizontal;
            this.Children.Add(m_ViewLayout);
            this.Children.Add(RightLayout);
            this.BackgroundColor = Color.White;
        }

        /// <summary>
        /// Each text goes in its own zero-spacing stack, which is returned so callers can add more
        /// views under that text.
        /// </summary>
        public StackLayout AddLabelLine(string viewText)
        {
            var valueLabel = new TELRIRIXLabel { Text = viewText };

            var lyt = new StackLayout { Spacing = 0 };
            lyt.Children.Add(valueLabel);

            this.m_ViewLayout.Children.Add(lyt);
            return lyt;
        }

        public void AddView(View control)
        {
            this.m_ViewLayout.Children.Add(control);
        }

        public void AddLayout(params StackLayout[] args)
        {
            for (int i = 0; i < args.Length; i++)
                this.m_ViewLayout.Children.Add(args[i]);
        }

        /// <summary>
        /// Adds an empty spacer and a line only on iOS; on other platforms the call does nothing.
        /// </summary>
        public void AddSeparator()
        {
            if (CommonSettings.IsIOS)
            {
                this.m_ViewLayout.Children.Add(DataLayoutProvider.GetEmptyComponent());
                this.m_ViewLayout.Children.Add(DataLayoutProvider.GetLineSeperator());
            }
        }
    }
}
