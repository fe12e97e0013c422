/*
 * Builds a two-column tile menu inside a scrolling page. RecordOverviewPage creates the Grid with
 * its column and row definitions, then hands it to OverwiewGrid.SetGridOverwiew, which adds one
 * tappable image-and-label tile for each feature that the device user's permissions and enabled
 * features allow. Tiles are packed row by row, two per row, so a tile that is left out leaves no
 * gap. SetGridOverwiew stores the page it was given in a static field, and every tap handler later
 * pushes its follow-up pages onto that page. Several handlers chain selection lists, first picking
 * a company, supplier, stock or incident, and then open a detail page from that choice inside the
 * PageClose callback.
 */
using System.Linq;
using Rg.Plugins.Popup.Extensions;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Dialog;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Pages.Tile;
using DorveRio.Ui.Utilities;
using DorveRio.Ui.Utilities.HelpClass;
using Xamarin.Forms;
using Calnotor.ERP.Shared;

namespace DorveRio.Ui.Pages
{
    /// <summary>
    /// RecordOveriev Page shows all entrys in a floatinggrid with eg: entry "new CIncident", "TimeFlow" etc.
    /// </summary>
    public class RecordOverviewPage : TELRIRIXContentPage
    {
        /// <summary>
        /// Created in the constructor, filled by RenderPage and set to null by DisposePage.
        /// </summary>
        private Grid m_Grid;

        /// <summary>
        /// Used both as the star weight of each column and as the absolute height of each row. For
        /// example, if Fontsheet.DefaultComponentHeight were 40, every row would be 80 units high.
        /// </summary>
        private int m_ColRowHeightWidth = Fontsheet.DefaultComponentHeight + 40;

        public RecordOverviewPage()
        {
            // The grid must exist before RenderPage runs, because RenderPage adds definitions and
            // tiles to it.
            m_Grid = new Grid();
            
            RenderTitle(TranslationManager.GetTranslation(TranslationType.CIncident_Booking));
            RenderPage();
        }

        /// <summary>
        /// To easy the garbage collection
        /// </summary>
        public override void DisposePage()
        {
            // After this, RenderPage would fail on the null grid, so the page must not be rendered
            // again once disposed.
            m_Grid = null; 
        }

