/*
 * Shows the device GPS records from the last month in a list, with a count, column headers,
 * pull-to-refresh and a delete-all toolbar button. The constructor renders the title, the toolbar
 * and then the page. RenderPage runs again after a delete. The ListView and the count label are
 * created once and kept in fields, while the header rows and the surrounding layout are rebuilt on
 * each render. Tapping a row passes its latitude and longitude to MapLocatorClass, which opens the
 * platform map at that point.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using Xamarin.Forms;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Repositories;
using Calnotor.ERP.Shared;
using Calnotor.BO;
using Xamarin.Essentials;
using Device = Xamarin.Forms.Device;

namespace DorveRio.Ui.Pages.EvaluationPage
{
    public class UserDeviceGpsPage : TELRIRIXContentPage
    {
        private ListView m_ListView;
        private TELRIRIXLabel m_ItemCountLabel;

        /// <summary>
        /// Shared by every header column label: light grey background, small font and the standard
        /// component height.
        /// </summary>
        private readonly Style HeaderDisplayStyle = new Style(typeof(TELRIRIXLabel))
        {
            Setters =
            {
                new Setter {Property = VisualElement.BackgroundColorProperty, Value = Color.FromHex("#f2f2f2")},
                new Setter {Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Small, typeof(Label))},
                new Setter {Property = VisualElement.HeightRequestProperty, Value = Fontsheet.DefaultComponentHeight}
            }
        };

        public UserDeviceGpsPage()
        {
            // Created before RenderPage because GetHeaderLayout and the refresh handler both write
            // its Text. Keeping it in a field lets a refresh update the count without rebuilding
            // the layout.
            m_ItemCountLabel = new TELRIRIXLabel("", true, true) { WidthRequest = 50, HorizontalOptions = LayoutOptions.EndAndExpand, VerticalOptions = LayoutOptions.Center };
            this.RenderTitle(TranslationManager.GetTranslation(TranslationType.UserDeviceGpsPageTitle));
            this.RenderToolbar();
            this.RenderPage();
        }

        public override void DisposePage()
        {
        }

        /// <summary>
        /// The loading dialog stays up for the whole using block and closes when the block ends,
        /// after the new Content is set.
        /// </summary>
        public override async void RenderPage()
        {
            using (UserDialogs.Loading())
            {
                // Awaiting returns control to the UI loop before the synchronous repository query
                // runs.
                await Task.Delay(50);
                // The cutoff is one month before the current local time. AddMonths clamps the day,
                // so from day 31 it goes to the last day of the previous, shorter month.
                var items = UserDeviceGpsRepository.GetUserDeviceGps(DateTime.Now.AddMonths(-1));

                // The list is built only on the first render, so the tap and refresh handlers are
                // attached once. Attaching them twice would make each event fire its handler
                // twice.
                if (m_ListView == null)
                {
                    m_ListView = new ListView(ListViewCachingStrategy.RecycleElement)
                    {
                        ItemTemplate = GGPSRecordTemplate.GetGPSRecordTemplate,
                        HasUnevenRows = true,
                        SeparatorColor = Stylesheet.SeperatorColor,
                        InputTransparent = false,
                        IsGroupingEnabled = false,
                        ItemsSource = items,
                        IsPullToRefreshEnabled = true
                    };
                    m_ListView.ItemTapped += ListView_OnItemTapped;
                    m_ListView.Refreshing += ListView_OnRefreshing;
                }

                // Column widths here must stay equal to those in GPSRecordView, or the headers
                // drift from the cell columns.
                var headerGrid = new Grid { Padding = 5d };
                headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60d) });
                this.AddHeaderColValue(headerGrid, 0, TranslationManager.GetTranslation(TranslationType.UserDeviceGpsPageTimeStampHeader), 180d);
                this.AddHeaderColValue(headerGrid, 1, TranslationManager.GetTranslation(TranslationType.UserDeviceGpsPageLatitudeHeader), 110d);
                this.AddHeaderColValue(headerGrid, 2, TranslationManager.GetTranslation(TranslationType.UserDeviceGpsPageLongitudeHeader), 110d);
                // The star column takes whatever width remains after the fixed columns.
                this.AddHeaderColValue(headerGrid, 3, TranslationManager.GetTranslation(TranslationType.UserDeviceGpsPageEventHeader), 1, GridUnitType.Star);
                this.AddHeaderColValue(headerGrid, 4, "", Fontsheet.DefaultImgWidth + 2);

                // The count is shown as "(n)", for example "(12)" for twelve records.
                var headerLayout = GetHeaderLayout(items.Count());

                // Stacked from top to bottom: title with count, column headers, then the list.
                var stackLayout = new StackLayout { Padding = 5d, Children = { headerLayout, headerGrid, m_ListView } };

                this.Content = stackLayout;
            }
        }

        public override void RenderToolbar()
        {
            // Passes the icon file, the click handler, the primary placement and priority 1.
            ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Delete), "control_deletebasket.png", OnDeleteButtonClicked, ToolbarItemOrder.Primary, 1));
        }

        /// <summary>
        /// Each call appends one column definition but places the label at col. The two agree only
        /// if calls are made in order 0, 1, 2 and so on, as RenderPage does.
        /// </summary>
        private void AddHeaderColValue(Grid gridObj, int col, string value, double width, GridUnitType type = GridUnitType.Absolute)
        {
            TELRIRIXLabel label = new TELRIRIXLabel(value, true) { Style = HeaderDisplayStyle, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center };
            gridObj.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(width, type) });
            gridObj.Children.Add(label, col, 0);
        }

        private StackLayout GetHeaderLayout(int count)
        {
            var itemLabel = new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.UserDeviceGpsPageHistoryHeaderString), true, true) { WidthRequest = Fontsheet.DefaultLeftWidth, TextColor = Stylesheet.HeaderLineColor, VerticalOptions = LayoutOptions.Center };
            var itemCount = new TELRIRIXLabel($"({count})", true, true) { WidthRequest = 50, HorizontalOptions = LayoutOptions.EndAndExpand, VerticalOptions = LayoutOptions.Center };

            // Writes the shared label's text and then places that same label in the new row, so
            // later refreshes update the visible count.
            m_ItemCountLabel.Text = $"({count})";

            var headerLayout = new StackLayout { Padding = new Thickness(15, 10, 0, 2), Orientation = StackOrientation.Horizontal, HeightRequest = Fontsheet.DefaultComponentHeaderHeight, Children = { itemLabel, m_ItemCountLabel} };
            return headerLayout;
        }

        /// <summary>
        /// Returns display text for an event type. The three background values have fixed text and
        /// the other listed values are translated. Any other enum value falls through to its enum
        /// name, and null gives an empty string.
        /// </summary>
        private string GetEventString(GpsEventType? type)
        {
            if (type.HasValue)
            {
                switch (type.Value)
                {
                    case GpsEventType.BG:
                        return "GPS-Hintergrund";
                    case GpsEventType.BGStart:
                        return "GPS-Hintergrund Start";
                    case GpsEventType.BGEnd:
                        return "GPS-Hintergrund Beendet";
                    case GpsEventType.Arrival:
                        return TranslationManager.GetTranslation(TranslationType.GpsEventArrival);
                    case GpsEventType.Departure:
                        return TranslationManager.GetTranslation(TranslationType.GpsEventDepature);
                    case GpsEventType.LoginFail:
                        return TranslationManager.GetTranslation(TranslationType.GpsEventLoginFail);
                    case GpsEventType.LoginSuccess:
                        return TranslationManager.GetTranslation(TranslationType.GpsEventLoginSuccess);
                    case GpsEventType.Logout:
                        return TranslationManager.GetTranslation(TranslationType.GpsEventLogout);
                }
            }

            // Reached only for a value with no case above. ToString on the nullable returns the
            // underlying enum name.
            if (type.HasValue)
            {
                return type.ToString();
            }

            return "";
        }

        private async void ShowMap(Do.user_device_gps gpsObj)
        {
            // Does nothing when given null.
            if (gpsObj != null)
            {
                var locator = new MapLocatorClass();
                await locator.OpenMapLocator(gpsObj.latitude, gpsObj.longitude);
            }
        }

        private async void ListView_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Reads the list's SelectedItem rather than the event's item. When nothing is selected
            // the result is null and no map opens.
            var lvItem = (Do.user_device_gps)((ListView)sender).SelectedItem;
            if (lvItem != null)
            {
                var locator = new MapLocatorClass();
                await locator.OpenMapLocator(lvItem.latitude, lvItem.longitude);
            }
        }

        /// <summary>
        /// Reloads the same one-month window, swaps the list's items and updates the count.
        /// EndRefresh stops the pull-to-refresh spinner, which otherwise keeps showing.
        /// </summary>
        private async void ListView_OnRefreshing(object sender, EventArgs e)
        {
            using (UserDialogs.Loading())
            {
                await Task.Delay(50);
                var items = UserDeviceGpsRepository.GetUserDeviceGps(DateTime.Now.AddMonths(-1));

                m_ListView.ItemsSource = items;
                m_ItemCountLabel.Text = $"({items.Count()})";
                m_ListView.EndRefresh();
            }
        }

        private async void OnDeleteButtonClicked()
        {
            // DisplayAlert returns true only when the accept button is pressed, so cancelling
            // deletes nothing.
            if (await DisplayAlert(
                TranslationManager.GetTranslation(TranslationType.MessageConform),
                TranslationManager.GetTranslation(TranslationType.DeleteDeviceGps),
                TranslationManager.GetTranslation(TranslationType.PositiveButton),
                TranslationManager.GetTranslation(TranslationType.NegativeButton)))
            {
                // RemoveAll is keyed by the record type's name, so it clears every stored GPS
                // record of that type, not only those from the last month. Changes count only
                // after Commit.
                using (var transaction = CommonSettings.DbRepository.BeginWrite())
                {
                    CommonSettings.DbRepository.RemoveAll(typeof(Do.user_device_gps).Name);
                    transaction.Commit();
                }

                // Runs RenderPage again, which queries anew and rebuilds the headers and the
                // count.
                RenderPage();
            }
        }
    }

    /// <summary>
    /// Opens the device's map app at given coordinates.
    /// </summary>
    public class MapLocatorClass
    {
        public async Task OpenMapLocator(double latitude, double longitude)
        {
            var location = new Location(latitude, longitude);
            // NavigationMode.None asks the map to show the location without starting turn-by-turn
            // directions.
            var options = new MapLaunchOptions { NavigationMode = NavigationMode.None };

            await Xamarin.Essentials.Map.OpenAsync(location, options);
        }
    }
}
