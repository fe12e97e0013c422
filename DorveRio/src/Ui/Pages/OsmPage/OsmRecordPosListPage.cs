/*
 * Shows the positions below one bill-of-quantities node as a searchable list on the left, with an
 * edit frame for the tapped position on the right. The page resolves a parent position, falling
 * back to the incident's root position, and hands it to SelectOsmListView, which loads that node's
 * children once. The search bar and the position-number checkbox both feed Search, which puts text
 * and filters into the list view's OsmSearchContext and reopens it. Tapping a lot, group or
 * collection pushes another instance of this page for that node. Tapping any other position loads
 * its osm_pos into the edit frame through static OsmPosFrame calls.
 */
using Xamarin.Forms;
using System.Linq;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Do;
using DorveRio.Common;
using Calnotor.ERP.Shared;
using DorveRio.BaseObjects.Translation;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Layout.Template;
using DorveRio.Repositories;
using System;

namespace DorveRio.Ui.Pages.OsmPage
{
    /// <summary>
    /// ListView mit Filter und Suche
    /// </summary>
    public class OsmRecordPosListPage : TELRIRIXContentPage
    {
        /// <summary>
        /// Member
        /// </summary>
        private readonly TELRIRIXSearchBar m_SearchBar = new TELRIRIXSearchBar(true);

        /// <summary>
        /// TheDo.c_incident
        /// </summary>
        private c_incident m_CIncidentObject;

        /// <summary>
        /// TheDo.time_flow
        /// </summary>
        private time_flow m_TimeFlowObject;

        /// <summary>
        /// Member
        /// </summary>
        private boq_pos m_BoqPosObject;

        /// <summary>
        /// Filter
        /// </summary>
        private TELRIRIXFilterOsmPos m_Filter = new TELRIRIXFilterOsmPos(true);

        /// <summary>
        /// TheDo.OsmObject
        /// </summary>
        private osm m_OsmObject;

        /// <summary>
        /// Result LayoutArea
        /// </summary>
        private StackLayout m_LeftLayout;

        /// <summary>
        /// ListView
        /// </summary>
        private SelectOsmListView m_ListView;

        /// <summary>
        /// Bearbeiten Frame
        /// </summary>
        private TELRIRIXFrame m_OsmPosFrame;

        /// <summary>
        /// Ground Layout
        /// </summary>
        private StackLayout m_GroupHeaderLayout;

        /// <summary>
        /// Left -> Scrollable
        /// </summary>
        private ScrollView m_LeftScrollView;

        /// <summary>
        /// Handle Close
        /// </summary>
        public System.Action OnPageClose;

