/*
 * Main shell page. It pairs a popover menu (MainMenuPage, titled with the base name and display
 * version) with a PageController tab host as the detail, and hides the navigation bar and back
 * button. Detail pages are pushed and popped through the PushPage and PopPage extension methods.
 */
using System;

using Xamarin.Forms;

using System.Threading.Tasks;
using DorveRio.BaseObjects;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Pages;
using DorveRio.Common;
using DorveRio.Ui.Dialog;
using DorveRio.Ui.Pages.SchedulerPage;

namespace DorveRio.Ui
{
    public class MasterDetail : MasterDetailPage
    {
        public MasterDetail()
        {
            NavigationPage.SetHasBackButton( this , false );
            NavigationPage.SetHasNavigationBar( this, false );
            NavigationPage.SetBackButtonTitle( this, string.Empty );

            Master = new MainMenuPage
            {
                Title = CommonSettings.DorveRioBaseName + " - " + VersionInfo.DisplayVersion,
                IconImageSource = "menu_settings.png"
            };

            Detail = new PageController();

            IsPresented = false;

            MasterBehavior = MasterBehavior.Popover;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if ( IsVisible )
            {
                // The menu is closed each time the page reappears while visible, so it never stays
                // open over returning content.
                IsPresented = false;
            }
        }

        public Task ShowDetailPage(ContentPage page)
        {
            return this.PushPage(page);
        }

        /// <summary>
        /// Because this is async void, callers cannot await the pop or catch an exception thrown by
        /// PopPage.
        /// </summary>
        public async void HideDetailPage()
        {
            await this.PopPage();
        }

        public void HideAllDetailPages()
        {   
            // The returned task is not awaited, so this method returns before the animated pop
            // completes.
            Navigation.PopToRootAsync( true );
        }
    }
}
