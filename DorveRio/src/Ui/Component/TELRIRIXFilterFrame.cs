/*
 * Provides the base frame shared by the filter bars: a wrapping row layout for filter entries and,
 * below it, a hidden company check box that opens a company picker. Subclasses own their check
 * boxes and override AddCheckBox, SetBoxUnChecked and GetChecked; the base versions return null,
 * do nothing or return false. AddImage and AddView append directly to the shared layout.
 * ShowCompanyFilter makes the company box visible and wires its tap to ShowCompanyList, which sets
 * or clears CompanyObject and raises OnCompanySelected.
 */
using DorveRio.Common;
using DorveRio.Ui.Layout.Template;
using DorveRio.BaseObjects.Translation;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Utilities;
using System;
using System.Linq;
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
    public class TELRIRIXFilterFrame : TELRIRIXFrame
    {
        /// <summary>
        /// One enum serves all filter subclasses, with values numbered from 0 upward; each subclass
        /// reacts only to its own subset, and AddImage treats All as the "show all" entry.
        /// </summary>
        public enum FilterState
        {
            All = 0,
            DateFilter,
            UserFilter,
            CIncidentOnly,
            UndoneFilter,
            ActivCIncident,
            NewCincident,
            Accepted,
            Closed,
            Interested,
            Customer,
            Favourite,
            InStock,
            Catalog,
            CustomNumber,
            CustomSearchKey,
            OsmSearchPosNr,
            StockPosPlace,
            StocktakePosHideRecord,
            StocktakePosShowRecord
        }

        #region variables

        /// <summary>
        /// A row FlexLayout with wrapping, so entries flow left to right and continue on a new line
        /// when the width runs out; AddImage, AddView and the subclasses' AddCheckBox all append
        /// here.
        /// </summary>
        protected FlexLayout m_Layout;
        /// <summary>
        /// Hidden until ShowCompanyFilter runs; its label shows either the picked company's name or
        /// the translated Company text.
        /// </summary>
        TELRIRIXCheckBox m_CompanyBox;
        /// <summary>
        /// Null until a company is picked and again after SetCompanyUnChecked; subclasses copy it
        /// into the filter contexts they build.
        /// </summary>
        public company CompanyObject = null;
        public bool IsRendered;
        #endregion varibales

        #region action

        /// <summary>
        /// Raised after a company is picked or after the company box is found unchecked on tap; it
        /// is not raised when the picker closes with nothing selected. Null-checked before each
        /// call.
        /// </summary>
        public Action OnCompanySelected;

        #endregion action

        #region Constructor

        public TELRIRIXFilterFrame(bool isVisible = false)
        {
            m_CompanyBox = new TELRIRIXCheckBox(TranslationManager.GetTranslation(TranslationType.Company), false)
            {
                IsVisible = false,
                HeightRequest = Fontsheet.DefaultImgWidth,
                Padding = 0
            };

            m_Layout = new FlexLayout()
            {
                Direction = FlexDirection.Row,
                FlowDirection = FlowDirection.LeftToRight,
                Wrap = FlexWrap.Wrap,
                AlignContent = FlexAlignContent.Start,
            };


            // Stacks the wrapping layout above the company box with a spacing of 5, and becomes
            // the frame's Content.
            var layout = new StackLayout()
            {
                Padding = 0,
                Spacing = 5,
                Children =
                {
                    m_Layout,
                    m_CompanyBox
                }
            };

            CornerRadius = 0;
            IsVisible = isVisible;
            Content = layout;
        }

        #endregion Consturctor

        #region Method

        public virtual void ShowHide(bool isVisible)
        {
            IsVisible = isVisible;
        }

        /// <summary>
        /// Each call adds another tap recognizer, so repeated calls make a single tap run
        /// ShowCompanyList more than once.
        /// </summary>
        public virtual void ShowCompanyFilter()
        {
            m_CompanyBox.IsVisible = true;
            m_CompanyBox.SetTextColor(Color.White);
            m_CompanyBox.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    ShowCompanyList();
                })
            });
        }

        /// <summary>
        /// Branches on the box's IsChecked at tap time. If the box is checked, it pushes a company
        /// SelectListPage; otherwise it clears the company and raises OnCompanySelected. Being
        /// async void, it cannot be awaited by the tap command.
        /// </summary>
        async void ShowCompanyList()
        {
            if(m_CompanyBox.IsChecked)
            {
                var page = new SelectListPage<company>(TranslationManager.GetTranslation(TranslationType.Company),
                    RepositoryItem.Company,
                    CompanyTemplate.GetTemplate(),
                    false,
                    false,
                    false);
                await Navigation.PushAsync(page, true);
                // PageClose is assigned once PushAsync has completed. Only the first entry of
                // SelectedObjects is used, so if two companies were picked, only the first is
                // kept. An empty selection leaves CompanyObject and the label unchanged and raises
                // nothing.
                page.PageClose = () =>
                {
                    if(page.SelectedObjects.Count > 0)
                    { 
                        var selElem = page.SelectedObjects;
                        CompanyObject = selElem.First().Item;
                        // Dereferences address_id, so the picked company must have one; the object
                        // is also handed to the box together with the name.
                        m_CompanyBox.ChangeLabelText(CompanyObject.address_id.name, CompanyObject);
                        if(OnCompanySelected != null)
                        {
                            OnCompanySelected();
                        }
                    }
                };
            }
            else
            {
                SetCompanyUnChecked();
                if (OnCompanySelected != null)
                {
                    OnCompanySelected();
                }
            }
        }

        /// <summary>
        /// Resets CompanyObject and restores the default label; it does not call SetChecked on the
        /// box or raise OnCompanySelected.
        /// </summary>
        public void SetCompanyUnChecked()
        {
            CompanyObject = null;
            m_CompanyBox.ChangeLabelText(TranslationManager.GetTranslation(TranslationType.Company), null);
        }
        /// <summary>
        /// Builds the "show all" entry: a fixed control_views.png icon followed by a white label,
        /// with 10 units of right padding. It appends the entry to m_Layout and returns it so
        /// callers can attach a tap recognizer.
        /// </summary>
        protected StackLayout GetAllStackLayout( string labelText)
        {
            #region design
            var image = new Image
            {
                HeightRequest = Fontsheet.DefaultImgHeight,
                WidthRequest = Fontsheet.DefaultImgWidth,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Source = ImageSource.FromFile("control_views.png")
            };

            var label = new TELRIRIXLabel(labelText, false, false)
            {
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center
            };
            
            var layout = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0,0,10,0),
                Spacing = 5,
                HeightRequest = Fontsheet.DefaultComponentHeight,
                Children = {
                    image,
                    label,
                }
             };
            

            #endregion design
            m_Layout.Children.Add(layout);
            return layout;

        }

        /// <summary>
        /// FilterState.All is handed to GetAllStackLayout. For any other state, the image gets no
        /// Source and the state value is not used further.
        /// </summary>
        public virtual StackLayout AddImage(FilterState state, string labelText = "")
        {
           if(state == FilterState.All)
           {
                return GetAllStackLayout(labelText);
            }
            #region design
            var image = new Image
            {
                HeightRequest = Fontsheet.DefaultImgHeight,
                WidthRequest = Fontsheet.DefaultImgWidth,
                HorizontalOptions = LayoutOptions.EndAndExpand,
            };

            var label = new TELRIRIXLabel(labelText, false, false)
            {
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
            };

            var layout = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 5,
                HeightRequest = Fontsheet.DefaultComponentHeight,
                Children =
                {
                    image,
                    label,
                }
            };
            #endregion design
            m_Layout.Children.Add(layout);

            return layout;
        }

       

        /// <summary>
        /// The defaults below stand in for subclass overrides. The base AddCheckBox returns null,
        /// so helpers that attach recognizers to its result need a subclass that handles the given
        /// state.
        /// </summary>
        public virtual StackLayout AddCheckBox(FilterState state, string labelText, bool isChecked = false)
        {
            return null;
        }

        /// <summary>
        /// Appends a caller-built check box as it is, without the padding reset that AddCheckBox
        /// applies; GetChecked does not track its state.
        /// </summary>
        public virtual StackLayout AddView(TELRIRIXCheckBox chkBox)
        {
            m_Layout.Children.Add(chkBox);
            return chkBox;
        }

        public virtual void SetBoxUnChecked(FilterState? state)
        {
        }

        public virtual bool GetChecked(FilterState state)
        {
            return false;
        }

        public virtual DateTime? GetLabelObject()
        {
            return null;
        }

        public virtual void ChangeLabelText(string text, object textObj = null)
        {
        }
                


        #endregion Method
    }
}
