/*
 * Builds the start page. The constructor creates the grid, sets the translated title, adds the
 * logout toolbar item, and then lays out the page. RenderPage hands the grid to
 * OverwiewGrid.SetGridOverwiew and wraps it in a padded, scrolling stack.
 */
using DorveRio.Ui.Extensions;
using Xamarin.Forms;
namespace DorveRio.Ui.Pages
{
    public class StartPage : TELRIRIXContentPage
    {
        private Grid m_Grid;
        /// <summary>
        /// The same value serves as each column's star weight and as the first row's absolute
        /// height. If DefaultComponentHeight were 40, it would be 70.
        /// </summary>
        private int m_ColRowHeightWidth = Common.Fontsheet.DefaultComponentHeight + 30;
        public StartPage()
        {
            // The grid must exist before RenderPage runs, because RenderPage adds definitions to
            // it and places it in the content.
            m_Grid = new Grid();
            RenderTitle(BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.Title_StartPage));
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {
        }

        public override void RenderPage()
        {
            // Both columns get the same star weight, so they split the width evenly whatever the
            // value is. Only the row below uses the value as a real height.
            m_Grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(m_ColRowHeightWidth, GridUnitType.Star) });
            m_Grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(m_ColRowHeightWidth, GridUnitType.Star) });
            m_Grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(m_ColRowHeightWidth, GridUnitType.Absolute) });
            OverwiewGrid.SetGridOverwiew(this, true, m_Grid);

            Content = new ScrollView()
            {
                Content = new StackLayout
                {
                    Padding =  30,
                    Spacing = 10,
                    Children =
                                {
                                    new BoxView() { HeightRequest = 15},
                                    m_Grid,
                                   
                                }
                }
            };

        }



        public override void RenderToolbar()
        {
            // Logout replaces the whole MainPage with a new navigation page around a LoginPage, so
            // the current page stack is dropped rather than popped.
            ToolbarItems.Add(new ToolbarItem("Logout", "menu_logout.png", () =>{

                Application.Current.MainPage = new Ui.Extensions.TELRIRIXNavigationPage(new LoginPage(false)) { BarBackgroundColor = Common.Stylesheet.HeaderBackColor };

            }, ToolbarItemOrder.Primary, 0)); 
        }
    }

}
