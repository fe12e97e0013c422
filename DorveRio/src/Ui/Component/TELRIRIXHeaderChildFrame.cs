/*
 * A collapsible section frame with a header, a body stack for items, and separator lines. The
 * header holds an expand icon, a title, a "new" button and an "(n)" item count. Item handling is
 * delegated to a TELRIRIXHeaderControlBase that receives the header, body, add button and count
 * label, and its ItemCount decides whether the body may be shown. Tapping the icon or title
 * toggles the body. The bottom line is hidden while the body shows and, after hiding or clearing,
 * is shown only on iOS or UWP.
 */
using System;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Ui.Layout;
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
	/// <summary>
	/// Common Header child frame
	/// </summary>
	public class TELRIRIXHeaderChildFrame : TELRIRIXFrame
	{
		TELRIRIXLabel m_LeftHeaderText;
		TELRIRIXLabel m_ItemCountText;
		StackLayout m_HeaderStackLayout, m_BodyStackLayout;
		Image m_ShowHideChildren;
		BoxView m_BottomLine;

		TELRIRIXHeaderControlBase m_ControlObject;

		public StackLayout AddButtonLayout;

		public TELRIRIXHeaderChildFrame(string headerText, Color? textColor = null)
		{
			var txtColor = textColor ?? Stylesheet.HeaderLineColor;
			m_LeftHeaderText = new TELRIRIXLabel(headerText)
			{ 
				WidthRequest = Fontsheet.DefaultComponentHeaderLeftWidth, 
				TextColor = txtColor, 
				VerticalOptions = LayoutOptions.Center
			};
            
			m_ItemCountText = new TELRIRIXLabel("(0)")
			{
				HorizontalOptions = LayoutOptions.EndAndExpand, 
				VerticalOptions = LayoutOptions.Center
			};
            
			AddButtonLayout = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Children =
				{
					new Image { Source = ImageSource.FromFile("control_add.png"), HeightRequest = Fontsheet.DefaultImgHeight, WidthRequest= Fontsheet.DefaultImgWidth},
					new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationConstant.NEW), false, false) { VerticalOptions = LayoutOptions.Center }
				}
			};

			m_ShowHideChildren = new Image { Source = ImageSource.FromFile("control_expand.png"), HeightRequest = Fontsheet.DefaultImgHeight, WidthRequest = Fontsheet.DefaultImgWidth, HorizontalOptions = LayoutOptions.Start };
			StackLayout headerLayout = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HeightRequest = Fontsheet.DefaultComponentHeaderHeight,
				Children = { m_ShowHideChildren, m_LeftHeaderText }
			};
            
            // Only the icon and title carry the tap recognizer, so taps on the add button or the
            // count do not toggle the body.
            TapGestureRecognizer la_showHideTap = new TapGestureRecognizer();
            la_showHideTap.Tapped += DoShowHideContent;
            headerLayout.GestureRecognizers.Add(la_showHideTap);
            
			m_HeaderStackLayout = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HeightRequest = Fontsheet.DefaultComponentHeaderHeight,
				Children = { headerLayout, AddButtonLayout, m_ItemCountText }
			};

            m_BodyStackLayout = new StackLayout { Spacing = 10 };
			// The control object shares these views and keeps the item count that the show, hide
			// and toggle logic below reads.
			m_ControlObject = new TELRIRIXHeaderControlBase(m_HeaderStackLayout, m_BodyStackLayout, AddButtonLayout, m_ItemCountText);

			m_BottomLine = DataLayoutProvider.GetLineSeperator(txtColor);
            var bottomView =DataLayoutProvider.GetViewLineSeperator(txtColor);
            // This separator directly under the header is shown only on UWP.
            bottomView.IsVisible = CommonSettings.IsUWP;
			var stackLayout = new StackLayout { Orientation = StackOrientation.Vertical, Spacing = 0 };
			stackLayout.Children.Add(m_HeaderStackLayout);
			stackLayout.Children.Add(bottomView);
			stackLayout.Children.Add(m_BodyStackLayout);
			stackLayout.Children.Add(m_BottomLine);
			Content = stackLayout;
		}

		/// <summary>
		/// Shows the hide add button.
		/// </summary>
		/// <param name="isShow">If set to <c>true</c> is show.</param>
		public void ShowHideAddButton(bool isShow = false)
		{
			// Called with no argument, this hides the add button.
			AddButtonLayout.IsVisible = isShow;
		}

		/// <summary>
		/// Dos the show hide content.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		void DoShowHideContent(object sender, EventArgs eArg)
		{
			// With no items the tap does nothing, so an empty section cannot be expanded.
			if (m_ControlObject.ItemCount > 0)
			{
				if (m_BodyStackLayout.IsVisible)
					HideFrameContent();
				else
					ShowFrameContent();
			}
		}

		/// <summary>
		/// Adds the item.
		/// </summary>
		/// <param name="labelText">Label text.</param>
		/// <param name="image">Image.</param>
		public StackLayout AddItem(string labelText, string image="control_edit_color.png", bool withEditButton = true)
		{
			return m_ControlObject.AddItem(labelText, image, withEditButton);
		}

		/// <summary>
		/// Addes the items.
		/// </summary>
		/// <param name="args">Arguments.</param>
		public void AddItems(bool withEditButton, params StackLayout[] args)
		{
			m_ControlObject.AddItems(withEditButton, args);
		}
        
		public void AddViews(params View[] args)
		{
			m_ControlObject.AddViews(args);
		}

		/// <summary>
		/// Gets the items count.
		/// </summary>
		/// <returns>The items count.</returns>
		public int GetItemCount()
		{
			return m_ControlObject.ItemCount;
		}

		/// <summary>
		/// Shows the frame content.
		/// </summary>
		public void ShowFrameContent()
		{
			// Showing the body needs at least one item, and the bottom line is hidden while the
			// body is shown.
			if (m_ControlObject.ItemCount > 0)
			{
				m_BodyStackLayout.IsVisible = true;
				m_BottomLine.IsVisible = false;
			}
		}

		/// <summary>
		/// Hides the frame content.
		/// </summary>
		public void HideFrameContent()
		{
			m_BodyStackLayout.IsVisible = false;
            // The closing line is kept visible only on iOS and UWP.
            m_BottomLine.IsVisible = CommonSettings.IsIOS || CommonSettings.IsUWP;
		}

        public void ClearContent()
        {
			// Clearing resets the children, the control object's count and the "(0)" label
			// together, but leaves the body's visibility as it is.
			m_BodyStackLayout.Children.Clear();
			m_ControlObject.ItemCount = 0;
			m_ItemCountText.Text = "(0)";
			m_BottomLine.IsVisible = CommonSettings.IsIOS || CommonSettings.IsUWP;
        }

		public StackLayout GetLastItemLayout()
        {
			return m_ControlObject.GetLastItemLayout();
        }
    }
}
