/*
 * Provides a base page that subclasses fill in through abstract render and dispose hooks, plus
 * navigation helpers. The constructor shows a back button with an empty title, and a back press
 * pops the page. Dispose detaches the page's content and toolbar before calling DisposePage.
 * PushPage and PopPage go through the PushPopPage extensions, which animate transitions only on
 * iOS.
 */
using DorveRio.Common;
using Xamarin.Forms;
using System;
using System.Threading.Tasks;

namespace DorveRio.Ui.Extensions
{
    public abstract class TELRIRIXContentPage : ContentPage, IDisposable
    {
		public TELRIRIXContentPage() : base()
		{
			NavigationPage.SetHasBackButton(this, true);
			NavigationPage.SetBackButtonTitle(this, string.Empty);
		}

        public abstract void RenderPage();

        public abstract void DisposePage();

        public abstract void RenderToolbar();

        public virtual void RenderTitle(string title)
        {
            Title = title;
        }

        /// <summary>
        /// On iOS only, this appends count empty, no-op secondary items whose priorities count
        /// upward from itemCount. For example, itemCount 3 and count 2 give priorities 3 and 4. The
        /// caller's itemCount is unchanged because it is passed by value.
        /// </summary>
        protected void SetNullToolBar(int itemCount, int count = 2)
        {
            if (CommonSettings.IsIOS)
            {
                for (int i = 0; i < count; i++)
                {
                    this.ToolbarItems.Add(new ToolbarItem(string.Empty, null, () => { }, ToolbarItemOrder.Secondary, itemCount++));
                }
            }
        }

        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
			Navigation.PopAsync();
            return true;
        }

        public void Dispose()
        {
            this.Content = null;
            this.ToolbarItems.Clear();
            DisposePage();
        }

	    public async void PushPage(Page page)
	    {
		    await PushPopPage.PushPage(this, page);
	    }

	    public async void PopPage()
	    {
		    await PushPopPage.PopPage(this);
	    }
    }

    public static class PushPopPage
    {
        static bool s_UseAnimation => CommonSettings.IsIOS;

        public static async Task<bool> PushPage(this Page owner, Page page)
        {            
            await owner.Navigation.PushAsync(page, s_UseAnimation);
            return true;
        }

        public static async Task<bool> PopPage(this Page owner)
        {
            await owner.Navigation.PopAsync(s_UseAnimation);
            return true;
        }
    }
}