        #region Constructor
        /// <summary>
        /// Without boqPosObj the page lists the root level and shows no header; with it the page
        /// lists that node's children and shows a back header.
        /// </summary>
        public OsmRecordPosListPage(c_incident cincidentObj, time_flow timeFlowObj, osm omsObj, boq_pos boqPosObj = null)
        {
            this.m_CIncidentObject = cincidentObj;
            this.m_BoqPosObject = boqPosObj;
            this.m_TimeFlowObject = timeFlowObj;
            this.m_OsmObject = omsObj;

            // Runs before the left layout is built, so m_Filter already holds its checkbox when it
            // is added as a child.
            this.ShowFilter();

            // Created ahead of the branch because both header variants add children to it; it
            // stays hidden at the root level.
            m_GroupHeaderLayout = new StackLayout() { Spacing = 5 };
            m_GroupHeaderLayout.IsVisible = false;

            if (boqPosObj == null)
            {
                // Fallback so the list view always gets a parent node; without it the root level
                // would have no position to load children from.
                m_BoqPosObject = RepositoryItem.BoqPos.GetBoqRootPos(m_CIncidentObject);
            }
            else
            {
                m_GroupHeaderLayout.IsVisible = true;

                // When the node has a numbered parent, SetHeaderTitleLayout builds two back rows;
                // otherwise a single row names the current node.
                if (boqPosObj.parent_boq_pos_id != null && !string.IsNullOrEmpty(boqPosObj.parent_boq_pos_id.pos_number))
                {
                    SetHeaderTitleLayout(boqPosObj);
                }
                else
                {
                    m_GroupHeaderLayout.Children.Add(new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Padding = new Thickness(0, 10),
                        Spacing = 5,
                        Children =
                        {
                            new Image
                            {
                                VerticalOptions = LayoutOptions.Center,
                                HeightRequest = Fontsheet.DefaultImgHeight,
                                WidthRequest = Fontsheet.DefaultImgWidth,
                                Source = ImageSource.FromFile("control_back_color.png")
                            },
                            new TELRIRIXLabel (boqPosObj.pos_number + " " + boqPosObj.short_rich_text_id, true, true)
                            {
                                VerticalOptions = LayoutOptions.Center,
                            }
                        }
                    });

                    // The tap is on the whole header, so touching anywhere in it pops one page
                    // back to the parent level.
                    m_GroupHeaderLayout.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = new Command(() =>
                        {
                            OnBackClicked(false);
                        })
                    });
                }
            }

            // Must follow the fallback above so the list uses the resolved parent position and
            // never a null one.
            m_ListView = new SelectOsmListView(m_CIncidentObject, m_TimeFlowObject, m_BoqPosObject, BoqPosTemplate.GetBoqPosTemplate, m_OsmObject);
            m_OsmPosFrame = OsmPosFrame.GetOsmPosEditFrame(cincidentObj, timeFlowObj, this);

            m_LeftLayout = new StackLayout
            {
                Padding = 0,
                WidthRequest = 400,
                HorizontalOptions = LayoutOptions.Start,
                Spacing = 10,
                Children =
                {
                    DataLayoutProvider.GetViewLineSeperator(Color.White),
                    m_Filter,
                    m_SearchBar,
                    m_GroupHeaderLayout,
                    DataLayoutProvider.GetViewLineSeperator(),
                    m_ListView
                }
            };
            m_LeftScrollView = new ScrollView { Content = this.m_LeftLayout };

            // Hooked only after m_ListView exists, because Search reads the list view's search
            // context.
            m_SearchBar.DoFilterItemSource = (string text) =>
            {
                Search(text);
            };

            this.RenderTitle(TranslationManager.GetTranslation(TranslationType.DictionaryOsm));

            this.RenderToolbar();
            this.RenderPage();
        }
        #endregion

        #region Destructor
        /// <summary>
        /// Drops references to the frame, list and header; after this RenderPage and Search must
        /// not run, since both use m_ListView.
        /// </summary>
        public override void DisposePage()
        {
            this.m_OsmPosFrame = null;
            this.m_ListView = null;
            this.m_GroupHeaderLayout = null;
        }
        #endregion

        #region Page Renderer
        public override void RenderPage()
        {
            // With no search text this shows the child list the list view loaded in its
            // constructor.
            this.m_ListView.Open();
        }

        public override void RenderToolbar()
        {
            // The add button shows only while the time flow is missing or not closed, and not when
            // there is no time flow and the osm is already signed by the customer
            // (signature_customer is true).
            if (this.m_TimeFlowObject == null || this.m_TimeFlowObject.closed_state != ClosedStateType.Closed)
            {
                if (!(this.m_TimeFlowObject == null && this.m_OsmObject != null && this.m_OsmObject.signature_customer == true))
                {
                    // Even when the state allows adding, users without the AddTime permission get
                    // no toolbar button.
                    if (PermissionManager.HasPermission(DeviceUserPermissions.AddTime))
                    {
                        ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Add), "control_toolbar_add.png", () =>
                        {
                            this.PushPage(new NewOsmRoomPage(this.m_CIncidentObject));
                        }, ToolbarItemOrder.Primary, 0));
                    }
                }   
            }
        }
        #endregion

        #region Logic
        /// <summary>
        /// isMainTitle is true for the parent row of a two-row header and false for the
        /// current-node row.
        /// </summary>
        private void OnBackClicked(bool isMainTitle)
        {
            // The edit frame is emptied first, so it never keeps a position from the level being
            // left.
            OsmPosFrame.SetEmptyOsmPosEditFrame();

            if (isMainTitle)
            {
                this.PopPage();

                if (!CommonSettings.IsUWP)
                {
                    // Off UWP a second pop takes the user back past the parent level as well; on
                    // UWP a single pop is made.
                    this.PopPage();
                }
            }
            else
            {
                this.PopPage();
            }
        }

        private void ShowFilter()
        {
            if (this.m_Filter.IsRendered == false)
            {
                // The checkbox's tap reruns Search with the current bar text, so toggling it
                // refreshes results without new typing.
                m_Filter.AddCheckBox(TELRIRIXFilterFrame.FilterState.OsmSearchPosNr, "Suchen in Pos.Nr.", false).GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(() =>
                    {
                        this.OnFilterclicked();
                    })
                });

                this.m_Filter.IsRendered = true;
            }
        }

        private void OnFilterclicked()
        {
            Search(m_SearchBar.Text);
        }

        private void Search(string text)
        {
            // With text, the checkbox decides whether the search is limited to
            // ArticleSearchFields.Number or runs with no filter.
            if (!string.IsNullOrEmpty(text))
            {
                try
                {
                    if (m_Filter.GetChecked(TELRIRIXFilterFrame.FilterState.OsmSearchPosNr) == true)
                    {
                        m_ListView.OsmSearchContext.Filters = new OsmPosFilterContext { SearchFields = ArticleSearchFields.Number };
                    }
                    else
                    {
                        // Clearing Filters replaces the empty OsmPosFilterContext the list view
                        // started with, so an unchecked box means no filter object at all.
                        m_ListView.OsmSearchContext.Filters = null;
                    }
                    m_ListView.OsmSearchContext.SearchText = text;
                    m_ListView.Open();
                }
                catch (Exception e)
                {
                    // Failures while setting up the search are shown as a warning dialog instead
                    // of leaving the page.
                    this.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Warning), e.Message, TranslationManager.GetTranslation(TranslationType.Ok));
                }
            }
            else
            {
                // Empty or null text resets the context, so Open falls back to the unfiltered
                // child list.
                m_ListView.OsmSearchContext.SearchText = "";
                m_ListView.OsmSearchContext.Filters = null;
                m_ListView.Open();
            }
        }
        #endregion

        #region Helper
        /// <summary>
        /// Builds two tappable rows: the parent node, which goes back two levels off UWP, and the
        /// current node, which goes back one.
        /// </summary>
        private void SetHeaderTitleLayout(boq_pos boqPosObj) 
        {
            // Label text joins the parent's pos_number and short_rich_text_id with a space; the
            // caller has already checked that the parent and its number exist.
            StackLayout si = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 10),
                Spacing = 0,
                Children = 
                        {
                            new Image
                            {
                                VerticalOptions = LayoutOptions.Center,
                                HeightRequest = Fontsheet.DefaultImgHeight,
                                WidthRequest = Fontsheet.DefaultImgWidth,
                                Source = ImageSource.FromFile("control_back_color.png")
                            },
                            new TELRIRIXLabel (boqPosObj.parent_boq_pos_id.pos_number + " " + boqPosObj.parent_boq_pos_id.short_rich_text_id, true, true)
                            {
                                VerticalOptions = LayoutOptions.Center,
                            }
                        }
            };

            //Change Header
            si.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    OnBackClicked(true);
                })
            });

            StackLayout s = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children =
                        {
                            new Image
                            {
                                VerticalOptions = LayoutOptions.Center,
                                HeightRequest = Fontsheet.DefaultImgHeight,
                                WidthRequest = Fontsheet.DefaultImgWidth,
                                Source = ImageSource.FromFile("control_back_color.png")
                            },
                            new TELRIRIXLabel (boqPosObj.pos_number + " " + boqPosObj.short_rich_text_id, true, true)
                            {
                                VerticalOptions = LayoutOptions.Center,
                            }
                        }
            };

            s.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    OnBackClicked(false);
                })
            });

            // Order places the parent row above a separator and the current row, so the header
            // reads from outer to inner level.
            this.m_GroupHeaderLayout.Children.Add(si);
            this.m_GroupHeaderLayout.Children.Add(DataLayoutProvider.GetViewLineSeperator());
            this.m_GroupHeaderLayout.Children.Add(s);
        }
        #endregion

        #region Lifecycle
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            double leftWidth;

            // Portrait gives the left column two fifths of the width, landscape half; e.g.
            // 600x1000 gives 240 - 10 = 230, and 1000x600 gives 500 - 10 = 490.
            if (height > width)
            {
                leftWidth = (2 * width / 5);
            }
            else
            {
                leftWidth = width / 2;
            }

            // Ten units are kept back from the share as room beside the separator and edit frame.
            this.m_LeftLayout.WidthRequest = leftWidth - 10;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Rebuilt on every appearance, reusing the same scroll view and edit frame inside a
            // new horizontal row with a vertical separator.
            var stackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 5,
                Children =
                {
                    this.m_LeftScrollView,
                    DataLayoutProvider.GetVerticalLineSeperator(),
                    this.m_OsmPosFrame
                }
            };

            this.Content = stackLayout;
        }

        protected override void OnDisappearing()
        {
            // OnPageClose fires only when this page is still the top of the navigation stack as it
            // disappears, i.e. it is closed. A deeper page pushed over it, such as a drill-down
            // into a nested lot, does not raise it.
            if (this.Navigation.NavigationStack.LastOrDefault() == this)
            {
                this.OnPageClose?.Invoke();
            }

            base.OnDisappearing();
        }
        #endregion
    }

    #region ListView
    public class SelectOsmListView : ListView
    {
        /// <summary>
        /// Passed on unchanged to nested pages and to the osm_pos lookup for a tapped position.
        /// </summary>
        private readonly osm m_OmsObject;
        private readonly time_flow m_TimeFlowObject;
        private readonly BoqPosRepository m_Repository;
        public c_incident CIncidentObject;
        /// <summary>
        /// Holds the search text and filters; Open reads SearchText from here to choose between
        /// searching and the preloaded list.
        /// </summary>
        public SearchContext OsmSearchContext;
        public string SearchText;
        /// <summary>
        /// Children of the parent position, queried once in the constructor and reused every time
        /// the search text is empty.
        /// </summary>
        private IQueryable<boq_pos> Items;

        public System.Action ItemAddedToSelection { get; set; }

        /// <summary>
        /// RecycleElement caching reuses row cells while scrolling; the template passed in renders
        /// each boq_pos row.
        /// </summary>
        public SelectOsmListView(c_incident cincidentObj, time_flow timeFlowObj, boq_pos parentPosObj, DataTemplate tmplate, osm omsObj) : base(ListViewCachingStrategy.RecycleElement)
        {
            this.m_Repository = new BoqPosRepository();
            // AdditionalObj carries the incident into the search, and Filters starts as an empty
            // context until Search replaces it.
            this.OsmSearchContext = new SearchContext { AdditionalObj = cincidentObj, Filters = new OsmPosFilterContext() };
            this.CIncidentObject = cincidentObj;
            this.m_TimeFlowObject = timeFlowObj;
            this.m_OmsObject = omsObj;
            this.ItemTemplate = tmplate;
            this.SeparatorColor = Stylesheet.SeperatorColor;
            this.HasUnevenRows = true;
            this.InputTransparent = false;
            this.IsGroupingEnabled = false;

            Items = m_Repository.GetBoqLotGroupPosList(parentPosObj, false);

            this.ItemTapped += new System.EventHandler<ItemTappedEventArgs>(this.OnItemTapped);
        }

        public void Open()
        {
            try
            {
                // Any non-empty search text switches the source to a repository search; clearing
                // it restores the preloaded children.
                if (!string.IsNullOrEmpty(OsmSearchContext.SearchText))
                {
                    this.ItemsSource = RepositoryItem.BoqPos.Search(OsmSearchContext);
                }
                else
                {
                    this.ItemsSource = Items;
                }
            }
            catch (System.Exception e)
            {
                // On failure the error is logged and ItemsSource keeps whatever it showed before.
                SaveErrorJournal.SaveError(e.Message);
            }
        }

        private async void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // The tapped row is read from SelectedItem and cast to boq_pos; an unexpected item
                // type ends in the catch below and is logged.
                boq_pos selectedItem = (boq_pos)(((ListView)sender).SelectedItem);

                // These three position types have children, so tapping one opens a new page one
                // level deeper instead of editing.
                if (selectedItem.pos_type_helper == "Lot" || selectedItem.pos_type_helper == "Group" || selectedItem.pos_type_helper == "Collection")
                {
                    // The nested page receives the same incident, time flow and osm, so its edits
                    // use the same context as this level.
                    var newDetailPage = new OsmRecordPosListPage(CIncidentObject, this.m_TimeFlowObject, this.m_OmsObject, selectedItem);
                    await this.Navigation.PushAsync(newDetailPage);
                }
                else
                {
                    osm_pos posObj = null;
                    // The osm_pos is looked up by time flow when one exists, otherwise by the
                    // incident.
                    if (this.m_TimeFlowObject != null)
                    {
                        posObj = OsmPosRepository.GetOsmPos(this.m_TimeFlowObject, selectedItem, this.m_OmsObject);
                    }
                    else 
                    {
                        posObj = OsmPosRepository.GetOsmPos(this.CIncidentObject, selectedItem, this.m_OmsObject);                        
                    }
                    
                    // Loads the found osm_pos with its boq_pos and osm into the edit frame shown
                    // beside the list.
                    OsmPosFrame.SetOsmPosEditFrame(posObj, selectedItem, this.m_OmsObject);
                }
            }
            catch (System.Exception ex)
            {
                // Errors are written to the journal with the class name as prefix, since this
                // async void handler has no caller to report to.
                SaveErrorJournal.SaveError("SelectOsmListView\n" + ex.Message);
            }
        }
    }
    #endregion
}
