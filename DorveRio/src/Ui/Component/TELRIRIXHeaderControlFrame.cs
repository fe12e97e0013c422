/*
 * Assembles a collapsible section: a header row with an optional toggle icon, a title, an
 * add-button area and a "(n)" count label, then a divider and a framed body. It creates these
 * layouts and hands the header, body, add-button area and count label to a
 * TELRIRIXHeaderControlBase, which appends rows into that body and keeps ItemCount; many public
 * methods forward to it or read and write its ItemCount. Tapping the icon or title toggles the
 * body, but only while ItemCount is above zero, so content added without updating the count cannot
 * be opened by tapping.
 */
using System;
using DorveRio.Common;
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
    public class TELRIRIXHeaderControlFrame : StackLayout
    {
        private TELRIRIXFrame m_BodyFrame;
        private StackLayout m_HeaderStackLayout;
        private StackLayout AddButtonLayout;
        private StackLayout m_BodyStackLayout;
        private Image m_ShowHideChildren;
        private TELRIRIXLabel m_LeftHeaderText;
        private TELRIRIXLabel m_ItemCountText;
        private BoxView m_BottomLine;
        private TELRIRIXHeaderControlBase m_ControlObject;

        #region constructors
        /// <summary>
        /// textColor, when given, colours both the title and the divider lines; otherwise the
        /// header line colour is used. hideContent keeps the body hidden until content is shown;
        /// settingsConfig gives the title the plain label style of the setting rows beside it.
        /// </summary>
        public TELRIRIXHeaderControlFrame(string headerText, Color? textColor = null, bool withSeparator = true, bool hideContent = true, bool settingsConfig = false)
        {
            Color lineColor = textColor ?? Stylesheet.HeaderLineColor;

            m_ShowHideChildren = new Image
            {
                Source = ImageSource.FromFile("control_expand.png"),
                HeightRequest = Fontsheet.DefaultImgHeight,
                WidthRequest = Fontsheet.DefaultImgWidth,
                IsVisible = false
            };

            m_LeftHeaderText = new TELRIRIXLabel(headerText, !settingsConfig, !settingsConfig)
            {
                WidthRequest = Fontsheet.DefaultComponentHeaderLeftWidth,
                TextColor = lineColor,
                VerticalOptions = LayoutOptions.Center
            };

            if(Device.Idiom == TargetIdiom.Phone || Device.Idiom == TargetIdiom.TV)
                m_LeftHeaderText.WidthRequest = Fontsheet.DefaultComponentHeaderLeftWidth - 50;

            m_ItemCountText = new TELRIRIXLabel("(0)", true, true)
            {
                WidthRequest = 50,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalOptions = LayoutOptions.Center
            };

            AddButtonLayout = new StackLayout() { Orientation = StackOrientation.Horizontal };

            StackLayout stackLayout = new StackLayout() { Orientation = StackOrientation.Horizontal, HeightRequest = Fontsheet.DefaultComponentHeaderHeight };
            stackLayout.Children.Add(m_ShowHideChildren);
            stackLayout.Children.Add(m_LeftHeaderText);
            // The recognizer sits on this inner row, so only the toggle icon and title react to
            // taps, not the add-button area or the count label.
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += DoShowHideContent;
            stackLayout.GestureRecognizers.Add(tapGestureRecognizer);

            // Child order matters: InsertHeaderView inserts at index 2, between the add-button
            // area and the count label.
            m_HeaderStackLayout = new StackLayout()
            {
                Padding = new Thickness(5, 10, 2, 2),
                Orientation = StackOrientation.Horizontal,
                HeightRequest = Fontsheet.DefaultComponentHeaderHeight,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { stackLayout, AddButtonLayout, m_ItemCountText }
            };

            m_BodyStackLayout = new StackLayout() { Padding = 0, Spacing = 0 };
            // Visible at start only when hideContent is false; afterwards ShowFrameContent,
            // HideFrameContent and ClearContent drive it.
            m_BodyFrame = new TELRIRIXFrame
            {
                Padding = 2,
                Content = m_BodyStackLayout,
                IsVisible = !hideContent
            };

            if (CommonSettings.IsIOS)
                m_BodyFrame.HasShadow = false;

            m_ControlObject = new TELRIRIXHeaderControlBase(m_HeaderStackLayout, m_BodyStackLayout, AddButtonLayout, m_ItemCountText);

            // Two dividers in the same colour are added, a BoxView line shown everywhere but UWP
            // and a view line shown only on UWP, so exactly one is visible on any platform.
            m_BottomLine = Ui.Layout.DataLayoutProvider.GetLineSeperator(lineColor);
            m_BottomLine.IsVisible = !CommonSettings.IsUWP;

            View view = Ui.Layout.DataLayoutProvider.GetViewLineSeperator(lineColor);
            view.IsVisible = CommonSettings.IsUWP;

            Padding = 0;
            Spacing = 0;

            Children.Add(m_HeaderStackLayout);
            Children.Add(view);
            Children.Add(m_BottomLine);
            Children.Add(m_BodyFrame);
        }

        #endregion

        #region publics
        public StackLayout AddHeaderImage(string imgName, string text)
        {
            return m_ControlObject.AddHeaderImage(imgName, text);
        }

        /// <summary>
        /// Each new view lands at index 2, before the count label and ahead of any views inserted
        /// earlier.
        /// </summary>
        public StackLayout InsertHeaderView (View headerView)
        {
            m_HeaderStackLayout.Children.Insert(2, headerView);
            return m_HeaderStackLayout;
        }

        /// <summary>
        /// Opens the body only if ItemCount is positive, re-attaching the body layout and
        /// refreshing the count label, which AddLine and AddView do not update; the icon is set to
        /// control_expand.png even when the body stays closed.
        /// </summary>
        public void ShowFrameContent()
        {
            if (m_ControlObject.ItemCount > 0)
            {
                m_BodyFrame.IsVisible = true;
                m_BodyFrame.Content = m_BodyStackLayout;
                m_ItemCountText.Text = $"({m_ControlObject.ItemCount})";
            }
            m_ShowHideChildren.Source = ImageSource.FromFile("control_expand.png");
        }

        /// <summary>
        /// Closes unconditionally and switches the icon to control_collapse.png.
        /// </summary>
        public void HideFrameContent()
        {
            m_BodyFrame.IsVisible = false;
            m_ShowHideChildren.Source = ImageSource.FromFile("control_collapse.png");
        }

        public void SetShowHideButton()
        {
            m_ShowHideChildren.IsVisible = true;
        }

        private void DoShowHideContent(object sender, EventArgs eArg)
        {
            ShowHideContent();
        }

        /// <summary>
        /// With zero items a tap does nothing, so an empty section can never be opened by the user.
        /// </summary>
        private void ShowHideContent()
        {
            if (m_ControlObject.ItemCount > 0)
            {
                if (m_BodyFrame.IsVisible)
                {
                    HideFrameContent();
                }
                else
                {
                    ShowFrameContent();
                }
            }
        }

        /// <summary>
        /// isClose true shows the body and false hides it; like the tap handler it does nothing
        /// while ItemCount is zero.
        /// </summary>
        public void ShowHideContent(bool isClose)
        {
            if (m_ControlObject.ItemCount > 0)
            {
                if (!isClose)
                {
                    HideFrameContent();
                }
                else
                {
                    ShowFrameContent();
                }
            }
        }

        public void ShowHideAddButton(bool isShow = false)
        {
            AddButtonLayout.IsVisible = isShow;
        }

        #region methods that return a Stacklayout
        public StackLayout AddLine(string imgName, string labelText, bool withEditImg = true)
        {
            return m_ControlObject.AddLine(imgName, labelText, withEditImg);
        }

        public StackLayout AddLineWithDel(string imgName, string labelText, bool withDeleteBtn = true)
        {
            return m_ControlObject.AddLineWithDel(imgName, labelText, withDeleteBtn);
        }

        public StackLayout AddItem(string labelText, string image = "control_edit_color.png", bool withEditButton = true)
        {
            return m_ControlObject.AddItem(labelText, image, withEditButton);
        }
        #endregion

        /// <summary>
        /// Always appends the edit icon to each layout and counts each one.
        /// </summary>
        public void AddLayoutItems(params StackLayout[] args)
        {
            m_ControlObject.AddItems(true, args);
        }

        /// <summary>
        /// Sets ItemCount to the caller's total instead of incrementing, and leaves the count label
        /// untouched until ShowFrameContent or SetItemCount; three views added with itemCount 3
        /// give ItemCount 3, not 3 plus the previous value.
        /// </summary>
        public void AddView(View view, int itemCount)
        {
            m_BodyStackLayout.Children.Add(view);
            m_ControlObject.ItemCount = itemCount;
        }

        public string GetHeaderText()
        {
            return m_LeftHeaderText.Text;
        }

        /// <summary>
        /// Mirrors the base ClearContent but hides the frame rather than the body layout, so
        /// ShowFrameContent can reopen the section after new rows are added.
        /// </summary>
        public void ClearContent()
        {
            m_ControlObject.ItemCount = 0;

            m_BodyFrame.IsVisible = false;
            m_BodyStackLayout.Children.Clear();
            m_ItemCountText.Text = "(0)";
        }

        /// <summary>
        /// Separate from the base separator logic: adds a spacer and a line only on iOS and UWP,
        /// does nothing elsewhere, and never changes ItemCount.
        /// </summary>
        public void AddSeparator()
        {
            if (CommonSettings.IsIOS || CommonSettings.IsUWP)
            {
                m_BodyStackLayout.Children.Add(Ui.Layout.DataLayoutProvider.GetEmptyComponent());
                m_BodyStackLayout.Children.Add(Ui.Layout.DataLayoutProvider.GetLineSeperator());
            }
        }

        public int GetItemCount()
        {
            return m_ControlObject.ItemCount;
        }

        public void SetItemCount(int count)
        {
            m_ControlObject.ItemCount = count;
            m_ItemCountText.Text = $"({m_ControlObject.ItemCount})";
        }

        public StackLayout GetLastItemLayout()
        {
            return m_ControlObject.GetLastItemLayout();
        }

        public StackLayout GetItemLayout(int idx)
        {
            return m_ControlObject.GetItemLayout(idx);
        }

        #endregion
    }
}
