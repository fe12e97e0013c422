/*
 * Shows the page at a given URL on an untitled page with no toolbar items. RenderPage wraps the
 * web view in a StackLayout inside a ScrollView, and whenever the scroller resizes, the view's
 * height is set to match the scroller's height.
 */
using DorveRio.Ui.Extensions;
using Xamarin.Forms;

namespace DorveRio.Ui.Utilities
{
    public class WebViewProvider : TELRIRIXContentPage
    {
        private WebView m_WebViewer;

        public WebViewProvider(string url)
        {
            // The string is converted implicitly to a URL web source.
            m_WebViewer = new WebView() { Source = url };
            this.RenderTitle(string.Empty);
            this.RenderToolbar();
            this.RenderPage();
        }

        public override void DisposePage()
        {
            m_WebViewer = null;
        }

        public override void RenderPage()
        {
            // Desktop-Row
            StackLayout desktopPane = new StackLayout();
            desktopPane.Children.Add(m_WebViewer);

            // The web view sits in a ScrollView around a StackLayout.
            ScrollView scroller = new ScrollView() { Content = desktopPane };
            // The null check matters because DisposePage clears m_WebViewer while the scroller can
            // still raise SizeChanged.
            scroller.SizeChanged += (sender, e) =>
            {
                if (m_WebViewer != null)
                    m_WebViewer.HeightRequest = scroller.Height;
            };
            this.Content = scroller;
        }

        public override void RenderTitle(string title)
        {
            this.Title = title;
        }

        public override void RenderToolbar()
        {
        }
    }
}
