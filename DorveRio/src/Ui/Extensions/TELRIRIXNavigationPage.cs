/*
 * Navigation page with a header-coloured bar and white bar text; when a popped page is itself a
 * NavigationPage, its binding context and toolbar items are cleared.
 */
using Xamarin.Forms;
using DorveRio.Common;

namespace DorveRio.Ui.Extensions
{
    public class TELRIRIXNavigationPage : NavigationPage
    {
        public TELRIRIXNavigationPage(Page content) : base(content)
        {
            BarBackgroundColor = Stylesheet.HeaderBackColor;
            BarTextColor = Color.White;

			Popped += (object sender, NavigationEventArgs e) =>
			{
				if (e.Page is NavigationPage navPage)
				{
					navPage.BindingContext = null;
					navPage.ToolbarItems?.Clear();
				}
			};
        }
    }
}
