/*
 * Hosts a grey horizontal toolbar of tappable submenu entries inside a frame that starts hidden,
 * so callers must set IsVisible to show it. The constructor builds ToolBarLayout and makes it the
 * Content. Each AddSubMenu overload builds an entry, attaches a tap recognizer that runs the
 * caller's Action, appends the entry to ToolBarLayout and returns it. Entries appear in the order
 * they are added, and ClearMenu removes all of them so the bar can be rebuilt.
 */
using System;
using Xamarin.Forms;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Component;

namespace DorveRio.Ui.Extensions
{
	public class SubMenuToolBar : TELRIRIXFrame
	{
		public StackLayout ToolBarLayout;

		public SubMenuToolBar()
		{
			ToolBarLayout = new StackLayout()
			{
				Padding = 0,
				Spacing = 15,
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
			};
			Padding = 0;
			IsVisible = false;
			BackgroundColor = Color.FromHex("e6e6e6");
			Content = ToolBarLayout;
		}

		public StackLayout AddSubMenu(string menuText, Action onClickedAction, bool withSeperator = true)
		{
			var label = new Label()
			{
				TextColor = Color.FromHex("#404040"),
				FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
				VerticalOptions = LayoutOptions.Center,
				Text = menuText
			};
			// Even without a separator one is still added, coloured #e6e6e6 to match the toolbar
			// background, so it blends in instead of showing a line.
			var lineSeperator = DataLayoutProvider.GetVerticalLineSeperator(Color.FromHex("#e6e6e6"));
			if (withSeperator)
			{
				lineSeperator = DataLayoutProvider.GetVerticalLineSeperator();
			}
			var layout = new StackLayout()
			{
				Padding = 0,
				Spacing = 15,
				Orientation = StackOrientation.Horizontal,
				Children = { label, lineSeperator }
			};
			layout.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(onClickedAction)
			});
			ToolBarLayout.Children.Add(layout);
			return layout;
		}
		/// <summary>
		/// Shows a badge only for a positive count; a count of 0 or less falls back to the
		/// plain-label overload, so no "0" badge appears.
		/// </summary>
		public StackLayout AddSubMenu(string menuText, Action onClickedAction, int itemCount, bool withSeperator = true)
		{
			if (itemCount > 0)
			{
				var layout = BadgeHelper.GetLabelBadgeLayout(menuText, itemCount, Color.FromHex("#404040"));

				var lineSeperator = DataLayoutProvider.GetVerticalLineSeperator(Color.FromHex("#e6e6e6"));
				if (withSeperator)
				{
					lineSeperator = DataLayoutProvider.GetVerticalLineSeperator();
				}
				var sLayout = new StackLayout()
				{
					Padding = 0,
					Spacing = 15,
					Orientation = StackOrientation.Horizontal,
					Children = { layout, lineSeperator }
				};
				// The recognizer is on the outer layout, so taps on the label, badge or separator
				// all run onClickedAction.
				sLayout.GestureRecognizers.Add(new TapGestureRecognizer()
				{
					Command = new Command(onClickedAction)
				});
				ToolBarLayout.Children.Add(sLayout);
				return sLayout;
			}
			else
			{
				return AddSubMenu(menuText, onClickedAction, withSeperator);

			}
		}
		public StackLayout AddSubMenu(string menuText, Action onClickedAction, string itemStringCount, bool withSeperator = true)
		{
			var layout = BadgeHelper.GetLabelBadgeLayout(menuText, itemStringCount, Color.FromHex("#404040"));

			var lineSeperator = DataLayoutProvider.GetVerticalLineSeperator(Color.FromHex("#e6e6e6"));
			if (withSeperator)
			{
				lineSeperator = DataLayoutProvider.GetVerticalLineSeperator();
			}
			var sLayout = new StackLayout()
			{
				Padding = 0,
				Spacing = 15,
				Orientation = StackOrientation.Horizontal,
				Children = { layout, lineSeperator }
			};
			sLayout.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(onClickedAction)
			});
			ToolBarLayout.Children.Add(sLayout);
			return sLayout;
		}
		/// <summary>
		/// Puts the icon above the label, because the StackLayout keeps its default vertical
		/// orientation; it adds no separator, so callers can place one with
		/// AddVerticalLineSeperator.
		/// </summary>
		public StackLayout AddSubMenu(string menuText, string imgName, Action onClickedAction)
		{
			var label = new TELRIRIXLabel(menuText)
			{
				TextColor = Color.FromHex("#404040"),
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center
			};

			var image = new Image()
			{
				HeightRequest = DorveRio.Common.Fontsheet.DefaultImgHeight,
				WidthRequest = DorveRio.Common.Fontsheet.DefaultImgWidth,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Source = ImageSource.FromFile(imgName),
			};
			var layout = new StackLayout()
			{
				Padding = 0,
				Spacing = 0,
				Children = { image, label }
			};
			layout.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(onClickedAction)
			});
			ToolBarLayout.Children.Add(layout);
			return layout;

		}

		/// <summary>
		/// With false nothing is added, unlike AddSubMenu, which still adds a separator that blends
		/// into the background.
		/// </summary>
		public void AddVerticalLineSeperator(bool withSeperator = true)
		{
			if (withSeperator)
				ToolBarLayout.Children.Add(DataLayoutProvider.GetVerticalLineSeperator());
		}
		public void ClearMenu()
		{
			ToolBarLayout.Children.Clear();
		}



	}
}