        /// <summary>
        /// Logic procedure for: RecordOverviewPage 
        /// </summary>
        public override void RenderPage()
        {
            // Both columns get the same star weight, so only their ratio counts and each takes
            // half of the width left inside the 30-unit padding.
            m_Grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(m_ColRowHeightWidth, GridUnitType.Star) });
            m_Grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(m_ColRowHeightWidth, GridUnitType.Star) });

            // Six fixed-height rows at two tiles per row hold twelve tiles. That is the most
            // SetGridOverwiew can add when isStart is true: four start tiles plus eight common
            // ones.
            m_Grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(m_ColRowHeightWidth, GridUnitType.Absolute) });
            m_Grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(m_ColRowHeightWidth, GridUnitType.Absolute) });
            m_Grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(m_ColRowHeightWidth, GridUnitType.Absolute) });
            m_Grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(m_ColRowHeightWidth, GridUnitType.Absolute) });
            m_Grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(m_ColRowHeightWidth, GridUnitType.Absolute) });
            m_Grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(m_ColRowHeightWidth, GridUnitType.Absolute) });

            // true for render the start-tab else false
            // tab eg: Calendar, CIncident, etc
            OverwiewGrid.SetGridOverwiew(this, false, m_Grid);

            // The grid sits in a stack inside a ScrollView, so rows below the screen edge can be
            // scrolled into view.
            ScrollView sv = new ScrollView();

            StackLayout rContent = new StackLayout()
            {
                Padding = 30,
                Spacing = 10
            };

            // An empty BoxView 15 units high adds space above the grid on top of the stack
            // padding.
            rContent.Children.Add(new BoxView
            {
                HeightRequest = 15
            });

            rContent.Children.Add(m_Grid);

            sv.Content = rContent;

            Content = sv;
        }  

        /// <summary>
        /// Asks for confirmation only while the incident's acceptance state is Open; any other
        /// state returns without a prompt. A No answer leaves the status unchanged, and a Yes
        /// passes the incident to the repository's SetCIncidentStatus.
        /// </summary>
        private async void SetCIncidentOpenStatus(c_incident cIncidentId)
        {
            if (cIncidentId.accept_state == AcceptanceType.Open)
            {
                bool answerCIncident = await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Information_title),
                    TranslationManager.GetTranslation(TranslationType.SetCIncidentToDone), TranslationManager.GetTranslation(TranslationType.Yes), TranslationManager.GetTranslation(TranslationType.No));

                if (answerCIncident == true)
                    RepositoryItem.CIncident.SetCIncidentStatus(cIncidentId);
            }
        }

        /// <summary>
        /// Empty override, so this page adds nothing to the toolbar.
        /// </summary>
        public override void RenderToolbar()
        {
        }


        /// <summary>
        /// Render the tlttle.
        /// </summary>
        /// <param name="title">The title to show in the header in the detailpage.</param>
        public override void RenderTitle(string title)
        {
            Title = title;
        }
    }

    /// <summary>
    /// Static builder for the tile grid. Besides the style and size fields, its only state is the
    /// owner page from the most recent call, which all tap handlers share.
    /// </summary>
    public static class OverwiewGrid
    {
        /// <summary>
        /// Same value as the page's field. It must stay declared above m_BtnDisplayStyle, because
        /// static initializers run in textual order and the style reads this field for its
        /// WidthRequest. Declared below the style, the style would read 0.
        /// </summary>
        private static int m_ColRowHeightWidth = Fontsheet.DefaultComponentHeight + 40;

        /// <summary>
        /// Applied to every tile container: a grey background, spacing and padding of 10, and a
        /// width request equal to m_ColRowHeightWidth.
        /// </summary>
        private static Style m_BtnDisplayStyle = new Style(typeof(StackLayout))
        {
            Setters =
            {
                new Setter {
                    Property = StackLayout.BackgroundColorProperty,
                    Value = Color.FromHex("CCCCCC")
                },

                new Setter {
                    Property = StackLayout.SpacingProperty,
                    Value = 10
                },

                new Setter {
                    Property = StackLayout.PaddingProperty,
                    Value = 10
                },

                new Setter {
                    Property = StackLayout.WidthRequestProperty,
                    Value = m_ColRowHeightWidth
                }
            }
        };

        /// <summary>
        /// Overwritten on every SetGridOverwiew call and read only when a tile is tapped. Tiles
        /// built for an earlier page therefore push onto whichever page was passed last.
        /// </summary>
        private static TELRIRIXContentPage m_OwnerPage;

        /// <summary>
        /// When isStart is true, the calendar tile and the three DocumentOverview list tiles are
        /// added before the common tiles; otherwise only the common tiles appear.
        /// </summary>
        public static void SetGridOverwiew(TELRIRIXContentPage ownerPage, bool isStart, Grid gridObj)
        {
            m_OwnerPage = ownerPage;

            // Every Button on GridObj is assigns to a coolum and row
            int y = 0;
            // y is passed to AddButtonToGrid as the column and x as the row. y alternates between
            // 0 and 1 while x counts rows.
            int x = 0;

            // Worked example with every permission granted: Calendar goes to column 0, row 0
            // without incrementing y. Customer goes to column 1, row 0, and the check then wraps
            // to y = -1 and row 1. Supplier lands at column 0, row 1 and Stock at column 1, row 1,
            // so the common tiles start at row 2.
            if (isStart)
            {
                // START ROW --- STANDARD ICONS
				// *********************************************
				// Displays the Calendar
				AddButtonToGrid(gridObj, TranslationManager.GetTranslation(TranslationType.Calendar), "calendar_all.png", y, x, true).GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() =>
				{
					ShowMasterDetailPage(0);
				})});
				// Basic page displays CustomerList
				int pageListIdx = 0;

				// All three list tiles in the start block depend on the same DocumentOverview
				// permission.
				if (PermissionManager.HasPermission(DeviceUserPermissions.DocumentOverview))
				{
					AddButtonToGrid(gridObj, TranslationManager.GetTranslation(TranslationType.Customer),
						"control_clipboard_task.png", ++y, x, true).GestureRecognizers.Add(new TapGestureRecognizer
						{
							Command = new Command(() => { ShowMasterDetailPage(++pageListIdx); })
						});
				}

				// Each check after a tile wraps to the next row once column 1 is filled; setting y
				// to -1 makes the next ++y land in column 0. If a tile was left out, y stays at 0
				// and the next tile takes column 1 of the same row.
				if (y >= 1)
				{
					y = -1;
					x++;
				}

				if (PermissionManager.HasPermission(DeviceUserPermissions.DocumentOverview))
				{
					AddButtonToGrid(gridObj, TranslationManager.GetTranslation(TranslationType.Supplier),
						"control_users.png", ++y, x, true).GestureRecognizers.Add(new TapGestureRecognizer {
						Command = new Command(() =>
						{
							ShowMasterDetailPage(++pageListIdx);
						})});
				}

				if (y >= 1)
				{
					y = -1;
					x++;
				}

				if (PermissionManager.HasPermission(DeviceUserPermissions.DocumentOverview))
				{
					AddButtonToGrid(gridObj, TranslationManager.GetTranslation(TranslationType.Stock), "control_article.png", ++y, x, true).GestureRecognizers.Add(new TapGestureRecognizer {
						Command = new Command(() =>
						{
							ShowMasterDetailPage(++pageListIdx);
						})});
				}

				if (y >= 1)
				{
					y = -1;
					x++;
				}
            }

            else
            {
	            // Without the start tiles, starting y at -1 makes the first ++y place the booking
	            // tile at column 0, row 0.
	            y = -1;
	            x = 0;
            }
			// END --- STANDARD ICONS
			// *********************************************

			// TILES
			AddButtonToGrid(gridObj, TranslationManager.GetTranslation(TranslationType.CIncident_Booking), "control_clipboard_task.png", ++y, x).GestureRecognizers.Add(new TapGestureRecognizer {
                Command = new Command(() => 
                { 
                    TapColRowCIncidentBookingButton(); 
                })});

			// With TimeFlow allowed, its tile takes column 1, row 0, and the following check moves
			// on to row 1. Without it, y is still 0 and the next tile shown fills column 1 of row
			// 0.
			if (PermissionManager.HasPermission(DeviceUserPermissions.TimeFlow))
			{
				AddButtonToGrid(gridObj, TranslationManager.GetTranslation(TranslationType.TimeFlow),
					"control_workers_clock.png", ++y, x).GestureRecognizers.Add(new TapGestureRecognizer
					{
						Command = new Command(() =>
						{
							// Opens the employee list directly in the detail area of the shared
							// master-detail page instead of going through a selection chain.
							CommonSettings.MasterDetailPage.ShowDetailPage(new TimeFlowEmployeeListPage());
						})
					});
			}

			if (y >= 1)
			{
				y = -1;
				x++;
			}


			if (CommonSettings.FeatureManagerInstance.CanOsm)
			{
				AddButtonToGrid(gridObj, TranslationManager.GetTranslation(TranslationType.OsmOrder), "control_osm.png", ++y, x).GestureRecognizers.Add(new TapGestureRecognizer {
					Command = new Command(() =>
					{
						CommonSettings.MasterDetailPage.ShowDetailPage(new OsmPage.OsmListPage());
					})});
			}

			if (y >= 1)
			{
				y = -1;
				x++;
			}

			// This tile is always added, but its label is greyed out when stock take is not
			// enabled. Only the label is disabled; the tap recognizer sits on the enabled
			// StackLayout, so taps still arrive and TapColRowStockTakeButton repeats the feature
			// check.
			AddButtonToGrid(gridObj, TranslationManager.GetTranslation(TranslationType.StockTake), "control_baggage_cart.png", ++y, x, CommonSettings.FeatureManagerInstance.HasStockTake).GestureRecognizers.Add(new TapGestureRecognizer
			{
				Command = new Command(() =>
				{
					TapColRowStockTakeButton();
				})
			});

			if (y >= 1)
			{
				y = -1;
				x++;
			}

			// Requires both the feature flag and the SupplierOrder permission.
			if (CommonSettings.FeatureManagerInstance.CanNewSOrder && PermissionManager.HasPermission(DeviceUserPermissions.SupplierOrder)) {
                AddButtonToGrid(gridObj, TranslationManager.GetTranslation(TranslationType.SOrder_Managment), "control_document_red_out.png", ++y, x).GestureRecognizers.Add(new TapGestureRecognizer { 
                    Command = new Command(() =>
                    { 
                        TapColRowSOrderButton(); 
                    })});
            }

            if (y >= 1) {
                y = -1;
                x++;
            }

            // Requires the Profi or Enterprise edition check and the Stocktake permission; this
            // tile opens the stock-then-incident booking chain.
            if (CommonSettings.FeatureManagerInstance.IsProfiOrEnterprise() && PermissionManager.HasPermission(DeviceUserPermissions.Stocktake))
            {
                AddButtonToGrid(gridObj, TranslationManager.GetTranslation(TranslationType.Stocktake_new), "control_baggage_cart_arrow.png", ++y, x).GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(() =>
                    {
                        TapColRowStocktakeButton();
                    })
                });
            }

            if (y >= 1) {
                y = -1;
                x++;
            }

            // The new-entry tile starts from a customer list, not an incident list.
            if (PermissionManager.HasPermission(DeviceUserPermissions.CIncident))
            {
                AddButtonToGrid(gridObj, TranslationManager.GetTranslation(TranslationType.NewEntry_Btn), "control_cincident.png", ++y, x).GestureRecognizers.Add(new TapGestureRecognizer {
                    Command = new Command(() =>
                    {
                        TapColRowNewCIncident();
                    })});
            }

            if (y >= 1) {
                y = -1;
                x++;
            }

			// This is the last tile, so no wrap check follows it.
			if (PermissionManager.HasPermission(DeviceUserPermissions.CustomerCreate))
			{
				AddButtonToGrid(gridObj, TranslationManager.GetTranslation(TranslationType.NewCustomer),
					"control_users.png", ++y, x).GestureRecognizers.Add(new TapGestureRecognizer
					{
						Command = new Command(() => { TapColRowNewCustomer(); })
					});
			}
		}

        /// <summary>
        /// Builds one tile as an image above a centred label and places it at column col and row
        /// row. It returns the container so the caller can attach its TapGestureRecognizer.
        /// isEnabled only affects the label's state and colour.
        /// </summary>
        private static StackLayout AddButtonToGrid(Grid gridObj, string text, string imgName, int col, int row, bool isEnabled = true)
        {
            TELRIRIXLabel lText = new TELRIRIXLabel(text, false, false)
            {
                HorizontalTextAlignment = TextAlignment.Center,
                IsEnabled = isEnabled
            };

            if (!isEnabled)
            {
                // Greys out the text of a disabled tile.
                lText.TextColor = Color.FromHex("#999999");
            }

            StackLayout myStackLayout = new StackLayout()
            {
                Style = m_BtnDisplayStyle,
                Children = {
                    new Image() { Source = ImageSource.FromFile(imgName),
                        VerticalOptions = LayoutOptions.Center,
                        HeightRequest = Fontsheet.DefaultImgHeight,
                        WidthRequest = Fontsheet.DefaultImgWidth
                    },

                    lText
                }
            };

            // Children.Add(view, left, top) takes the column first and the row second.
            gridObj.Children.Add(myStackLayout, col, row);

            return myStackLayout;
        }

        /// <summary>
        /// Replaces the shared CommonSettings.MasterDetailPage with a new instance and makes it,
        /// wrapped in a navigation page, the application's main page. A second navigation page
        /// wrapping the same instance is then pushed on the owner page. Tiles that call
        /// ShowDetailPage afterwards use this new instance.
        /// </summary>
        private static void ShowMasterDetailPage(int page)
        {
			CommonSettings.MasterDetailPage = new MasterDetail();
            Application.Current.MainPage = new TELRIRIXNavigationPage(CommonSettings.MasterDetailPage);

            m_OwnerPage.PushPage(new TELRIRIXNavigationPage(CommonSettings.MasterDetailPage));
        }

        private static void TapColRowCIncidentBookingButton()
        {
            // Lists only incidents matching the IsActiv filter, using the incident template.
            SelectListPage<c_incident> select_page = new SelectListPage<c_incident>(TranslationManager.GetTranslation(TranslationType.CIncident_btn), RepositoryItem.CIncident,
                DorveRio.Ui.Layout.Template.CIncidentTemplate.GetTemplate(true, false), false, false, false, new SearchContext<c_incident>  {
                    Filters = new CIncidentFilterContext { IsActiv = true }
                });
            
            // PageClose is assigned after the push; its code reads whatever selection was made in
            // the list.
            m_OwnerPage.PushPage(select_page);

            // Here we can overwrite the PageClose async Method
            select_page.PageClose = () =>
            {
                // Only the first selected entry is used; with no selection, nothing further opens.
                if (select_page.SelectedObjects.Count > 0)
                {
                    c_incident cIncidentId = select_page.SelectedObjects.First().Item;

                    if (cIncidentId != null)
                    {
                        // GetOpenTimeFlow can return null, as the check in TapColRowTimeFlowButton
                        // shows, and that value is passed to the booking page unchanged.
                        m_OwnerPage.PushPage(new CIncidentBookingDetailPage(cIncidentId, TimeFlowRepository.GetOpenTimeFlow(cIncidentId), null));
                    }
                }
            };
        }

        /// <summary>
        /// Uses the same active-incident picker as the booking tile, but opens a time-flow page for
        /// the chosen incident.
        /// </summary>
        private static void TapColRowTimeFlowButton()
        {
            SelectListPage<c_incident> select_page = new SelectListPage<c_incident>(TranslationManager.GetTranslation(TranslationType.CIncident_btn), RepositoryItem.CIncident,
                DorveRio.Ui.Layout.Template.CIncidentTemplate.GetTemplate(true, false), false, false, false, new SearchContext<c_incident>{
                    Filters = new CIncidentFilterContext { IsActiv = true }
                });
            
            m_OwnerPage.PushPage(select_page);

            // Here we can overwrite the PageClose async Method
            select_page.PageClose = () =>
            {
                if (select_page.SelectedObjects.Count > 0)
                {
                    c_incident cIncidentId = select_page.SelectedObjects.First().Item;

                    if (cIncidentId != null)
                    {
                        time_flow timeFlowObj = TimeFlowRepository.GetOpenTimeFlow(cIncidentId);

                        // With no open time flow, a new time_flow object is built in open state,
                        // linked to the incident and copying its company and number.
                        if (timeFlowObj == null)
                        {
                            timeFlowObj = new time_flow
                            {
                                company_id = cIncidentId.company_id,
                                c_incident_id = cIncidentId,
                                number = cIncidentId.number,
                                closed_state = ClosedStateType.Open
                            };
                        }

                        m_OwnerPage.PushPage(new TimeFlowIncidentPage(timeFlowObj, null, cIncidentId));
                    }
                }
            };
        }

        private static void TapColRowStockTakeButton()
        {
	        // Stops taps on the greyed-out StockTake tile, which stays tappable.
	        if (!CommonSettings.FeatureManagerInstance.HasStockTake)
	        {
		        return;
	        }

			// Shown in the detail area of the shared master-detail page rather than pushed on the
			// owner page.
			CommonSettings.MasterDetailPage.ShowDetailPage(new Stock.StocktakeListPage());
		}

        /// <summary>
        /// Declared async void because it runs from a tap command, so exceptions thrown after the
        /// await do not return to any caller.
        /// </summary>
        private static async void TapColRowSOrderButton()
        {
            // A null company ends the flow before any list is shown.
            company companyId = await HelperClass.GetCompany(m_OwnerPage);
            if (companyId == null)
            {
                return;
            }
            // The chosen company is passed to the supplier list as its last argument.
            SelectListPage<supplier> select_page = new SelectListPage<supplier>(TranslationManager.GetTranslation(TranslationType.SOrder_new), RepositoryItem.Supplier,
                DorveRio.Ui.Layout.Template.SupplierTemplate.GetTemplate(false), false, false, false, companyId);
            
            m_OwnerPage.PushPage(select_page);

            // Here we can overwrite the PageClose async Method
            select_page.PageClose = () =>
            {
                if (select_page.SelectedObjects.Count > 0)
                {
                    supplier supplierId = select_page.SelectedObjects.First().Item;

                    if (supplierId != null)
                    {
                        // Second step: the supplier chosen above is kept in the closure and
                        // combined with an active incident picked here.
                        SelectListPage<c_incident> incident_select_page = new SelectListPage<c_incident>(TranslationManager.GetTranslation(TranslationType.CIncident_btn), RepositoryItem.CIncident,
                            DorveRio.Ui.Layout.Template.CIncidentTemplate.GetTemplate(true, false), false, false, false, new SearchContext<c_incident>
                            {
                                Filters = new CIncidentFilterContext { IsActiv = true }
                            });

                        m_OwnerPage.PushPage(incident_select_page);

                        // Here we can overwrite the PageClose async Method
                        incident_select_page.PageClose = () =>
                        {
                            if (incident_select_page.SelectedObjects.Count > 0)
                            {
                                c_incident cIncidentId = incident_select_page.SelectedObjects.First().Item;
                                if (cIncidentId != null)
                                {
                                    // Both picks must be non-null before the order page opens; an
                                    // empty selection at either step stops the chain.
                                    m_OwnerPage.PushPage(new SOrderPage(cIncidentId, supplierId, null));
                                }
                            }
                        };
                    }
                }
            };
        }

        private static async void TapColRowStocktakeButton()
        {
            // Same two-step flow as TapColRowSOrderButton, with a stock list in place of
            // suppliers, ending in an article booking for the chosen stock and incident.
            company companyId = await HelperClass.GetCompany(m_OwnerPage);
            if (companyId == null) {
                return;
            }

            SelectListPage<stock> select_page = new SelectListPage<stock>(TranslationManager.GetTranslation(TranslationType.Stock_btn), RepositoryItem.Stock,
                DorveRio.Ui.Layout.Template.StockTemplate.GetTemplate(true, false), false, false, false, companyId);

            m_OwnerPage.PushPage(select_page);

            // Here we can overwrite the PageClose async Method
            select_page.PageClose = () =>
            {
                if (select_page.SelectedObjects.Count > 0)
                {
                    stock stockId = select_page.SelectedObjects.First().Item;
                    if (stockId != null)
                    {
                        SelectListPage<c_incident> incident_select_page = new SelectListPage<c_incident>(TranslationManager.GetTranslation(TranslationType.CIncident_btn), RepositoryItem.CIncident,
                            DorveRio.Ui.Layout.Template.CIncidentTemplate.GetTemplate(true, false), false, false, false, new SearchContext<c_incident>
                            {
                                Filters = new CIncidentFilterContext {IsActiv = true }
                            });

                        m_OwnerPage.PushPage(incident_select_page);
                        // Assigned after the push, like the other PageClose callbacks; stockId
                        // from the outer closure is still available here.
                        incident_select_page.PageClose = () =>
                        {
                            if (incident_select_page.SelectedObjects.Count > 0)
                            {
                                c_incident cIncidentId = incident_select_page.SelectedObjects.First().Item;

                                if (cIncidentId != null)
                                {
                                    m_OwnerPage.PushPage(new ArticleBookingPage(cIncidentId, stockId, null));
                                }
                            }
                        };
                    }
                }
            };
        }

        private static void TapColRowNewCIncident()
        {
            // The customer list is shown through ShowDetailPage instead of being pushed, while the
            // resulting NewIncidentPage is pushed on the owner page.
            SelectListPage<customer> select_page = new SelectListPage<customer>(TranslationManager.GetTranslation(TranslationType.Customer), RepositoryItem.Customer,
                CustomerTemplate.GetSelectableCustomerTemplate, false, false, false);

            CommonSettings.MasterDetailPage.ShowDetailPage(select_page);

            select_page.PageClose = () =>
            {
                // FirstOrDefault returns null on an empty selection, so closing the list without a
                // pick opens nothing.
                WrappedSelection<customer> selectedCustomer = select_page.SelectedObjects.FirstOrDefault();

                if (selectedCustomer != null)
                {
                    m_OwnerPage.PushPage(new NewIncidentPage(null, selectedCustomer.Item));
                }
            };
        }

        private static async void TapColRowNewCustomer()
        {
            // Shown as an Rg.Plugins.Popup popup with animation. Both callbacks are assigned only
            // after the awaited push completes.
            AddressSelectDialog dialog = new AddressSelectDialog();
            await m_OwnerPage.Navigation.PushPopupAsync(dialog, true);

            dialog.DoGetNewSelection = () =>
            {
                // The new-selection callback pushes an address page on the owner page, while the
                // existing-object callback below goes through ShowNewAddressPage instead.
                m_OwnerPage.PushPage(new NewAddressPage(null, true, null));
            };

            dialog.DoGetObjectSelection = () =>
            {
                new ShowNewAddressPage().ShowSelectAddress();
            };
        }
    }
}
